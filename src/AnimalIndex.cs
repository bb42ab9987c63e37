/*
 * Shows one animal prefab at a time from a category of fifteen, starting at the index saved under
 * "Animal Picked", and steps forward or back with wraparound. Each spawn also sets
 * ManagerScene.tampilanSebelumnya, so going back returns to the menu page that holds that animal.
 * Next and Previous hide the name and both arrow images, and Puzzle.ShowAnimalAndOption turns them
 * back on once the puzzle is done.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalIndex : MonoBehaviour
{
    public GameObject naming;

    private GameObject currentAnimal;
    public string category;
    private int index;

    private void Awake()
    {
        index = PlayerPrefs.GetInt("Animal Picked");
    }

    private void Start()
    {
        SpawnAnimal();

        // The last child of the spawned animal holds the pieces, and each PuzzlePieces on it is
        // enabled so the pieces can be dragged.
        for (int i = 0;
            i <
            currentAnimal.transform.GetChild(currentAnimal.transform.childCount - 1).childCount;
            i++)
        {
            currentAnimal.transform.GetChild(currentAnimal.transform.childCount - 1).GetChild(i)
                .GetComponent<PuzzlePieces>().enabled = true;
        }
    }

    public void Next()
    {
        naming.SetActive(false);

        GameObject.Find("Next").GetComponent<Image>().enabled = false;
        GameObject.Find("Previous").GetComponent<Image>().enabled = false;

        currentAnimal.transform.GetChild(0).gameObject.SetActive(false);

        currentAnimal.GetComponent<Animator>().Play("Next Animal Out");

        currentAnimal = null;
        ++index;

        // Indices run from 0 to 14, so stepping past 14 wraps to 0.
        if (index == 15)
        {
            index = 0;
        }

        SpawnAnimal();

        currentAnimal.GetComponent<Animator>().Play("Next Animal In");
    }

    public void Previous()
    {
        naming.SetActive(false);

        GameObject.Find("Next").GetComponent<Image>().enabled = false;
        GameObject.Find("Previous").GetComponent<Image>().enabled = false;

        currentAnimal.GetComponent<Animator>().Play("Previous Animal Out");

        currentAnimal = null;
        --index;

        if (index == -1)
        {
            index = 14;
        }

        SpawnAnimal();

        currentAnimal.GetComponent<Animator>().Play("Previous Animal In");
    }

    private void SpawnAnimal()
    {
        // Five animals share each menu page, so index 7 in category "Land" gives "Land Menu 2".
        GetComponent<ManagerScene>().tampilanSebelumnya =
            (index < 5 ? category + " Menu" : (index < 10 ? category + " Menu 2" : category + " Menu 3"));

        currentAnimal = Instantiate(Resources.Load("Animal/" + category + "/" + index),
            transform) as GameObject;
        // As first sibling the new animal becomes child 0, and that is the child
        // ExpressionManager.ActivateNameAndOption reads as the Puzzle.
        currentAnimal.transform.SetAsFirstSibling();
    }
}
