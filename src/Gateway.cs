/*
 * Poses a random multiplication of two digits from 1 to 9 whose product has exactly two digits,
 * and reads the answer as two taps on the digit buttons. A right answer swaps child 0 for child 1;
 * a wrong one waits half a second and poses a new question. The number array is indexed by digit,
 * so it needs sprites for 0 through 9.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Gateway : MonoBehaviour
{
    [SerializeField] private Sprite[] number;
    [SerializeField] private GameObject teksAngkaPertama;
    [SerializeField] private GameObject teksAngkaKedua;

    private string jawabanUser;
    private string jawaban;

    private void OnEnable()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);

        CreateQuestion();
    }

    private void CreateQuestion()
    {
        jawabanUser = string.Empty;

        int angka1 = Random.Range(1, 10);
        int angka2 = Random.Range(1, 10);

        // Rerolls until the product is between 10 and 99: 2×3=6 is rejected, while 3×4=12 is kept.
        while (angka1 * angka2 < 10 || angka1 * angka2 > 99)
        {
            angka1 = Random.Range(1, 10);
            angka2 = Random.Range(1, 10);
        }

        jawaban = (angka1 * angka2).ToString();

        GameObject.Find("Angka Pertama").GetComponent<Image>().sprite = number[angka1];
        GameObject.Find("Angka Kedua").GetComponent<Image>().sprite = number[angka2];

        GameObject.Find("Jawaban Angka Pertama").GetComponent<Image>().enabled = false;
        GameObject.Find("Jawaban Angka Kedua").GetComponent<Image>().enabled = false;

        // No two-digit answer starts with 0, so the 0 button stays off until a first digit has
        // been entered.
        GameObject.Find("0").GetComponent<Button>().interactable = false;
    }

    public void Menjawab(int angka)
    {
        if (!teksAngkaPertama.GetComponent<Image>().enabled)
        {
            teksAngkaPertama.GetComponent<Image>().enabled = true;
            teksAngkaPertama.GetComponent<Image>().sprite = number[angka];
            jawabanUser = jawabanUser + angka;
            GameObject.Find("0").GetComponent<Button>().interactable = true;
        }
        else if (teksAngkaPertama.GetComponent<Image>().enabled && !teksAngkaKedua.GetComponent<Image>().enabled)
        {
            teksAngkaKedua.GetComponent<Image>().enabled = true;
            teksAngkaKedua.GetComponent<Image>().sprite = number[angka];
            jawabanUser = jawabanUser + angka;

            // Answers are compared as strings: taps on 1 and then 2 give "12".
            if (jawabanUser != jawaban)
            {
                // During the wait both digit images are enabled, so further taps match neither
                // branch and are ignored.
                StartCoroutine(TungguJawabanSalah());
            }
            else
            {
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }

    private IEnumerator TungguJawabanSalah()
    {
        yield return new WaitForSeconds(0.5f);

        CreateQuestion();
    }
}
