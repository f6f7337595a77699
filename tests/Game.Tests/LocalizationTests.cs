/*
 * Checks localization as chosen through the LANG environment variable. LocalizeThis labels are
 * built from an id with localized or plain affixes, and FontSwitcher swaps tk2dTextMesh fonts,
 * case and wrap widths between the standard and Russian sets. PrefabFontSwitcher does the same for
 * copies created later. InLanguage sets LANG only while its action runs and restores it in a
 * finally block, so the language must be read during those frames.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LocalizationTests
{
    private static void InLanguage(string lang, Action run)
    {
        string old = Environment.GetEnvironmentVariable("LANG");
        Environment.SetEnvironmentVariable("LANG", lang);
        try
        {
            run();
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", old);
        }
    }

    private static tk2dTextMesh Mesh(GameObject go, tk2dFontData font, string text)
    {
        tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
        mesh.font = font;
        mesh.text = text;
        return mesh;
    }

    private static LocalizeThis Label(string id)
    {
        GameObject go = new GameObject(id);
        // Every label starts with the text "scene", so a label that is left unlocalized keeps it.
        Mesh(go, null, "scene");
        LocalizeThis label = go.AddComponent<LocalizeThis>();
        label.myID = id;
        return label;
    }

    [Theory]
    [InlineData("en_US.UTF-8", "Cooldown: [Ready] Locked")]
    [InlineData("ru_RU.UTF-8", "Перезарядка: [Готово] Заблокировано")]
    public void LabelShowsTheWholeLocalizedTextWithItsAffixes(string lang, string whole)
    {
        Host.Clear();
        // The whole text is locPrefix's translation, then prefix, the id's translation, suffix and
        // locSuffix's translation, in that order.
        LocalizeThis full = Label("14_ready");
        full.prefix = ": [";
        full.suffix = "] ";
        full.locPrefix = "14_cooldown";
        full.locSuffix = "14_locked";
        LocalizeThis unknown = Label("no_such_id");
        LocalizeThis empty = Label("");
        // The labels are localized during this one frame, while LANG is set.
        InLanguage(lang, () => Host.Frame(0.1f));

        Assert.Equal(whole, full.GetComponent<tk2dTextMesh>().shownText);
        // An unknown id shows "---"; an empty id leaves the text untouched.
        Assert.Equal("---", unknown.GetComponent<tk2dTextMesh>().shownText);
        Assert.Equal("scene", empty.GetComponent<tk2dTextMesh>().text);
    }

    [Theory]
    [InlineData("ru_RU.UTF-8")]
    [InlineData("en_US.UTF-8")]
    public void StandardAndRussianFontsSwitchWithCaseAndWidth(string lang)
    {
        // Each mesh starts in the other language's font, so every switch is visible.
        bool ru = lang.StartsWith("ru");
        Host.Clear();
        FontSwitcher fs = new GameObject("FontSwitcher").AddComponent<FontSwitcher>();
        fs.standardWhite = new tk2dFontData();
        fs.standardBlue = new tk2dFontData();
        fs.ruWhite = new tk2dFontData();
        fs.ruBlue = new tk2dFontData();
        tk2dFontData other = new tk2dFontData();
        // Russian sets the ru fonts, upper case and width 640; English sets the standard fonts,
        // lower case and width 768.
        tk2dTextMesh white = Mesh(new GameObject("White"), ru ? fs.standardWhite : fs.ruWhite, ru ? "Fire" : "FIRE");
        white.formatting = true;
        white.wordWrapWidth = ru ? 768 : 640;
        // The mesh made with Host.Asset is switched as well, as the asserts on hidden show.
        tk2dTextMesh hidden = Mesh(Host.Asset("Hidden"), ru ? fs.standardBlue : fs.ruBlue, ru ? "Menu" : "MENU");
        // A mesh whose font belongs to neither set keeps both its font and its text.
        tk2dTextMesh odd = Mesh(new GameObject("Odd"), other, "Odd");
        tk2dTextMesh made = null;
        InLanguage(lang, () =>
        {
            Host.Frame(0.1f);
            // The prefab is made after the FontSwitcher frame, and its copy is switched when
            // Instantiate creates it.
            GameObject prefab = Host.Asset("Prefab");
            Mesh(prefab, ru ? fs.standardWhite : fs.ruWhite, ru ? "Later" : "LATER");
            prefab.AddComponent<PrefabFontSwitcher>();
            made = ((GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent<tk2dTextMesh>();
        });

        Assert.Same(ru ? fs.ruWhite : fs.standardWhite, white.font);
        Assert.Equal(ru ? 640 : 768, white.wordWrapWidth);
        Assert.Equal(ru ? "FIRE" : "fire", white.shownText);
        Assert.Same(ru ? fs.ruBlue : fs.standardBlue, hidden.font);
        Assert.Equal(ru ? "MENU" : "menu", hidden.shownText);
        Assert.Same(other, odd.font);
        Assert.Equal("Odd", odd.text);
        Assert.Same(ru ? fs.ruWhite : fs.standardWhite, made.font);
        Assert.Equal(ru ? "LATER" : "later", made.shownText);
    }

    [Fact]
    public void PrefabWithoutAFontSwitcherKeepsItsFontAndWarns()
    {
        // With no FontSwitcher in the scene, the copy keeps its font and a warning goes to the
        // console, captured here and restored in finally.
        Host.Clear();
        tk2dFontData font = new tk2dFontData();
        GameObject prefab = Host.Asset("Prefab");
        Mesh(prefab, font, "Later");
        prefab.AddComponent<PrefabFontSwitcher>();
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            InLanguage("ru_RU.UTF-8", () => UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity));
        }
        finally
        {
            Console.SetOut(console);
        }

        Assert.Same(font, UnityEngine.Object.FindObjectOfType<tk2dTextMesh>().font);
        Assert.Contains("Warning: PrefabFontSwitcher can't find Fontswitcher", log.ToString());
    }
}
