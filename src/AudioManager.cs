/*
 * Keeps a "Sound" setting of "On" or "Off" in PlayerPrefs, with "On" as the default. The setting
 * is mirrored in the button sprite, which is loaded from Resources under that same name, and in
 * the global listener volume of 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    private void Start()
    {
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetString("Sound", "On");
        }

        SetSprite();
    }

    private void SetSprite()
    {
        GetComponent<Image>().sprite = Resources.Load<Sprite>(PlayerPrefs.GetString("Sound"));
        AudioListener.volume = PlayerPrefs.GetString("Sound") == "On" ? 1 : 0;
    }

    public void ChangeSound()
    {
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            PlayerPrefs.SetString("Sound", "Off");
        }
        else if (PlayerPrefs.GetString("Sound") == "Off")
        {
            PlayerPrefs.SetString("Sound", "On");
        }

        SetSprite();
    }
}
