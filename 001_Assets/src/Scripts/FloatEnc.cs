/*
 * Stores a float as its raw bits XORed with a random per-instance key, and XORs again to read it.
 * Each implicit conversion from float makes a new instance with a fresh key.
 */
using System;

// A float kept masked in memory, like IntEnc.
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

    public static implicit operator FloatEnc(float v) { return new FloatEnc(v); }
    public static implicit operator float(FloatEnc e) { return e.GetValue(); }
}
