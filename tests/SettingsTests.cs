/*
 * Checks the settings buttons for sound, language and level: each toggle writes a string to
 * PlayerPrefs and shows a matching sprite on its Image. Buttons are made by a helper that names
 * the object after the component type and adds an Image first. A frame is run after creation so
 * each button sets up from the stored value before the assertions.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Game
{
    private static T Button<T>() where T : Component, new()
    {
        var button = new GameObject(typeof(T).Name);
        button.AddComponent<Image>();
        return button.AddComponent<T>();
    }

    private static Sprite Shown(Component button) => button.GetComponent<Image>().sprite;

    [Fact]
    public void SoundTogglesSpriteAndVolume()
    {
        var sound = Button<AudioManager>();
        Engine.Frame();

        foreach (var value in new[] { "On", "Off", "On" })
        {
            // Starts at "On" with volume 1, toggles to "Off" with volume 0, then back; the
            // sprite's name matches the stored value each time.
            Assert.Equal((value, value, value == "On" ? 1f : 0f), (PlayerPrefs.GetString("Sound"), Shown(sound).name, AudioListener.volume));
            sound.ChangeSound();
        }
    }

    [Fact]
    public void LanguageTogglesAndFollowsStoredValue()
    {
        Sprite indonesia = new Sprite(), inggris = new Sprite();
        // Host.Set fills the fields named "indonesia" and "inggris" and returns the component, so
        // the calls nest.
        var language = Host.Set(Host.Set(Button<Language>(), "indonesia", indonesia), "inggris", inggris);
        Engine.Frame();

        // With nothing stored, the language defaults to "Inggris".
        Assert.Equal(("Inggris", inggris), (PlayerPrefs.GetString("Bahasa"), Shown(language)));
        language.ChangeLanguage();
        Assert.Equal(("Indonesia", indonesia), (PlayerPrefs.GetString("Bahasa"), Shown(language)));
        // Writing PlayerPrefs directly and running a frame changes the sprite, so the button
        // follows the stored value.
        PlayerPrefs.SetString("Bahasa", "Inggris");
        Engine.Frame();
        Assert.Same(inggris, Shown(language));

        // An unknown value such as "Jawa" is left as it is by the toggle.
        PlayerPrefs.SetString("Bahasa", "Jawa");
        language.ChangeLanguage();
        Assert.Equal("Jawa", PlayerPrefs.GetString("Bahasa"));
    }

    [Fact]
    public void LevelToggles()
    {
        var level = Button<Level>();
        level.easy = new Sprite();
        level.hard = new Sprite();
        Engine.Frame();

        Assert.Equal(("Easy", level.easy), (PlayerPrefs.GetString("Level"), Shown(level)));
        level.ChangeLevel();
        Assert.Equal(("Hard", level.hard), (PlayerPrefs.GetString("Level"), Shown(level)));
    }

    [Fact]
    public void SettingLevelLoadsSpritesOfNewLanguage()
    {
        var language = Button<Language>();
        // With setting on, Level loads its sprites from Resources by language: "Easy" in English,
        // and "Mudah" or "Sulit" in Indonesian.
        var level = Host.Set(Button<Level>(), "setting", true);
        Engine.Frame();

        Assert.Same(Resources.Load<Sprite>("Easy"), Shown(level));
        language.ChangeLanguage();
        // The frame lets Level pick up the language change before its sprite is checked.
        Engine.Frame();
        Assert.Same(Resources.Load<Sprite>("Mudah"), Shown(level));
        level.ChangeLevel();
        Assert.Same(Resources.Load<Sprite>("Sulit"), Shown(level));
    }
}
