/*
 * Appends lines to a log file named once by server or client role; reset deletes it.
 */
using UnityEngine;
using System.IO;

public abstract class Log
{
    static private string path = NetworkManager.isServer() ? "logServer.txt" : "logClient.txt";

    public static void reset()
    {
        File.Delete(path);
    }

    public static void append(string message)
    {
        File.AppendAllText(path, message + "\n");
    }
}
