// The engine's part for the example and the tests: it builds the scenes and the "Land" animal
// prefabs that the engine would load from its files, and plays through the handlers that the
// buttons, the pointer and the animation events call.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public const string Menu = "Land Menu";
    public const string PuzzleScene = "Land Puzzle";

    private static readonly AudioClip music = new AudioClip { name = "Music" };
    public static readonly Sprite Sad = new Sprite { name = "Sedih" };
    public static readonly Sprite Happy = new Sprite { name = "Senang" };

    /// <summary>
    /// Each entry is an Indonesian and an English name split at the space; its position, 0 to 14,
    /// is the animal's number and the end of its resource path.
    /// </summary>
    private static readonly string[] names =
    {
        "Kucing Cat", "Anjing Dog", "Sapi Cow", "Kuda Horse", "Kambing Goat", "Domba Sheep", "Gajah Elephant",
        "Harimau Tiger", "Singa Lion", "Jerapah Giraffe", "Zebra Zebra", "Monyet Monkey", "Kelinci Rabbit",
        "Beruang Bear", "Rusa Deer"
    };

    /// <summary>
    /// Runs before Host is first used, so the fifteen prefabs are registered and the handler hooked
    /// before Pick loads the menu.
    /// </summary>
    static Host()
    {
        for (int i = 0; i < names.Length; i++)
        {
            BuildAnimal(i);
        }

        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == Menu)
            {
                BuildMenu();
            }
            else if (scene.name == PuzzleScene)
            {
                BuildPuzzle();
            }
        };
    }

    // Sets a serialized field, as the engine does when it loads an object.
    public static T Set<T>(T target, string field, object value)
    {
        // The field is looked up on the static type T, so a private field must be declared on T
        // itself, not on a base class; an unknown name gives null and SetValue throws. Returning
        // target lets calls nest, so Set(Set(x, "a", 1), "b", 2) sets two fields of x.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    /// <summary>
    /// Finds only non-public fields, and a private one only if the runtime class declares it; a
    /// public field gives null and GetValue throws.
    /// </summary>
    public static object Get(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    public static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject(name);

        if (parent != null)
        {
            made.transform.SetParent(parent.transform);
        }

        return made;
    }

    public static void Frames(float seconds)
    {
        // Steps Engine.Frame at its default 0.02 s until the given game time has passed, so 0.1 s
        // is five frames, or six if float rounding leaves Time.time just short.
        for (float end = Time.time + seconds; Time.time < end;)
        {
            Engine.Frame();
        }
    }

    // Loads the category menu, picks the animal with its button and lets the puzzle scene load.
    public static AnimalIndex Pick(int index)
    {
        SceneManager.LoadScene(Menu);
        // One frame sends Start to the menu's new behaviours before the button handlers are
        // called.
        Engine.Frame();

        var menu = GameObject.Find("Menu");
        menu.GetComponent<PickAnimal>().PickTheAnimal(index);
        menu.GetComponent<ManagerScene>().MuatTampilan(PuzzleScene);
        Frames(0.1f);

        return GameObject.Find("Puzzle").GetComponent<AnimalIndex>();
    }

    public static int Played(string name) => GameObject.Find(name).GetComponent<AudioSource>().played;

    public static string Back(AnimalIndex index) => index.GetComponent<ManagerScene>().tampilanSebelumnya;

    public static PuzzlePieces[] Pieces(GameObject animal)
    {
        // The box is the last child, as BuildAnimal adds Finished, Targets, Sound and then Pieces.
        var box = animal.transform.GetChild(animal.transform.childCount - 1);
        return Enumerable.Range(0, box.childCount).Select(i => box.GetChild(i).GetComponent<PuzzlePieces>()).ToArray();
    }

    public static Vector3 TargetOf(PuzzlePieces piece) => ((Collider2D)Get(piece, "target")).transform.position;

    // The pointer goes down on the piece, moves to the point and lets go.
    public static void Drag(PuzzlePieces piece, Vector3 to)
    {
        // Engine.Frame checks contacts before Update, so a piece that follows the pointer in
        // Update moves in the first frame and is seen over its target in the second.
        Input.mousePosition = piece.transform.position;
        piece.Drag(true);
        Input.mousePosition = to;
        Engine.Frame();
        Engine.Frame();
        piece.Drag(false);
    }

    private static void BuildAnimal(int index)
    {
        var name = names[index].Split(' ');
        // Gives 2, 3 or 4 pieces in turn: animal 0 gets 2, 1 gets 3, 2 gets 4, and 14 gets 4.
        int pieces = 2 + index % 3;
        var animal = new GameObject(name[1]);
        // Registering first takes the prefab out of the scene, so the behaviours added below get
        // no Awake or OnEnable; only the clones are woken, by Instantiate.
        Resources.Add("Animal/Land/" + index, animal);

        animal.AddComponent<Image>();
        animal.AddComponent<Animator>();
        Set(Set(Set(animal.AddComponent<Puzzle>(), "totalMaximumMatch", pieces), "indonesian", name[0]), "english", name[1]);
        // Program and the tests read the first source as the Indonesian name sound and the second
        // as the English one.
        animal.AddComponent<AudioSource>();
        animal.AddComponent<AudioSource>();

        Make("Finished", animal).SetActive(false);
        var targets = Make("Targets", animal);
        Make("Sound", animal).AddComponent<Button>().interactable = false;
        var box = Make("Pieces", animal);
        box.AddComponent<AudioSource>();

        for (int i = 0; i < pieces; i++)
        {
            var target = Make("Target " + i, targets).AddComponent<Collider2D>();
            // Targets sit 6 units above their pieces, and 1-unit boxes touch only when their
            // centres are under 1 apart on both axes, so no piece starts on a target.
            target.transform.position = new Vector3(2 * i, 3, 0);

            var piece = Make("Piece " + i, box);
            piece.transform.position = new Vector3(2 * i, -3, 0);
            piece.AddComponent<Collider2D>();
            piece.AddComponent<Rigidbody2D>();
            Set(piece.AddComponent<PuzzlePieces>(), "target", target).enabled = false;
        }
    }

    private static void BuildMenu()
    {
        Make("New Backsound").AddComponent<AudioSource>().clip = music;

        var flag = Make("Bahasa");
        flag.AddComponent<Image>();
        flag.AddComponent<Language>();

        var menu = Make("Menu");
        menu.AddComponent<ManagerScene>().tampilanSebelumnya = "Main Menu";
        menu.AddComponent<PickAnimal>();
    }

    private static void BuildPuzzle()
    {
        Make("Main Camera").AddComponent<Camera>();
        Make("New Backsound").AddComponent<AudioSource>().clip = music;

        // Host.Played finds these by name, and "Tawa" is the faces' soundName.
        foreach (var sound in new[] { "Shining", "Match", "Drag", "Tawa" })
        {
            Make(sound).AddComponent<AudioSource>();
        }

        Make("Star").AddComponent<ParticleSystem>();

        var scene = Make("Puzzle");
        var naming = Make("Name", scene);
        naming.AddComponent<Text>();
        naming.SetActive(false);

        var expression = Make("Expression", scene);
        expression.AddComponent<Animator>();
        expression.AddComponent<ExpressionManager>();

        foreach (var face in new[] { "Wajah 1", "Wajah 2" })
        {
            var shown = Make(face, expression);
            shown.AddComponent<Image>();
            Set(Set(Set(shown.AddComponent<Expression>(), "sedih", Sad), "senang", Happy), "soundName", "Tawa");
        }

        foreach (var option in new[] { "Next", "Previous" })
        {
            Make(option, scene).AddComponent<Image>().enabled = false;
        }

        scene.AddComponent<ManagerScene>();
        // AddComponent has already sent Awake and OnEnable, so the fields set below are there only
        // from Start, which the next Engine.Frame sends.
        var index = scene.AddComponent<AnimalIndex>();
        index.category = "Land";
        index.naming = naming;
    }
}
