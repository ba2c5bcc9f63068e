/*
 * Shows one randomly chosen line of the "message" text resource in a UI Text, leaving the text
 * blank if that line is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultMessage : MonoBehaviour
{
    public Text text;
    private string messageText;
    private string[] messageList;
    private int randomIndex;

    // Start is called before the first frame update
    void Start()
    {
        text.text = string.Empty;

        // The upper bound of the int Range is exclusive, so the index is 0–55. The resource must
        // split into at least 56 lines.
        randomIndex = UnityEngine.Random.Range(0, 56);

        StartCoroutine("LoadResource");
    }

    /// <summary>
    /// There is no yield before the work, so loading and display finish on the coroutine's first
    /// step.
    /// </summary>
    IEnumerator LoadResource()
    {
        messageText = (Resources.Load("message", typeof(TextAsset)) as TextAsset).text;
        messageList = messageText.Split('\n');

        SendMessage();

        yield break;
    }

    void SendMessage()
    {
        // An empty line leaves the text as the blank set in Start.
        if (messageList[randomIndex] != string.Empty)
        {
            text.text = messageList[randomIndex];
        }
        else
        {
            Debug.Log(">>> Not Message");
        }
    }
}
