/*
 * Checks game rules against the running engine: how crossed colors are scored, the color
 * tolerance, level and section progression, restoring saved progress, and localization fallbacks.
 * Each test sets up its state through the GameTest helpers, then runs the engine for fixed seconds
 * so delayed scene loads and animations finish before asserting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest {

    /// <summary>
    /// Maps the color names used in the inline data to colors.
    /// </summary>
    static readonly Dictionary<string, Color> named = new Dictionary<string, Color> {
        { "gray", Color.gray }, { "red", Color.red }, { "green", Color.green }, { "blue", Color.blue }
    };

    /// <summary>
    /// Gray is skipped and repeats collapse, so "gray red red gray green green blue" scores as red,
    /// green, blue with three dotV. A fourth distinct color gives dotExceeded, too few leaves a
    /// plain dot, and a wrong order gives dotX.
    /// </summary>
    [Theory]
    [InlineData("gray red red gray green green blue", "dotV dotV dotV", "NextLevelBtn")]
    [InlineData("red green blue red", "dotV dotV dotV dotExceeded", "RestartBtn")]
    [InlineData("red green", "dotV dotV dot", "RestartBtn")]
    [InlineData("red blue green", "dotV dotX dotX", "RestartBtn")]
    public void CheckResult_SkipsBackgroundAndRepeatsAndFailsOnCountOrOrder(string crossed, string dots, string button) {
        StartLevel();
        List<Color> colors = crossed.Split(' ').Select(name => named[name]).ToList();
        // One position per crossed color, each at z = -7.
        Level.CheckResult(colors, colors.Select((c, i) => new Vector3(i, 0, -7)).ToList());
        Engine.Run(1.3f);
        Assert.Equal(dots, Dots());
        // A scale of 0.25 marks which button the result brought up.
        Assert.Equal(0.25f, Scale(button));
    }

    [Fact]
    public void AreSameColorsRGB_ToleratesTwoHundredthsPerChannelAndIgnoresAlpha() {
        Color color = new Color(0.5f, 0.5f, 0.5f, 1);
        // Differences of 0.015 pass and alpha 1 against 0 is ignored.
        Assert.True(UtilsScript.areSameColorsRGB(color, new Color(0.515f, 0.485f, 0.51f, 0)));
        // A 0.03 difference fails on each channel in turn.
        Assert.False(UtilsScript.areSameColorsRGB(color, new Color(0.53f, 0.5f, 0.5f)));
        Assert.False(UtilsScript.areSameColorsRGB(color, new Color(0.5f, 0.47f, 0.5f)));
        Assert.False(UtilsScript.areSameColorsRGB(color, new Color(0.5f, 0.5f, 0.53f)));
    }

    [Fact]
    public void LoadNextLevel_AtASectionsEndUnlocksTheNextAndAfterTheLastShowsTheFinal() {
        DemoScene.BuildMainScene();
        _ = SceneDirector.instance;
        Engine.Frame();
        LevelsManager levels = LevelsManager.instance;
        levels.currentSection = "Section_0";
        levels.currentLevel = "7";
        // Level 7 is the last of Section_0, so the section completes and section 1 is unlocked and
        // forced.
        levels.loadNextLevel();
        Assert.Equal(100, levels.getSectionProgress("Section_0"));
        Assert.Equal(1, levels.unlockedSection);
        Assert.Equal(1, SceneDirector.instance.forceSection);
        Engine.Run(1.1f);
        Assert.True(Loaded("SectionsContainer"));
        // Once the sections container is loaded, the next level is Section_1 level 1.
        levels.loadNextLevel();
        Assert.Equal(("Section_1", "1"), (levels.currentSection, levels.currentLevel));

        levels.currentSection = "Section_7";
        levels.currentLevel = "9";
        // After level 9 of Section_7 the final scene loads, and unlockedSection stays 1.
        levels.loadNextLevel();
        Assert.Equal(100, levels.getSectionProgress("Section_7"));
        Assert.Equal(1, levels.unlockedSection);
        Engine.Run(1.1f);
        Assert.True(Loaded("Final"));
    }

    [Fact]
    public void RestoreGameState_CompletesALastLevelAndIgnoresALevelThatIsNotANumber() {
        _ = GameManager.instance;
        LevelsManager levels = LevelsManager.instance;
        // A non-numeric level must write no progress keys.
        levels.restoreGameState("Section_1", "x");
        Assert.False(PlayerPrefs.HasKey("Section_0") || PlayerPrefs.HasKey("unlockedSection"));
        levels.restoreGameState("Section_1", "7");
        Assert.Equal(100, levels.getSectionProgress("Section_1"));
        Assert.Equal(2, levels.unlockedSection);
        levels.restoreGameState("Section_7", "9");
        Assert.Equal(100, levels.getSectionProgress("Section_7"));
        Assert.Equal(7, levels.unlockedSection);
    }

    [Fact]
    public void Localization_FallsBackToTheTextOrToTheDefaultSprite() {
        Sprite fallback = new Sprite { name = "title" };
        Assert.Equal("", LocalizationManager.instance.localizeText(null));
        Assert.Equal("linia", LocalizationManager.instance.localizeText("linia"));
        Assert.Same(fallback, LocalizationManager.instance.localizeSprite("missing", fallback));
        // Places a sprite named "title" only for "en", which is still found after switching to
        // Portuguese.
        PlaceLocalizedSprite("en", "title");
        Engine.Reset();
        Application.systemLanguage = SystemLanguage.Portuguese;
        Assert.Equal("Resume", LocalizationManager.instance.localizeText("Resume"));
        Assert.NotSame(fallback, LocalizationManager.instance.localizeSprite("title", fallback));
    }
}
