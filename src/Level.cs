/*
 * Keeps a "Level" setting of "Easy" or "Hard", which defaults to "Easy"; ChangeLevel toggles it
 * and the image shows the easy or hard sprite. When setting is on, those sprites are replaced with
 * Resources versions that match "Bahasa" whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    [SerializeField] private bool setting;
    public Sprite easy;
    public Sprite hard;
    /// <summary>
    /// Holds the last language whose sprites were loaded; it starts null, so the first Update with
    /// setting on always loads them.
    /// </summary>
    private string bahasa;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetString("Level", "Easy");
        }
    }

    private void Update()
    {
        if (setting)
        {
            if (PlayerPrefs.GetString("Bahasa") == "Indonesia")
            {
                // Loading only when the cached language differs keeps Resources.Load out of most
                // frames.
                if (bahasa != "Indonesia")
                {
                    easy = Resources.Load<Sprite>("Mudah");
                    hard = Resources.Load<Sprite>("Sulit");

                    bahasa = "Indonesia";
                }
            }
            else if (PlayerPrefs.GetString("Bahasa") == "Inggris")
            {
                if (bahasa != "Inggris")
                {
                    easy = Resources.Load<Sprite>("Easy");
                    hard = Resources.Load<Sprite>("Hard");

                    bahasa = "Inggris";
                }
            }
        }

        SetSprite();
    }

    public void ChangeLevel()
    {
        if (PlayerPrefs.GetString("Level") == "Easy")
        {
            PlayerPrefs.SetString("Level", "Hard");
        }
        else if (PlayerPrefs.GetString("Level") == "Hard")
        {
            PlayerPrefs.SetString("Level", "Easy");
        }

        SetSprite();
    }

    private void SetSprite()
    {
        // The sprite is written only when it differs from the one for the stored level; any other
        // level value leaves it unchanged.
        if (PlayerPrefs.GetString("Level") == "Easy" && GetComponent<Image>().sprite != easy ||
            PlayerPrefs.GetString("Level") == "Hard" && GetComponent<Image>().sprite != hard)
        {
            if (PlayerPrefs.GetString("Level") == "Easy")
            {
                GetComponent<Image>().sprite = easy;
            }
            else if (PlayerPrefs.GetString("Level") == "Hard")
            {
                GetComponent<Image>().sprite = hard;
            }
        }
    }
}
