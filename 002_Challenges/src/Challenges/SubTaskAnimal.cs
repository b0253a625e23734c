using System.Collections.Generic;

// value: the character whose beast form counts (animalForm).
public class SubTaskAnimal : SubTaskCharacter
{
    public SubTaskAnimal(List<SubTask> list, string name, string message, Type type, float chance, bool hasValue)
        : base(list, name, message, type, chance, hasValue)
    {
    }
}
