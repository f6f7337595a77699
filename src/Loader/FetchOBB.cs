using System.Collections;
using UnityEngine;

namespace Loader
{
    /// <summary>
    /// First scene on Android: it makes sure the expansion file is present, loads it as an asset
    /// bundle, then opens the next scene.
    /// </summary>
    public class FetchOBB : MonoBehaviour
    {
        public GUISkin skin; //The GUISkin used for the download screen

        private string originalAssetBundleName = "ch.elladex.games.firststrike"; //Name of your game's Assets Bundle
        private string nextScene = "scene_0"; //The name of the next scene

        private string expPath; //Path to the OBB file

        private string errorMessage = "An ERROR occurred. Please try again later."; //Default error message
        private bool downloadStarted = false; //Whether or not the download has started

        private bool showDL = false; //Whether or not to display the download GUI
        private bool showError = false; //Whether or not to display the error GUI

        void OnGUI()
        {
            GUI.skin = skin; //Setting the GUI Skin

            if (showDL)
            { //Show the Download GUI?
                // Shown only while the main OBB is missing.
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height / 4 - 20, 360, 45), "FirstStrike needs to download approximately 60 MB of game content.");
                GUI.Label(new Rect(Screen.width / 2 - 180, Screen.height / 4 + 35, 360, 100), "It's recommended to use a WIFI connection.", "blueLabel");
                if (GUI.Button(new Rect(Screen.width / 2 - 80, Screen.height / 2 + 50, 160, 40), "Start Download"))
                {
                    // Polling starts with the download; the button stays visible until the scene
                    // changes.
                    GooglePlayDownloader.FetchOBB(); //This function will start the actual download
                    StartCoroutine(loadLevel()); //This starts the coroutine to check the download status
                }
            }
            if (showError)
            { //Show the Error GUI?
                GUI.Label(new Rect(10, 10, Screen.width - 10, 20), errorMessage);
            }
        }

        /// <summary>
        /// When the game starts, this function will check whether we're running on Android. If so, it will check
        /// for the OBB file. If the OBB file is not found, it will show the download prompt.
        /// </summary>
        void Start()
        {

            if (!GooglePlayDownloader.RunningOnAndroid())
            { //Are we on Android?
                // Off Android no scene is loaded; OnGUI shows this message.
                errorMessage = "Use GooglePlayDownloader only on an Android device!";
                showError = true;
                return;
            }
            expPath = GooglePlayDownloader.GetExpansionFilePath(); //Get expansion file path
            // A null path means external storage is unavailable; no download or load is attempted.
            if (expPath == null)
            { //Is expansion file path null?
                errorMessage = "External storage is not available!";
                showError = true;
            }
            else
            {
                string mainPath = GooglePlayDownloader.GetMainOBBPath(expPath); //Get main OBB expansion file path

                if (mainPath == null)
                { //Is OBB expansion file path null?
                    showDL = true;
                }
                else
                {
                    // The OBB is already present, so the wait loop ends after its first
                    // half-second check.
                    StartCoroutine(loadLevel());
                }
            }
        }

        /// <summary>
        /// A coroutine that will check if the OBB file is fully downloaded.  Once the OBB download is complete, the
        /// coroutine will request the Asset Bundle from the OBB file. It keeps polling until
        /// the main OBB file is fully downloaded.
        /// </summary>
        /// <returns></returns>
        public IEnumerator loadLevel() //This is our coroutine
        {
            string mainPath;
            do
            {
                // Polls every half second; there is no timeout.
                yield return new WaitForSeconds(0.5f); //Keep checking for an OBB file download ASAP
                mainPath = GooglePlayDownloader.GetMainOBBPath(expPath); //Get OBB file path and store it in a string
            } while (mainPath == null); //Keep checking until the file has downloaded

            // Keeps a second coroutine, such as one from a repeated button press, from loading the
            // bundle twice.
            if (!downloadStarted)
            { //Make sure this local boolean is false (the default value)

                downloadStarted = true; //Setting to true so this does not get called again

                string uri = "file://" + mainPath; //Create URI
                // Version 0 is passed to the cache lookup for this file URI.
                WWW www = WWW.LoadFromCacheOrDownload(uri, 0); //Request the Asset Bundle from the OBB
                yield return www;

                if (www.error != null)
                { //Check for errors
                    errorMessage = www.error;
                    showError = true; //Error occurred, so display GUI to tell player
                }
                else
                {
                    Application.LoadLevel(nextScene); //Since asset bundle loaded successfully, go to title screen
                }
            }
        }
    }
}
