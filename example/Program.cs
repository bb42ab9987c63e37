// Starts the game as the engine would and plays one animal's puzzle:
// dotnet run --project example -- 7   (the animal to pick, 0-14)
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Without an argument animal 7 is played; the number indexes Host's 15 names, so 0 to 14.
int pick = args.Length > 0 ? int.Parse(args[0]) : 7;
var index = Host.Pick(pick);
// The spawned animal is the first child of the "Puzzle" object.
var animal = index.transform.GetChild(0).gameObject;
var puzzle = animal.GetComponent<Puzzle>();

Console.WriteLine($"Picked animal {pick}; scene \"{SceneManager.GetActiveScene().name}\" spawned {animal.name}; Back goes to \"{Host.Back(index)}\"");

foreach (var piece in Host.Pieces(animal))
{
    // Each piece goes onto its own target, so the match count rises by one per line printed.
    Host.Drag(piece, Host.TargetOf(piece));
    Console.WriteLine($"{piece.gameObject.name} matched at {piece.transform.position}: {Host.Get(puzzle, "match")} of " +
        $"{Host.Get(puzzle, "totalMaximumMatch")} (Shining {Host.Played("Shining")}, Match {Host.Played("Match")}, " +
        $"Star {GameObject.Find("Star").GetComponent<ParticleSystem>().played})");
}

Console.WriteLine($"Complete: \"Expression\" plays \"{GameObject.Find("Expression").GetComponent<Animator>().state}\", " +
    $"finished animal shown: {animal.transform.GetChild(0).gameObject.activeSelf}");

// Called by hand, as the engine would call it from an animation event.
GameObject.Find("Expression").GetComponent<ExpressionManager>().ActivateNameAndOption();
Console.WriteLine($"Name shown: \"{index.naming.GetComponent<Text>().text}\"; {animal.name} plays \"{animal.GetComponent<Animator>().state}\"; " +
    $"Next and Previous shown: {GameObject.Find("Next").GetComponent<Image>().enabled && GameObject.Find("Previous").GetComponent<Image>().enabled}");

puzzle.PlayAnimation();
var button = animal.transform.GetChild(2).GetComponent<Button>();
Console.Write($"Animal sound played {animal.transform.GetChild(animal.transform.childCount - 1).GetComponent<AudioSource>().played} time(s); " +
    $"button ready at once: {button.interactable}, ");
// The tests find the Sound button still off after 1.4 s and on after 1.6 s.
Host.Frames(1.5f);
Console.WriteLine($"after 1.5 s: {button.interactable}");

puzzle.PlaySound();
var nameSounds = puzzle.GetComponents<AudioSource>();
// With nothing stored under "Bahasa" the string is empty, and the tests expect the English sound
// then.
Console.WriteLine($"Name sound ({PlayerPrefs.GetString("Bahasa")}): Indonesian played {nameSounds[0].played}, English played {nameSounds[1].played}");

foreach (var (step, go) in new (string, Action)[] { ("Next", index.Next), ("Previous", index.Previous) })
{
    var old = index.transform.GetChild(0).gameObject;
    go();
    var spawned = index.transform.GetChild(0).gameObject;
    // Object.Destroy only detaches the object, so a null parent is what gets printed as destroyed.
    old.GetComponent<Puzzle>().DestroyAnimal();
    spawned.GetComponent<Puzzle>().ActivatePuzzlePiece();
    Console.WriteLine($"{step}: {old.name} plays \"{old.GetComponent<Animator>().state}\", destroyed: {old.transform.parent == null}; " +
        $"{spawned.name} plays \"{spawned.GetComponent<Animator>().state}\", pieces draggable: " +
        $"{Host.Pieces(spawned).All(p => p.enabled)}; Back goes to \"{Host.Back(index)}\"");
}
