/*
 * Saves objects of type T as XML text in PlayerPrefs under a key and reads them back. SaveData
 * serializes to UTF-8 in memory and stores the decoded string. GetData returns null when the key
 * is missing or its value is empty, and otherwise deserializes the stored text into a T.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

public static class XmlConvert<T> where T : class
{
    private static string UTF8ByteArrayToString(byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return constructedString;
    }

    public static void SaveData(System.Object data, string name)
    {
        SerializeData(data, name);
    }

    private static void SerializeData(System.Object data, string name)
    {
        MemoryStream memStream = new MemoryStream();
        // The serializer is built for T, so data must be a T.
        XmlSerializer formatter = new XmlSerializer(typeof(T));

        XmlTextWriter tw = new XmlTextWriter(memStream, Encoding.UTF8);
        formatter.Serialize(tw, data);
        memStream = (MemoryStream)tw.BaseStream;

        // The decoded string keeps the byte-order mark that Encoding.UTF8 writes at the stream
        // start, which is why Deserialize reads one character off first.
        string result = UTF8ByteArrayToString(memStream.ToArray());
        PlayerPrefs.SetString(name, result);
    }

    public static T GetData(string name)
    {
        return (T)Deserialize(name);
    }

    private static T Deserialize(string name)
    {
        string val = PlayerPrefs.GetString(name, string.Empty);
        if (val == string.Empty)
        {
            return null;
        }
        else
        {
            XmlSerializer formatter = new XmlSerializer(typeof(T));

            StringReader sr = new StringReader(val);
            // Skips that leading mark so the XML reader starts at the XML declaration.
            sr.Read();

            XmlReaderSettings settings = new XmlReaderSettings();
            // A DTD in the stored text causes an exception instead of being processed, and no
            // external resources are resolved.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(sr, settings);

            T result = (T)formatter.Deserialize(reader);
            reader.Close();
            sr.Close();
            return result;
        }
    }
}
