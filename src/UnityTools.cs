/*
 * Thin wrappers over File.ReadAllText and File.WriteAllText, which overwrites any existing file.
 */
using System.IO;

public static class UnityTools
{
    public static string ReadFile(string path)
    {
        return File.ReadAllText(path);
    }

    public static void SaveFile(string content, string path)
    {
        File.WriteAllText(path, content);
    }
}
