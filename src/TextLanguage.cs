/*
 * On enable, writes the parental notice in Indonesian or English according to "Bahasa"; any other
 * value leaves the text untouched. A later language change takes effect only on the next enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLanguage : MonoBehaviour
{
    private void OnEnable()
    {
        if (PlayerPrefs.GetString("Bahasa") == "Indonesia")
        {
            GetComponent<Text>().text =
                "Pastikan Hanya Ayah dan Bunda yang\nDapat Mengakses Halaman Berikutnya.\nIkuti instruksi di bawah ini.";
        }
        else if (PlayerPrefs.GetString("Bahasa") == "Inggris")
        {
            GetComponent<Text>().text =
                "Make Sure Only Parents\nWho Can Access The Next Page.\nPlease Follow The Instructions Below.";
        }
    }
}
