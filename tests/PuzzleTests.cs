using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests : Game
{
    private static int Played(string name)
    {
        return GameObject.Find(name).GetComponent<AudioSource>().played;
    }

    private static string Back(AnimalIndex index)
    {
        return index.GetComponent<ManagerScene>().tampilanSebelumnya;
    }

    [Fact]
    public void PickedAnimalIsCompletedByDraggingPieces()
    {
        var animal = Host.Pick(0).transform.GetChild(0).gameObject;
        var pieces = Host.Pieces(animal);
        var targets = pieces.Select(Host.TargetOf).ToArray();
        Assert.Equal("Cat(Clone)", animal.name);
        Assert.Equal(2, pieces.Length);

        Host.Drag(pieces[0], targets[0]);
        Assert.Equal(targets[0], pieces[0].transform.position);
        Assert.False(animal.transform.GetChild(0).gameObject.activeSelf);
        Host.Drag(pieces[1], targets[1]);

        Assert.Equal((2, 2, 2), (Played("Shining"), Played("Match"), GameObject.Find("Star").GetComponent<ParticleSystem>().played));
        Assert.Equal("Expression", GameObject.Find("Expression").GetComponent<Animator>().state);
        Assert.True(animal.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void PieceLetGoAwayGlidesBackAndDoesNotCount()
    {
        var animal = Host.Pick(0).transform.GetChild(0).gameObject;
        var piece = Host.Pieces(animal)[0];
        var start = piece.transform.position;

        Host.Drag(piece, new Vector3(9, 9, 0));
        Assert.Equal(new Vector3(9, 9, 0), piece.transform.position);
        Host.Frames(2);

        Assert.Equal(start, piece.transform.position);
        Assert.Equal(0, Host.Get(animal.GetComponent<Puzzle>(), "match"));
    }

    [Theory]
    [InlineData(4, "Land Menu")]
    [InlineData(9, "Land Menu 2")]
    [InlineData(10, "Land Menu 3")]
    public void BackTargetFollowsBand(int pick, string menu)
    {
        Assert.Equal(menu, Back(Host.Pick(pick)));
    }

    [Fact]
    public void CompletedAnimalShowsNameAndPlaysSounds()
    {
        var index = Host.Pick(0);
        var animal = index.transform.GetChild(0).gameObject;
        var puzzle = animal.GetComponent<Puzzle>();
        var names = puzzle.GetComponents<AudioSource>();
        foreach (var piece in Host.Pieces(animal))
        {
            Host.Drag(piece, Host.TargetOf(piece));
        }

        var expression = GameObject.Find("Expression").GetComponent<ExpressionManager>();
        expression.ActivateNameAndOption();
        Assert.Equal("Cat", index.naming.GetComponent<Text>().text);
        Assert.True(index.naming.activeSelf);
        Assert.Equal("Puzzle Complete", animal.GetComponent<Animator>().state);
        Assert.True(GameObject.Find("Next").GetComponent<Image>().enabled && GameObject.Find("Previous").GetComponent<Image>().enabled);
        puzzle.PlaySound();
        Assert.Equal((0, 1), (names[0].played, names[1].played));

        PlayerPrefs.SetString("Bahasa", "Indonesia");
        expression.ActivateNameAndOption();
        Assert.Equal("Kucing", index.naming.GetComponent<Text>().text);
        puzzle.PlaySound();
        Assert.Equal((1, 1), (names[0].played, names[1].played));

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
        var index = Host.Pick(14);
        var old = index.transform.GetChild(0).gameObject;
        index.Next();
        var next = index.transform.GetChild(0).gameObject;

        Assert.Equal(("Cat(Clone)", "Land Menu"), (next.name, Back(index)));
        Assert.Equal(("Next Animal Out", "Next Animal In"), (old.GetComponent<Animator>().state, next.GetComponent<Animator>().state));
        Assert.False(index.naming.activeSelf || GameObject.Find("Next").GetComponent<Image>().enabled);
        old.GetComponent<Puzzle>().DestroyAnimal();
        Assert.Null(GameObject.Find("Deer(Clone)"));

        next.GetComponent<Puzzle>().ActivatePuzzlePiece();
        var piece = Host.Pieces(next)[0];
        Host.Drag(piece, Host.TargetOf(piece));
        Assert.Equal(1, Host.Get(next.GetComponent<Puzzle>(), "match"));

        index.Previous();
        Assert.Equal(("Deer(Clone)", "Land Menu 3"), (index.transform.GetChild(0).gameObject.name, Back(index)));
        Assert.Equal(("Previous Animal Out", "Previous Animal In"), (next.GetComponent<Animator>().state, index.transform.GetChild(0).GetComponent<Animator>().state));
    }

    [Fact]
    public void ExpressionsTurnHappyWithSoundAndResetSad()
    {
        Host.Pick(0);
        var manager = GameObject.Find("Expression").GetComponent<ExpressionManager>();
        var faces = new[] { manager.transform.GetChild(0), manager.transform.GetChild(1) }.Select(f => f.GetComponent<Expression>()).ToArray();

        faces[0].AturSenang(true);
        Assert.Same(Host.Happy, faces[0].GetComponent<Image>().sprite);
        Assert.Equal(1, Played("Tawa"));

        manager.ResetExpression();
        Assert.All(faces, f => Assert.Same(Host.Sad, f.GetComponent<Image>().sprite));
        Assert.Equal(1, Played("Tawa"));
    }
}
