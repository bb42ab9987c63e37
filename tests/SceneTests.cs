/*
 * Exercises scene handling: delayed scene loading, Escape-driven back navigation, persistence of
 * the background music object, and a promo banner whose link matches the promo it shows. A manager
 * is built through a helper that first places a "New Backsound" audio source in the scene, then
 * runs a frame so the manager's startup sees it. Tests advance time with Engine.Frame and
 * Host.Frames and then assert on the active scene name, on objects found by name, and on fields of
 * Application.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : Game
{
    /// <summary>
    /// The audio object must exist before the frame runs; the tests later expect a surviving
    /// "Backsound" and no "New Backsound".
    /// </summary>
    private static ManagerScene Manager(AudioClip music = null)
    {
        new GameObject("New Backsound").AddComponent<AudioSource>().clip = music;
        var manager = new GameObject("Manager").AddComponent<ManagerScene>();
        Engine.Frame();
        return manager;
    }

    /// <summary>
    /// Escape is added to the key-down set before the frame so that frame's update sees the press.
    /// </summary>
    private static void PressEscape()
    {
        Input.keysDown.Add(KeyCode.Escape);
        Engine.Frame();
    }

    private static string Active => SceneManager.GetActiveScene().name;

    [Fact]
    public void MuatTampilanLoadsSceneAfterWait()
    {
        Manager().MuatTampilan("Sea Menu");
        // At 0.03 seconds the scene is still "Test", and at 0.06 it has changed, so the load delay
        // falls between the two checks.
        Host.Frames(0.03f);
        Assert.Equal(("Test", true), (Active, GameObject.Find("Manager") != null));
        Host.Frames(0.03f);
        // The manager goes with the old scene, while "Backsound" carries over into the new one.
        Assert.Equal(("Sea Menu", false, true), (Active, GameObject.Find("Manager") != null, GameObject.Find("Backsound") != null));
    }

    [Fact]
    public void BackLoadsPreviousOrClosesOverlaysThenQuits()
    {
        // With no overlay objects present, Escape loads the scene named in tampilanSebelumnya.
        Manager().tampilanSebelumnya = "Sea Menu";
        PressEscape();
        Host.Frames(0.1f);
        Assert.Equal("Sea Menu", Active);

        // Builds an overlay: a panel holding "Judul" and a hidden "Pilihan", plus an "Advance"
        // object beside the panel.
        var transparent = new GameObject("Transparent");
        var panel = Host.Make("Panel", transparent);
        Host.Make("Judul", panel);
        var options = Host.Make("Pilihan", panel);
        options.SetActive(false);
        var advance = Host.Make("Advance", transparent);
        var manager = Host.Set(Manager(), "dapatKeluar", true);

        // The first Escape only swaps the overlay, hiding Advance and showing Pilihan; quitting
        // waits until the overlay is removed and dapatKeluar is true.
        PressEscape();
        Assert.Equal((false, true), (advance.activeSelf, options.activeSelf));
        manager.TampilkanMenuSebelumnya();
        Assert.Null(GameObject.Find("Transparent"));
        Assert.False(Application.quit);
        PressEscape();
        Assert.True(Application.quit);

        manager.LoadLink("https://example.org/help");
        Assert.Equal("https://example.org/help", Application.openedURL);
    }

    [Fact]
    public void BacksoundKeptUntilClipChanges()
    {
        AudioClip menu = new AudioClip(), game = new AudioClip();
        Manager(menu);
        var first = GameObject.Find("Backsound");

        // Same clip in the next scene: the first Backsound is kept and the newly built one is
        // discarded.
        SceneManager.LoadScene("Second");
        Manager(menu);
        Assert.Same(first, GameObject.Find("Backsound"));
        Assert.Null(GameObject.Find("New Backsound"));

        // A different clip replaces the kept object, and the replacement survives the next load
        // with the new clip.
        SceneManager.LoadScene("Third");
        Manager(game);
        SceneManager.LoadScene("Fourth");
        Assert.Same(game, GameObject.Find("Backsound").GetComponent<AudioSource>().clip);
        Assert.Null(GameObject.Find("New Backsound"));
    }

    [Fact]
    public void BannerOpensLinkOfPromoShown()
    {
        var banner = new GameObject("Banner");
        banner.SetActive(false);
        var image = banner.AddComponent<Image>();
        var promo = banner.AddComponent<CrossApp>();
        // The two promos' sprites, then their links, in the order they are declared.
        var fields = typeof(CrossApp).GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
        // Index 0 and 1 are the sprites, and index 2 and 3 are their links.
        var values = new object[] { new Sprite(), new Sprite(), "https://example.org/1", "https://example.org/2" };
        for (int i = 0; i < values.Length; i++)
        {
            fields[i].SetValue(promo, values[i]);
        }

        // Seed 1 makes the ten draws repeatable.
        Random.InitState(1);
        var seen = new HashSet<Sprite>();
        for (int i = 0; i < 10; i++)
        {
            banner.SetActive(true);
            promo.LoadApp();
            // The opened link must belong to the sprite shown: sprite 0 pairs with values[2], and
            // the other sprite pairs with values[3].
            Assert.Equal(values[image.sprite == values[0] ? 2 : 3], Application.openedURL);
            seen.Add(image.sprite);
            banner.SetActive(false);
        }

        // With this seed, both promos appear within ten activations.
        Assert.Equal(2, seen.Count);
    }
}
