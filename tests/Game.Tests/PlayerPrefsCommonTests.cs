/*
 * Checks PlayerPrefsCommon with the file named by PLAYERPREFS_PATH. Saved values survive a scene
 * reset, while values set after Save are lost. A read of an absent key, or of a key stored as
 * another type, returns the given default, and DeleteKey and DeleteAll remove keys.
 */
using System;
using System.IO;
using CydaNix;
using UnityEngine;
using Xunit;

public class PlayerPrefsCommonTests
{
    [Fact]
    public void SavedValuesAreReadBackAfterARestartAndDeletesRemove()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        Host.Clear();
        PlayerPrefsCommon.SetInt("level", 3);
        PlayerPrefsCommon.SetFloat("volume", 0.5f);
        PlayerPrefsCommon.SetString("name", "Ada");
        Assert.True(PlayerPrefsCommon.Save());
        PlayerPrefsCommon.SetInt("unsaved", 1);

        // Clearing the scene acts as a restart: only what Save wrote is read back.
        Host.Clear();
        Assert.Equal(3, PlayerPrefsCommon.GetInt("level"));
        Assert.Equal(0.5f, PlayerPrefsCommon.GetFloat("volume"));
        Assert.Equal("Ada", PlayerPrefsCommon.GetString("name"));
        Assert.False(PlayerPrefsCommon.HasKey("unsaved"));
        Assert.Equal(7, PlayerPrefsCommon.GetInt("absent", 7));
        // level is stored as an int, so reading it as a string returns the default.
        Assert.Equal("none", PlayerPrefsCommon.GetString("level", "none"));

        PlayerPrefsCommon.DeleteKey("level");
        Assert.False(PlayerPrefsCommon.HasKey("level"));
        Assert.True(PlayerPrefsCommon.HasKey("name"));
        PlayerPrefsCommon.DeleteAll();
        Assert.False(PlayerPrefsCommon.HasKey("name"));
    }
}
