using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GatewayTests : Game
{
    private readonly GameObject gate;
    private readonly Gateway gateway;
    private readonly Image firstAnswer;
    private readonly Image secondAnswer;

    public GatewayTests()
    {
        gate = new GameObject("Gateway");
        gate.SetActive(false);
        var question = Host.Make("Pertanyaan", gate);
        Host.Make("Angka Pertama", question).AddComponent<Image>();
        Host.Make("Angka Kedua", question).AddComponent<Image>();
        firstAnswer = Host.Make("Jawaban Angka Pertama", question).AddComponent<Image>();
        secondAnswer = Host.Make("Jawaban Angka Kedua", question).AddComponent<Image>();
        Host.Make("0", question).AddComponent<Button>();
        Host.Make("Halaman Berikutnya", gate);
        Host.Make("Lainnya", gate);

        gateway = gate.AddComponent<Gateway>();
        Host.Set(gateway, "number", Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray());
        Host.Set(gateway, "teksAngkaPertama", firstAnswer.gameObject);
        Host.Set(gateway, "teksAngkaKedua", secondAnswer.gameObject);
        Random.InitState(7);
        gate.SetActive(true);
    }

    private static int Answer()
    {
        return int.Parse(GameObject.Find("Angka Pertama").GetComponent<Image>().sprite.name) *
            int.Parse(GameObject.Find("Angka Kedua").GetComponent<Image>().sprite.name);
    }

    private static bool ZeroPressable => GameObject.Find("0").GetComponent<Button>().interactable;

    [Fact]
    public void RightAnswerOpensNextPage()
    {
        int answer = Answer();
        Assert.InRange(answer, 10, 99);
        Assert.False(ZeroPressable);

        gateway.Menjawab(answer / 10);
        Assert.True(ZeroPressable);
        gateway.Menjawab(answer % 10);

        Assert.False(gate.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(gate.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void WrongAnswerShowsHalfASecondThenNewQuestion()
    {
        int answer = Answer();
        gateway.Menjawab(answer / 10);
        gateway.Menjawab((answer + 1) % 10);
        gateway.Menjawab(answer % 10);

        Host.Frames(0.4f);
        Assert.True(secondAnswer.enabled);
        Assert.Equal(((answer + 1) % 10).ToString(), secondAnswer.sprite.name);
        Assert.True(gate.transform.GetChild(0).gameObject.activeSelf);

        Host.Frames(0.2f);
        Assert.False(firstAnswer.enabled || secondAnswer.enabled || ZeroPressable);
    }

    [Fact]
    public void NoticeFollowsLanguage()
    {
        var notice = new GameObject("Pemberitahuan");
        notice.SetActive(false);
        var text = notice.AddComponent<Text>();
        notice.AddComponent<TextLanguage>();

        PlayerPrefs.SetString("Bahasa", "Indonesia");
        notice.SetActive(true);
        Assert.StartsWith("Pastikan Hanya Ayah dan Bunda", text.text);

        notice.SetActive(false);
        PlayerPrefs.SetString("Bahasa", "Inggris");
        notice.SetActive(true);
        Assert.StartsWith("Make Sure Only Parents", text.text);
    }
}
