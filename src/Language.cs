/*
 * Keeps the "Bahasa" setting, which defaults to "Inggris", and ChangeLanguage toggles it between
 * "Indonesia" and "Inggris". The sprite is refreshed every frame, so it follows changes made
 * anywhere; any other stored value leaves the sprite as it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour
{
    [SerializeField] private Sprite indonesia;
    [SerializeField] private Sprite inggris;

    private void Start()
    {
        if (!PlayerPrefs.HasKey("Bahasa"))
        {
            PlayerPrefs.SetString("Bahasa", "Inggris");
        }

        SetSprite();
    }

    private void Update()
    {
        SetSprite();
    }

    private void SetSprite()
    {
        if (PlayerPrefs.GetString("Bahasa") == "Indonesia")
        {
            // The sprite is assigned only when it differs, so the per-frame refresh does not
            // reassign it every frame.
            if (GetComponent<Image>().sprite != indonesia)
            {
                GetComponent<Image>().sprite = indonesia;
            }
        }
        else if (PlayerPrefs.GetString("Bahasa") == "Inggris")
        {
            if (GetComponent<Image>().sprite != inggris)
            {
                GetComponent<Image>().sprite = inggris;
            }
        }
    }

    public void ChangeLanguage()
    {
        if (PlayerPrefs.GetString("Bahasa") == "Indonesia")
        {
            PlayerPrefs.SetString("Bahasa", "Inggris");
        }
        else if (PlayerPrefs.GetString("Bahasa") == "Inggris")
        {
            PlayerPrefs.SetString("Bahasa", "Indonesia");
        }

        SetSprite();
    }
}
