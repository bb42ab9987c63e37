/*
 * Tests the gate that asks for the product of two digit images, typed as two digits, with a
 * half-second pause and a new question after a wrong answer, and the notice text that follows the
 * stored language. The constructor builds the hierarchy while the gate is inactive, fills the
 * private sprite fields, seeds the random numbers and only then activates it, so Awake and
 * OnEnable see the fields set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GatewayTests : Game
{
    private readonly GameObject gate;
    private readonly Gateway gateway;
    private readonly Image[] answer;

    public GatewayTests()
    {
        gate = new GameObject("Gateway");
        gate.SetActive(false);
        var question = Host.Make("Pertanyaan", gate);
        var images = new[] { "Angka Pertama", "Angka Kedua", "Jawaban Angka Pertama", "Jawaban Angka Kedua" }
            .Select(name => Host.Make(name, question).AddComponent<Image>()).ToArray();
        answer = images[2..];
        Host.Make("0", question).AddComponent<Button>();
        Host.Make("Halaman Berikutnya", gate);
        Host.Make("Lainnya", gate);

        gateway = gate.AddComponent<Gateway>();
        // Each digit sprite is named by its digit, so Product reads the numbers back from the
        // sprite names.
        Host.Set(gateway, "number", Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray());
        Host.Set(gateway, "teksAngkaPertama", answer[0].gameObject);
        Host.Set(gateway, "teksAngkaKedua", answer[1].gameObject);
        Random.InitState(7);
        gate.SetActive(true);
    }

    private static int Product() => new[] { "Angka Pertama", "Angka Kedua" }
        .Aggregate(1, (product, name) => product * int.Parse(GameObject.Find(name).GetComponent<Image>().sprite.name));

    private static bool ZeroPressable => GameObject.Find("0").GetComponent<Button>().interactable;

    private bool Shows(int child) => gate.transform.GetChild(child).gameObject.activeSelf;

    [Fact]
    public void RightAnswerOpensNextPage()
    {
        int product = Product();
        // The two-press flow needs a two-digit product, which seed 7 is expected to give.
        Assert.InRange(product, 10, 99);
        Assert.False(ZeroPressable);

        // For a product of 42 this presses 4 and then 2; 0 can be pressed only once a first digit
        // is in.
        gateway.Menjawab(product / 10);
        Assert.True(ZeroPressable);
        gateway.Menjawab(product % 10);
        Assert.Equal((false, true), (Shows(0), Shows(1)));
    }

    [Fact]
    public void WrongAnswerShowsHalfASecondThenNewQuestion()
    {
        int product = Product();
        gateway.Menjawab(product / 10);
        // The wrong second digit, 3 for 42, stays shown through 0.4 s while the third press leaves
        // it unchanged, and is cleared by 0.6 s.
        gateway.Menjawab((product + 1) % 10);
        gateway.Menjawab(product % 10);

        Host.Frames(0.4f);
        Assert.Equal((true, ((product + 1) % 10).ToString()), (answer[1].enabled, answer[1].sprite.name));
        Host.Frames(0.2f);
        Assert.False(answer[0].enabled || answer[1].enabled || ZeroPressable);
        Assert.True(Shows(0));
    }

    [Fact]
    public void NoticeFollowsLanguage()
    {
        var notice = new GameObject("Pemberitahuan");
        var text = notice.AddComponent<Text>();
        notice.SetActive(false);
        // TextLanguage is added while the notice is inactive, so each SetActive(true) below is
        // what sets the text.
        notice.AddComponent<TextLanguage>();

        foreach (var (language, start) in new[] { ("Indonesia", "Pastikan Hanya Ayah dan Bunda"), ("Inggris", "Make Sure Only Parents") })
        {
            PlayerPrefs.SetString("Bahasa", language);
            notice.SetActive(true);
            Assert.StartsWith(start, text.text);
            notice.SetActive(false);
        }
    }
}
