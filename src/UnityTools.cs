using System.IO;
using System.Text;

/// <summary>
/// Small file helpers for save data (UTF-8 text).
/// </summary>
public static class UnityTools
{
    /// <summary>
    /// The whole text of the file, or an empty string when it does not exist.
    /// </summary>
    public static string ReadFile(string path)
    {
        if (!File.Exists(path))
        {
            return string.Empty;
        }
        return File.ReadAllText(path, Encoding.UTF8);
    }

    /// <summary>
    /// Writes text to the file, replacing it, and creates its folder when missing.
    /// </summary>
    public static void SaveFile(string text, string path)
    {
        string directory = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
        File.WriteAllText(path, text, new UTF8Encoding(false));
    }
}
