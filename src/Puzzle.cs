/*
 * Tracks one animal's puzzle: each piece placed by PuzzlePieces raises a count, and when the count
 * reaches totalMaximumMatch the "Expression" animation plays and child 0 appears. After that,
 * PlayAnimation reveals the first three children and hides the pieces. ShowAnimalAndOption then
 * shows the name in the stored language and re-enables the arrows. The object must sit directly
 * under the AnimalIndex object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Puzzle : MonoBehaviour
{
    [SerializeField] private int totalMaximumMatch;
    [SerializeField] private string indonesian;
    [SerializeField] private string english;

    private int match;

    internal void AddMatchIndex()
    {
        match++;

        // The equality test fires once, because later increments pass the total and never match it
        // again.
        if (match == totalMaximumMatch)
        {
            GameObject.Find("Expression").GetComponent<Animator>().Play("Expression", 0, 0f);

            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void PlaySound()
    {
        if (PlayerPrefs.GetString("Bahasa") == "Indonesia")
        {
            // The object needs two AudioSources: index 0 plays for "Indonesia" and index 1 for
            // "Inggris".
            GetComponents<AudioSource>()[0].Play();
        }
        else if (PlayerPrefs.GetString("Bahasa") == "Inggris")
        {
            GetComponents<AudioSource>()[1].Play();
        }
    }

    public void PlayAnimation()
    {
        GetComponent<Image>().enabled = false;

        if (GetComponentInParent<AnimalIndex>().category == "Land")
        {
            transform.GetChild(transform.childCount - 1).GetComponent<AudioSource>().Play();
        }

        // The last child holds the pieces, so its children are hidden; the other children stay
        // active only at indices 0 to 2. With six children, for example, children 0 to 2 are shown
        // and 3 and 4 are hidden.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i == transform.childCount - 1)
            {
                for (int j = 0; j < transform.GetChild(transform.childCount - 1).childCount; j++)
                {
                    transform.GetChild(transform.childCount - 1).GetChild(j).gameObject.SetActive(false);
                }
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(i < 3);
            }
        }

        StartCoroutine(TungguSuaraHewan());
    }

    private IEnumerator TungguSuaraHewan()
    {
        // Land animals wait 1.5 s for their sound; for other categories child 2's button is
        // enabled at once, before StartCoroutine returns.
        if (GetComponentInParent<AnimalIndex>().category == "Land")
        {
            yield return new WaitForSeconds(1.5f);
        }

        transform.GetChild(2).GetComponent<Button>().interactable = true;
    }

    public void ActivatePuzzlePiece()
    {
        for (int i = 0;
            i < transform.GetChild(transform.childCount - 1).childCount;
            i++)
        {
            transform.GetChild(transform.childCount - 1).GetChild(i).GetComponent<PuzzlePieces>().enabled = true;
        }
    }

    public void DestroyAnimal()
    {
        Destroy(gameObject);
    }

    public void ShowAnimalAndOption()
    {
        if (PlayerPrefs.GetString("Bahasa") == "Indonesia")
        {
            transform.parent.GetComponent<AnimalIndex>().naming.GetComponent<Text>().text = indonesian;
        }
        else if (PlayerPrefs.GetString("Bahasa") == "Inggris")
        {
            transform.parent.GetComponent<AnimalIndex>().naming.GetComponent<Text>().text = english;
        }

        transform.parent.GetComponent<AnimalIndex>().naming.SetActive(true);

        GetComponent<Animator>().Play("Puzzle Complete", 0, 0f);

        GameObject.Find("Next").GetComponent<Image>().enabled = true;
        GameObject.Find("Previous").GetComponent<Image>().enabled = true;
    }
}
