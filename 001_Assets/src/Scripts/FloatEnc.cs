using System;
using System.Globalization;
using UnityEngine;

// A float kept masked in memory and saved like IntEnc.
[Serializable]
public class FloatEnc
{
    static readonly System.Random rnd = new System.Random();

    int key;
    int masked;

    public FloatEnc(float value)
    {
        key = rnd.Next();
        masked = BitConverter.SingleToInt32Bits(value) ^ key;
    }

    public static FloatEnc FloatEncZero { get { return new FloatEnc(0f); } }

    public float GetValue()
    {
        return BitConverter.Int32BitsToSingle(masked ^ key);
    }

    public override string ToString()
    {
        return GetValue().ToString();
    }

    public static implicit operator FloatEnc(float v) { return new FloatEnc(v); }
    public static implicit operator float(FloatEnc e) { return e.GetValue(); }
    public static FloatEnc operator +(FloatEnc a, float b) { return new FloatEnc(a.GetValue() + b); }
    public static FloatEnc operator -(FloatEnc a, float b) { return new FloatEnc(a.GetValue() - b); }

    public void SerializeStr(string prefKey)
    {
        PlayerPrefs.SetString(prefKey, IntEnc.Encode(GetValue().ToString("R", CultureInfo.InvariantCulture)));
    }

    public static FloatEnc DeSerializeFromStr(string prefKey, float def)
    {
        float v;
        string s = IntEnc.Decode(PlayerPrefs.GetString(prefKey, ""));
        return s != null && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? new FloatEnc(v) : new FloatEnc(def);
    }
}
