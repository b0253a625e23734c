/*
 * Holds an int XORed with a random per-instance key. It is saved to PlayerPrefs as base64 of
 * "value|checksum", XORed with a fixed key string. Loading checks the checksum and falls back to a
 * default.
 */
using System;
using System.Text;
using UnityEngine;

// An int kept masked in memory and saved to PlayerPrefs as a checked, encoded string.
[Serializable]
public class IntEnc
{
    static readonly System.Random rnd = new System.Random();
    const string Secret = "SpiritRun";

    int key;
    int masked;

    public IntEnc(int value)
    {
        key = rnd.Next();
        masked = value ^ key;
    }

    public static IntEnc IntEncZero { get { return new IntEnc(0); } }

    public int GetValue()
    {
        return masked ^ key;
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }

    public static implicit operator IntEnc(int v) { return new IntEnc(v); }
    public static implicit operator int(IntEnc e) { return e.GetValue(); }

    public void SerializeStr(string prefKey)
    {
        // Example: 42 is stored as the encoding of "42|" followed by the decimal Sum of "42".
        PlayerPrefs.SetString(prefKey, Encode(GetValue().ToString()));
    }

    public static IntEnc DeSerializeFromStr(string prefKey, int def)
    {
        int v;
        string s = Decode(PlayerPrefs.GetString(prefKey, ""));
        // Parsing also rejects decoded text that is not a whole number in int range.
        return s != null && int.TryParse(s, out v) ? new IntEnc(v) : new IntEnc(def);
    }

    // "text|checksum", XORed with the secret, as base64.
    static string Encode(string text)
    {
        return Convert.ToBase64String(Mix(Encoding.UTF8.GetBytes(text + "|" + Sum(text))));
    }

    // The text, or null when missing or tampered with.
    static string Decode(string stored)
    {
        try
        {
            string raw = Encoding.UTF8.GetString(Mix(Convert.FromBase64String(stored)));
            int bar = raw.LastIndexOf('|');
            // Below 1 means there is no separator, or nothing before it.
            if (bar < 1) return null;
            string text = raw.Substring(0, bar);
            return raw.Substring(bar + 1) == Sum(text).ToString() ? text : null;
        }
        catch (FormatException)
        {
            // Text that is not valid base64 makes FromBase64String throw; it is read as missing.
            return null;
        }
    }

    static byte[] Mix(byte[] data)
    {
        // XOR with the repeating key bytes is its own inverse, so Encode and Decode share it. The
        // array is changed in place.
        for (int i = 0; i < data.Length; i++)
            data[i] ^= (byte)Secret[i % Secret.Length];
        return data;
    }

    static uint Sum(string text)
    {
        // Mixes the key string and then the text into 32 bits. Each char is XORed in and then
        // multiplied, and uint arithmetic wraps modulo 2^32.
        uint h = 2166136261;
        foreach (char c in Secret + text)
            h = (h ^ c) * 16777619;
        return h;
    }
}
