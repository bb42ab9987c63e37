/*
 * Saves the chosen animal index for AnimalIndex to read in Awake.
 */
using UnityEngine;

public class PickAnimal : MonoBehaviour
{
    public void PickTheAnimal(int index)
    {
        PlayerPrefs.SetInt("Animal Picked", index);
    }
}
