/*
 * When enabled, shows one of two sprites with even odds; LoadApp opens the link paired with
 * whichever sprite is showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossApp : MonoBehaviour
{
    [SerializeField] private Sprite melroria1;
    [SerializeField] private Sprite melroria2;
    [SerializeField] private string linkMelroria1;
    [SerializeField] private string linkMelroria2;
    [SerializeField] private string linkMelroria1iOS;
    [SerializeField] private string linkMelroria2iOS;

    private void OnEnable()
    {
        // Random.Range with int arguments excludes the upper bound, so this yields only 0 or 1.
        if (Random.Range(0, 2) == 0)
        {
            GetComponent<Image>().sprite = melroria1;
        }
        else
        {
            GetComponent<Image>().sprite = melroria2;
        }
    }

    public void LoadApp()
    {
        // This comparison ties the opened link to the sprite chosen in OnEnable.
        if (GetComponent<Image>().sprite == melroria1)
        {
            Application.OpenURL(linkMelroria1);
        }
        else if (GetComponent<Image>().sprite == melroria2)
        {
            Application.OpenURL(linkMelroria2);
        }
    }
}
