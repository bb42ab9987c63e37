using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene, with nothing stored.
/// </summary>
public abstract class Game
{
    protected Game()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("Test");
        Object.Destroy(GameObject.Find("Backsound"));
        Application.quit = false;
    }
}
