/*
 * Plays a typewriter-style intro and then hands off to the tutorial. On start, one coroutine
 * reveals eleven story lines one after another, each in its own child TextMesh named text1 through
 * text11. When the last line is complete, it loads the tutorial scene. Each line finishes before
 * the next begins because FillText yields on every nested Fill coroutine.
 */
using UnityEngine;
using System.Collections;

public class IntroSceneScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Running the sequence as a coroutine lets Start return at once while the intro plays out
        // over many frames.
        StartCoroutine(FillText());
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Yielding on StartCoroutine suspends this routine until that Fill has shown its whole string,
    /// which keeps the lines strictly in order.
    /// </summary>
    IEnumerator FillText()
    {

        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text1").GetComponent<TextMesh>(), "Earth has been saved by mighty"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text2").GetComponent<TextMesh>(), "resistance of alien entities. Thanks"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text3").GetComponent<TextMesh>(), "to you for your valiant efforts."));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text4").GetComponent<TextMesh>(), "Our research team analyzed the"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text5").GetComponent<TextMesh>(), "alien rubbles and found an infrared"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text6").GetComponent<TextMesh>(), "trajectory leading to Alien Planet Illium."));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text7").GetComponent<TextMesh>(), "You must venture into space and "));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text8").GetComponent<TextMesh>(), "find and eradicate their life form."));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text9").GetComponent<TextMesh>(), "Your new upgrades should protect you"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text10").GetComponent<TextMesh>(), "well. Good luck Soldier! We need to"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text11").GetComponent<TextMesh>(), "finish this once and for all!"));

        // Reached only after text11 is fully shown, so the scene switch never cuts a line short.
        moveToLevel();
    }

    IEnumerator Fill(TextMesh textField, string Text)
    {
        // The bound is inclusive so the final pass shows the whole string, and a string of n
        // characters takes n+1 steps: for example, 30 characters take 31 steps of 0.05 s, about
        // 1.55 s, starting from an empty text.
        for (int i = 0; i <= Text.Length; i++)
        {
            textField.text = Text.Substring(0, i);
            yield return new WaitForSeconds(.05f);
        }
    }

    public void moveToLevel()
    {
        Application.LoadLevel("TutorialScene");
    }
}
