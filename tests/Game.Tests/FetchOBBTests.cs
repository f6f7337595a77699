/*
 * Drives the FetchOBB loader through its cases by pointing the OBB_FOLDER environment variable at
 * a temporary folder. A bundle already present loads scene_0, and a missing one shows a Start
 * Download button and is polled until it appears. A file that isn't a bundle shows an error, and a
 * null or absent folder shows a message. Each test gets its own folder, and Dispose restores the
 * variable and deletes the folder.
 */
using System;
using System.IO;
using Loader;
using UnityEngine;
using Xunit;

public class FetchOBBTests : IDisposable
{
    /// <summary>
    /// Read at construction so Dispose can put back whatever the environment held before the test.
    /// </summary>
    private readonly string _saved = Environment.GetEnvironmentVariable("OBB_FOLDER");
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("OBB_FOLDER", _saved);
        Directory.Delete(_folder, true);
    }

    /// <summary>
    /// The variable is set before the scene is cleared and the loader added, and one frame runs so
    /// the loader has started before the test inspects what it drew.
    /// </summary>
    private static void StartLoader(string folder)
    {
        Environment.SetEnvironmentVariable("OBB_FOLDER", folder);
        Host.Clear();
        new GameObject("Loader").AddComponent<FetchOBB>();
        Host.Frame(0.1f);
    }

    private void PutObb(string content)
    {
        // Content "UnityFS bundle" is accepted and loads the next scene; "not a bundle" is
        // rejected with the error message.
        File.WriteAllText(Path.Combine(_folder, "main.1.game.obb"), content);
    }

    [Fact]
    public void PresentExpansionFileLoadsTheNextScene()
    {
        PutObb("UnityFS bundle");
        StartLoader(_folder);
        Host.Run(1f);
        Assert.Equal("scene_0", Application.loadedLevelName);
    }

    [Fact]
    public void MissingFileIsRequestedFromTheStoreAndPolledUntilItArrives()
    {
        StartLoader(_folder);
        Assert.Contains("[Start Download]", Host.Drawn);

        // Console output is captured only around the press and one frame, to check that pressing
        // the button logs the store request.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Host.Press("Start Download");
        Host.Frame(0.1f);
        Console.SetOut(console);
        Assert.Contains("expansion file requested", log.ToString());

        // Two seconds with no file leave no level loaded; after the file is written, 0.6 seconds
        // are enough, so the loader is still polling.
        Host.Run(2f);
        Assert.Null(Application.loadedLevelName);
        PutObb("UnityFS bundle");
        Host.Run(0.6f);
        Assert.Equal("scene_0", Application.loadedLevelName);
    }

    [Fact]
    public void FileThatIsNotABundleShowsTheError()
    {
        PutObb("not a bundle");
        StartLoader(_folder);
        Host.Run(1f);
        Assert.Contains(Host.Drawn, s => s.Contains("is not an asset bundle"));
        Assert.Null(Application.loadedLevelName);
    }

    [Fact]
    public void OffAndroidOrWithoutStorageTheMessageShowsAndNoSceneLoads()
    {
        // A null OBB_FOLDER gives the Android-only message; a folder that doesn't exist gives only
        // the external storage message.
        StartLoader(null);
        Host.Run(1f);
        Assert.Contains("Use GooglePlayDownloader only on an Android device!", Host.Drawn);

        StartLoader(Path.Combine(_folder, "absent"));
        Host.Run(1f);
        Assert.Equal(new[] { "External storage is not available!" }, Host.Drawn);
        Assert.Null(Application.loadedLevelName);
    }
}
