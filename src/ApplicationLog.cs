using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The application log: what the game logs is also written to a file under
/// Application.persistentDataPath.
/// </summary>
public class ApplicationLog
{
    public const string LogFileName = "ApplicationLog.txt";

    private static ApplicationLog _instance;

    public static ApplicationLog Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ApplicationLog();
            }
            return _instance;
        }
    }

    private ApplicationLog()
    {
        Application.logMessageReceived += OnLogMessage;
    }

    private void OnLogMessage(string condition, string stackTrace, LogType type)
    {
        string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " [" + type + "] " + condition + Environment.NewLine;
        File.AppendAllText(Path.Combine(Application.persistentDataPath, LogFileName), line);
    }
}
