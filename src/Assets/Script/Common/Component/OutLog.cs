/*
 * Collects every Error and Exception log message, each with its stack trace, and draws them in
 * green on the screen through OnGUI, newest first. Subscribing to Unity's log event in Awake and
 * unsubscribing in OnDestroy ties the capture to this component's lifetime.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Script.Common.Component
{
//add and remove from a component menu with an option to disable the script
[AddComponentMenu("Custom/Log Show", 201)]
public class OutLog : MonoBehaviour
{
    /// <summary>
    /// The list is static but is replaced in each Awake, so a new instance starts from an empty
    /// log.
    /// </summary>
    static List<string> messagelist = new List<string>();
    void Awake()
    {
        messagelist = new List<string>();
        Application.logMessageReceived += Application_logMessageReceived;
    }

    private void Application_logMessageReceived(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error || type == LogType.Exception)
        {
            string msg = type.ToString() + ":" + condition + "\n" + stackTrace;
            messagelist.Add(msg);
        }
    }

    void OnDestroy()
    {
        Application.logMessageReceived -= Application_logMessageReceived;
    }

    void OnGUI()
    {
        GUI.color = Color.green;
        // These three empty labels push the message list down from the top of the screen.
        GUILayout.Label(string.Empty);
        GUILayout.Label(string.Empty);
        GUILayout.Label(string.Empty);
        for (int i = messagelist.Count - 1; i >= 0; i--)
        {
            GUILayout.Label(messagelist[i]);
        }
    }
}
}
