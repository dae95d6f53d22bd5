using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types its Text out a letter at a time the first time it is enabled; SkipTyping shows the rest at once.
/// </summary>
public class UITextTypeWriter : MonoBehaviour
{
    public float letterDelay = 0.03f;
    [HideInInspector]
    public bool finishedTyping;

    Text txt;
    string story;

    void OnEnable()
    {
        // A page shown again (its parent switched back on) keeps its whole text, as Tutorials.ShowPage
        // reads finishedTyping of the page it leaves.
        if (story != null)
            return;
        txt = GetComponent<Text>();
        story = txt.text;
        txt.text = string.Empty;
        finishedTyping = false;
        StartCoroutine("PlayText");
    }

    void OnDisable()
    {
        // A text switched off mid-way gets its whole text back.
        if (!finishedTyping)
            SkipTyping();
    }

    IEnumerator PlayText()
    {
        foreach (char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(letterDelay);
        }
        finishedTyping = true;
    }

    public void SkipTyping()
    {
        StopCoroutine("PlayText");
        // Before its first OnEnable there is nothing captured to show.
        if (story != null)
            txt.text = story;
        finishedTyping = true;
    }
}
