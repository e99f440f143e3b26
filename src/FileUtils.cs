/*
 * Reads files shipped under the streaming assets folder.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// Reads a whole text file from the streaming assets folder by joining its name to that folder's
/// path, through one shared instance created on first request.
/// </summary>
public class FileUtils
{
    private static FileUtils instance;

    public static FileUtils getInstance()
    {
        if (instance == null)
        {
            instance = new FileUtils();
        }
        return instance;
    }

    public string readStreamingFile(string fileName)
    {
        return File.ReadAllText(Path.Combine(Application.streamingAssetsPath, fileName));
    }
}
