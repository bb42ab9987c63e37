/*
 * AturSenang(true) shows the senang sprite and plays the AudioSource on the object named by
 * soundName; false shows sedih with no sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Expression : MonoBehaviour
{
    [SerializeField] private Sprite sedih;
    [SerializeField] private Sprite senang;
    [SerializeField] private string soundName;

    public void AturSenang(bool ekspresiSenang)
    {
        if (ekspresiSenang)
        {
            GameObject.Find(soundName).GetComponent<AudioSource>().Play();
        }

        GetComponent<Image>().sprite = ekspresiSenang ? senang : sedih;
    }
}
