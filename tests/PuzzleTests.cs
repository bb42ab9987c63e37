/*
 * Drives whole puzzles through the menu with Host: each test picks an animal, drags its pieces or
 * steps frames, calls the handlers animation events would call, and checks recorded sound
 * counters, animator states and visible objects. The base class empties the scene and stored
 * settings first, so no language is set and English is what the first checks expect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : Game
{
    /// <summary>
    /// The animal on show is child 0 of the "Puzzle" object; after Next or Previous that is the new
    /// one, even before the old one is destroyed.
    /// </summary>
    private static GameObject Shown(AnimalIndex index) => index.transform.GetChild(0).gameObject;

    private static string State(GameObject animal) => animal.GetComponent<Animator>().state;

    private static void Complete(GameObject animal)
    {
        foreach (var piece in Host.Pieces(animal))
        {
            Host.Drag(piece, Host.TargetOf(piece));
        }
    }

    [Fact]
    public void PickedAnimalIsCompletedByDraggingPieces()
    {
        var animal = Shown(Host.Pick(0));
        var pieces = Host.Pieces(animal);
        var targets = pieces.Select(Host.TargetOf).ToArray();
        // Animal 0 is the cat, with 2 + 0 % 3 = 2 pieces.
        Assert.Equal(("Cat(Clone)", 2), (animal.name, pieces.Length));

        Host.Drag(pieces[0], targets[0]);
        Assert.Equal(targets[0], pieces[0].transform.position);
        Assert.False(animal.transform.GetChild(0).gameObject.activeSelf);
        Host.Drag(pieces[1], targets[1]);

        // One Shining, one Match and one Star play per matched piece.
        Assert.Equal((2, 2, 2), (Host.Played("Shining"), Host.Played("Match"), GameObject.Find("Star").GetComponent<ParticleSystem>().played));
        Assert.Equal("Expression", State(GameObject.Find("Expression")));
        Assert.True(animal.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void PieceLetGoAwayGlidesBackAndDoesNotCount()
    {
        var animal = Shown(Host.Pick(0));
        var piece = Host.Pieces(animal)[0];
        var start = piece.transform.position;

        // (9, 9) is far from every target at y 3, so letting go matches nothing and the piece
        // glides back within 2 s.
        Host.Drag(piece, new Vector3(9, 9, 0));
        Assert.Equal(new Vector3(9, 9, 0), piece.transform.position);
        Host.Frames(2);
        Assert.Equal((start, 0), (piece.transform.position, Host.Get(animal.GetComponent<Puzzle>(), "match")));
    }

    /// <summary>
    /// Animals 4, 9 and 10 expect three different back targets, so the band changes between 4 and 9
    /// and between 9 and 10.
    /// </summary>
    [Theory]
    [InlineData(4, "Land Menu")]
    [InlineData(9, "Land Menu 2")]
    [InlineData(10, "Land Menu 3")]
    public void BackTargetFollowsBand(int pick, string menu)
    {
        Assert.Equal(menu, Host.Back(Host.Pick(pick)));
    }

    [Fact]
    public void CompletedAnimalShowsNameAndPlaysSounds()
    {
        var index = Host.Pick(0);
        var animal = Shown(index);
        var puzzle = animal.GetComponent<Puzzle>();
        var names = puzzle.GetComponents<AudioSource>();
        var expression = GameObject.Find("Expression").GetComponent<ExpressionManager>();
        Complete(animal);

        expression.ActivateNameAndOption();
        puzzle.PlaySound();
        // With no language stored the English name and the second name sound are used; setting
        // Indonesia below switches both.
        Assert.Equal(("Cat", true, "Puzzle Complete", 0, 1), (index.naming.GetComponent<Text>().text, index.naming.activeSelf,
            State(animal), names[0].played, names[1].played));
        Assert.True(GameObject.Find("Next").GetComponent<Image>().enabled && GameObject.Find("Previous").GetComponent<Image>().enabled);

        PlayerPrefs.SetString("Bahasa", "Indonesia");
        expression.ActivateNameAndOption();
        puzzle.PlaySound();
        Assert.Equal(("Kucing", 1), (index.naming.GetComponent<Text>().text, names[0].played));

        // PlayAnimation is expected to hide the animal's image, show Finished, Targets and Sound,
        // hide the pieces and play the pieces box's sound once.
        puzzle.PlayAnimation();
        var button = animal.transform.GetChild(2).GetComponent<Button>();
        Assert.False(animal.GetComponent<Image>().enabled);
        Assert.True(Enumerable.Range(0, 3).All(i => animal.transform.GetChild(i).gameObject.activeSelf));
        Assert.DoesNotContain(Host.Pieces(animal), p => p.gameObject.activeSelf);
        Assert.Equal(1, animal.transform.GetChild(3).GetComponent<AudioSource>().played);
        Host.Frames(1.4f);
        Assert.False(button.interactable);
        Host.Frames(0.2f);
        Assert.True(button.interactable);
    }

    [Fact]
    public void NextFromLastAndPreviousFromFirstWrap()
    {
        // Animal 14 is the last, so Next wraps to the cat, whose back target is "Land Menu";
        // Previous from the cat wraps to the deer and "Land Menu 3".
        var index = Host.Pick(14);
        var old = Shown(index);
        index.Next();
        var next = Shown(index);
        Assert.Equal(("Cat(Clone)", "Land Menu", "Next Animal Out", "Next Animal In"), (next.name, Host.Back(index), State(old), State(next)));
        Assert.False(index.naming.activeSelf || GameObject.Find("Next").GetComponent<Image>().enabled);

        // These stand in for the animation events that end the switch; DestroyAnimal takes the old
        // deer out, so Find no longer sees it.
        old.GetComponent<Puzzle>().DestroyAnimal();
        next.GetComponent<Puzzle>().ActivatePuzzlePiece();
        Assert.Null(GameObject.Find("Deer(Clone)"));
        Complete(next);
        Assert.Equal(2, Host.Get(next.GetComponent<Puzzle>(), "match"));

        index.Previous();
        Assert.Equal(("Deer(Clone)", "Land Menu 3", "Previous Animal Out", "Previous Animal In"),
            (Shown(index).name, Host.Back(index), State(next), State(Shown(index))));
    }

    [Fact]
    public void ExpressionsTurnHappyWithSoundAndResetSad()
    {
        Host.Pick(0);
        var manager = GameObject.Find("Expression").GetComponent<ExpressionManager>();
        var faces = new[] { 0, 1 }.Select(i => manager.transform.GetChild(i).GetComponent<Expression>()).ToArray();

        // Turning one face happy plays Tawa once; ResetExpression turns all faces sad without
        // another sound.
        faces[0].AturSenang(true);
        Assert.Equal((Host.Happy, 1), (faces[0].GetComponent<Image>().sprite, Host.Played("Tawa")));
        manager.ResetExpression();
        Assert.All(faces, f => Assert.Same(Host.Sad, f.GetComponent<Image>().sprite));
        Assert.Equal(1, Host.Played("Tawa"));
    }
}
