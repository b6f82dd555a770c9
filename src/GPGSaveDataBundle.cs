/*
 * Converts a player hash and pseudo pair to and from bytes with BinaryFormatter. ToByteArray
 * serializes with default type resolution. FromByteArray reads through a binder that resolves only
 * this class. It logs and returns null for null, empty or unreadable input.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[Serializable]
public class GPGSaveDataBundle
{
    private string _playerHash;
    private string _playerPseudo;

    public GPGSaveDataBundle(string playerHash, string playerPseudo)
    {
        _playerHash = playerHash;
        _playerPseudo = playerPseudo;
    }

    public static GPGSaveDataBundle FromByteArray(byte[] array)
    {
        if (array == null || array.Length == 0)
        {
            Logger.LogWarning("Serialization of zero sized array!", LogLevel.Medium, GPGManager.LoggerCategory);
            return null;
        }

        using (var stream = new MemoryStream(array))
        {
            try
            {
                var binaryFormatter = new BinaryFormatter();
                binaryFormatter.Binder = new BundleOnlyBinder();
                return (GPGSaveDataBundle)binaryFormatter.Deserialize(stream);
            }
            catch (Exception e)
            {
                Logger.LogError("Error when reading stream: " + e.Message, LogLevel.Medium, GPGManager.LoggerCategory);
            }
        }

        return null;
    }

    public static byte[] ToByteArray(GPGSaveDataBundle bundle)
    {
        var binaryFormatter = new BinaryFormatter();
        using (var stream = new MemoryStream())
        {
            binaryFormatter.Serialize(stream, bundle);
            return stream.ToArray();
        }
    }

    public override string ToString()
    {
        return "Pseudo=" + _playerPseudo + " Hash=" + _playerHash;
    }

    /// <summary>
    /// Compares only the full type name and ignores assemblyName. Any other type throws
    /// SerializationException, which FromByteArray's catch turns into a logged null.
    /// </summary>
    private sealed class BundleOnlyBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(GPGSaveDataBundle).FullName)
            {
                return typeof(GPGSaveDataBundle);
            }
            throw new SerializationException("Unexpected type in save data: " + typeName);
        }
    }
}
