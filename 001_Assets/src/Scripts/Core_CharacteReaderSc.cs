/*
 * Holds the character table and the active index. LoadCharacter sets each character's Bought flag
 * from its "Char_" + Name PlayerPrefs entry; it never clears the flag.
 */
using System.Collections;
using UnityEngine;

// The playable characters (set in the inspector) and the one on the altar.
public class Core_CharacteReaderSc : MonoBehaviour
{
    public Character[] CharacterData = new Character[0];
    public Texture2D[] CharTextures = new Texture2D[0];
    public int ActiveChar;

    public void LoadCharacter(int index)
    {
        foreach (Character c in CharacterData)
            if (PlayerPrefs.GetInt("Char_" + c.Name) == 1)
                c.Bought = true;
        ActiveChar = index;
    }

    public IEnumerator ChengeCharacter(bool next)
    {
        int n = CharacterData.Length;
        // The index wraps around: with 4 characters, stepping back from 0 gives (0 + 3) % 4 = 3,
        // and stepping forward from 3 gives 0.
        LoadCharacter((ActiveChar + (next ? 1 : n - 1)) % n);
        GameInfo.MainMenu.UpdateBoostBuild();
        yield break;
    }

    public Texture2D GetCharTexture(int index)
    {
        return CharTextures[index];
    }
}
