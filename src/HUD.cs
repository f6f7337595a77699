/*
 * Singleton HUD that collects its child HUDButtons in Awake and starts or resets them together.
 * InitAndStart runs only once until Reset clears the flag, and a game-state reset also triggers
 * Reset.
 */
using UnityEngine;

public class HUD : Models.GameStatusListenerMonoBehaviour
{
    private HUDButton[] buttons;

    private static HUD _instance;
    public static HUD Instance
    {
        get { return _instance; }
    }

    private bool inited = false;

    public bool alignleft = false;
    public Camera GUICam;

    // Use this for initialization

    void Awake()
    {
        // The first HUD to wake becomes Instance. Later HUDs still work, but Instance keeps
        // pointing at the first one.
        if (_instance == null)
        {
            _instance = this;
        }

        buttons = GetComponentsInChildren<HUDButton>();

        if (alignleft && GUICam != null)
        {
            // With alignleft set, the HUD is placed 100 world units right of the screen's left
            // edge, centred vertically, using GUICam at depth 1.
            Vector3 position = GUICam.ScreenToWorldPoint(new Vector3(0, Screen.height / 2f, 1));
            transform.position = new Vector3(position.x + 100, position.y, transform.position.z);
        }

    }

    void Start()
    {
        SetupGameStatusListener();
    }


    void OnDestroy()
    {
        TearDownGameStatusListener();
    }

    public override void HandleGameStateReset()
    {
        Reset();
    }


    public void InitAndStart()
    {
        // Calling this again before Reset does nothing, so buttons are never started twice.
        if (inited) return;

        foreach (HUDButton b in buttons)
        {
            b.InitAndStart();
        }

        inited = true;
    }

    public void Reset()
    {
        foreach (HUDButton b in buttons)
        {
            b.Reset();
        }

        inited = false;
    }
}
