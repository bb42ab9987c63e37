using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Game
{
    [Fact]
    public void SoundTogglesSpriteAndVolume()
    {
        var button = new GameObject("Sound");
        var image = button.AddComponent<Image>();
        var sound = button.AddComponent<AudioManager>();
        Engine.Frame();

        Assert.Equal(("On", "On", 1f), (PlayerPrefs.GetString("Sound"), image.sprite.name, AudioListener.volume));
        sound.ChangeSound();
        Assert.Equal(("Off", "Off", 0f), (PlayerPrefs.GetString("Sound"), image.sprite.name, AudioListener.volume));
        sound.ChangeSound();
        Assert.Equal(("On", "On", 1f), (PlayerPrefs.GetString("Sound"), image.sprite.name, AudioListener.volume));
        Assert.Same(Resources.Load<Sprite>("On"), image.sprite);
    }

    [Fact]
    public void LanguageTogglesAndFollowsStoredValue()
    {
        Sprite indonesia = new Sprite(), inggris = new Sprite();
        var flag = new GameObject("Bahasa");
        var image = flag.AddComponent<Image>();
        var language = Host.Set(Host.Set(flag.AddComponent<Language>(), "indonesia", indonesia), "inggris", inggris);
        Engine.Frame();

        Assert.Equal("Inggris", PlayerPrefs.GetString("Bahasa"));
        Assert.Same(inggris, image.sprite);
        language.ChangeLanguage();
        Assert.Equal("Indonesia", PlayerPrefs.GetString("Bahasa"));
        Assert.Same(indonesia, image.sprite);

        PlayerPrefs.SetString("Bahasa", "Inggris");
        Engine.Frame();
        Assert.Same(inggris, image.sprite);

        PlayerPrefs.SetString("Bahasa", "Jawa");
        language.ChangeLanguage();
        Assert.Equal("Jawa", PlayerPrefs.GetString("Bahasa"));
    }

    [Fact]
    public void LevelToggles()
    {
        var button = new GameObject("Level");
        var image = button.AddComponent<Image>();
        var level = button.AddComponent<Level>();
        level.easy = new Sprite();
        level.hard = new Sprite();
        Engine.Frame();

        Assert.Equal("Easy", PlayerPrefs.GetString("Level"));
        Assert.Same(level.easy, image.sprite);
        level.ChangeLevel();
        Assert.Equal("Hard", PlayerPrefs.GetString("Level"));
        Assert.Same(level.hard, image.sprite);
    }

    [Fact]
    public void SettingLevelLoadsSpritesOfNewLanguage()
    {
        var flag = new GameObject("Bahasa");
        flag.AddComponent<Image>();
        var language = flag.AddComponent<Language>();
        var button = new GameObject("Level");
        var image = button.AddComponent<Image>();
        var level = Host.Set(button.AddComponent<Level>(), "setting", true);
        Engine.Frame();

        Assert.Same(Resources.Load<Sprite>("Easy"), image.sprite);
        language.ChangeLanguage();
        Engine.Frame();
        Assert.Same(Resources.Load<Sprite>("Mudah"), image.sprite);
        level.ChangeLevel();
        Assert.Same(Resources.Load<Sprite>("Sulit"), image.sprite);
    }
}
