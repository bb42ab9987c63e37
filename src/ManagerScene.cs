/*
 * Handles scene changes, back navigation and the background music that persists between scenes. On
 * start it reconciles this scene's "New Backsound" with a "Backsound" carried over from an earlier
 * scene, so the music keeps playing across loads when the clip is the same. Escape either closes
 * overlays and then quits, when dapatKeluar is set, or loads the scene named in
 * tampilanSebelumnya, which AnimalIndex fills in.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerScene : MonoBehaviour
{
    [SerializeField] private bool dapatKeluar;

    public string tampilanSebelumnya;

    private void Start()
    {
        if (GameObject.Find("Backsound") != null)
        {
            // With the same clip, the running music is kept and the new copy is dropped, so
            // playback does not restart. With a different clip, the new one replaces it and is
            // kept across loads under the old name.
            if (GameObject.Find("Backsound").GetComponent<AudioSource>().clip ==
                GameObject.Find("New Backsound").GetComponent<AudioSource>().clip)
            {
                Destroy(GameObject.Find("New Backsound"));
            }
            else
            {
                Destroy(GameObject.Find("Backsound"));
                DontDestroyOnLoad(GameObject.Find("New Backsound"));

                GameObject.Find("New Backsound").name = "Backsound";
            }
        }
        else
        {
            GameObject.Find("New Backsound").name = "Backsound";
            DontDestroyOnLoad(GameObject.Find("Backsound"));
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TampilkanMenuSebelumnya();
        }
    }

    public void TampilkanMenuSebelumnya()
    {
        if (dapatKeluar)
        {
            if (GameObject.Find("Transparent") != null)
            {
                CloseAdvance();
            }
            else
            {
                Exit();
            }
        }
        else
        {
            MuatTampilan(tampilanSebelumnya);
        }
    }

    public void MuatTampilan(string namaTampilan)
    {
        StartCoroutine(TungguMuatTampilan(namaTampilan));
    }

    private IEnumerator TungguMuatTampilan(string namaTampilan)
    {
        Resources.UnloadUnusedAssets();

        yield return new WaitForSeconds(0.05f);

        SceneManager.LoadScene(namaTampilan);
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void LoadLink(string link)
    {
        Application.OpenURL(link);
    }

    public void CloseAdvance()
    {
        // GameObject.Find only finds active objects, so repeated back presses close Advance first,
        // then Transparent, and then quit.
        if (GameObject.Find("Advance") != null)
        {
            GameObject.Find("Advance").SetActive(false);

            GameObject.Find("Transparent").transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
        }
        else if (GameObject.Find("Transparent") != null)
        {
            GameObject.Find("Transparent").SetActive(false);
        }
    }
}
