/*
 * Reads and writes files as raw bytes or BinaryFormatter-serialized objects and checks whether a
 * path exists. Each stream sits in a using block, so the file is closed on every path. Opening
 * happens outside the try, so a missing file throws to the caller; IOException while reading is
 * logged and becomes a null result, and SaveBytes logs and rethrows.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class SoldanexFile
{
    /// <summary>
    /// Returns the file's contents as raw bytes, with the array sized from the file length.
    /// </summary>
    public static byte[] LoadTextFile(string path)
    {
        using (var file = System.IO.File.OpenRead(path))
        {
            try
            {
                var bin = new byte[file.Length];
                file.Read(bin, 0, (int)file.Length);
                return bin;
            }
            catch (System.IO.IOException exe)
            {
                Debug.LogException(exe);
            }
            return null;
        }
    }

    public static bool Exists(string file_path)
    {
        return System.IO.File.Exists(file_path);
    }
    /// <summary>
    /// The result is null when the stream holds an object of another type; exceptions other than
    /// IOException, such as SerializationException, are not caught.
    /// </summary>
    public static T LoadSerializeFile<T>(string path) where T : class
    {
        using (var fs = System.IO.File.Open(path, System.IO.FileMode.Open))
        {
            try
            {
                // 読み込んだデータの復元
                var serializer = new BinaryFormatter();
                var data = serializer.Deserialize(fs);
                Debug.Log("Load serializedata: " + path);

                return data as T;
            }
            catch (System.IO.IOException exe)
            {
                Debug.LogException(exe);
            }
            return null;
        }
    }
    /// <summary>
    /// Untyped form of the loader above, returning whatever object the stream holds.
    /// </summary>
    public static object LoadSerializeFile(string path)
    {
        using (var fs = System.IO.File.Open(path, System.IO.FileMode.Open))
        {
            try
            {
                // 読み込んだデータの復元
                var serializer = new BinaryFormatter();
                var data = serializer.Deserialize(fs);
                Debug.Log("Load serializedata: " + path);

                return data;
            }
            catch (System.IO.IOException exe)
            {
                Debug.LogException(exe);
            }
            return null;
        }
    }

    public static void SaveBytes(string path, byte[] bytes)
    {
        // FileMode.Create creates the file or truncates an existing one before writing.
        using (var fs = System.IO.File.Open(path, System.IO.FileMode.Create))
        {
            try
            {
                fs.Write(bytes, 0, bytes.Length);
                Debug.Log("Save bytes: " + path);
            }
            catch (System.IO.IOException exe)
            {
                Debug.LogException(exe);
                // Rethrowing after the log keeps the original stack trace, so callers still see
                // the failure.
                throw;
            }
        }
    }
}
