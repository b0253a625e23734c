/*
 * Its value is a random index into the character list held by the "CharacterReader" object. The
 * same list supplies the name shown in the message.
 */
using System.Collections.Generic;
using UnityEngine;

// value: character index (Core_CharacteReaderSc.CharacterData).
public class SubTaskCharacter : SubTask
{
    public SubTaskCharacter(List<SubTask> list, string name, string message, Type type, float chance, bool hasValue)
        : base(list, name, message, type, chance, hasValue)
    {
    }

    static Character[] Characters()
    {
        return GameObject.Find("CharacterReader").GetComponent<Core_CharacteReaderSc>().CharacterData;
    }

    public override void MakeRandomValue(int diff)
    {
        // Range excludes its upper bound, so every index from 0 to the last character can come up.
        value = UnityEngine.Random.Range(0, Characters().Length);
    }

    protected override string ValueName()
    {
        return Characters()[value].Name;
    }
}
