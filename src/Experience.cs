/*
 * Swaps the shop's equipped character for a trial one and back: ExperienceCharacter remembers the
 * current character, equips the given one and raises IsExperience; RecoverCharacter clears the
 * flag and re-equips the remembered character.
 */
using UnityEngine;

public class Experience : MonoBehaviour
{
    public static bool IsExperience = false;
    static ItemInfo currentEquipCharacter;
    public static ItemInfo experinceCharacter;

    public static void ExperienceCharacter(ItemInfo _experienceCharacher)
    {
        IsExperience = true;
        currentEquipCharacter = MonoBehaviorSingletonCreate<Shop>.Instance.GetCurrentCharacter();
        Debug.Log(currentEquipCharacter.Id);
        MonoBehaviorSingletonCreate<Shop>.Instance.Equip(_experienceCharacher);
        experinceCharacter = _experienceCharacher;
    }

    public static void RecoverCharacter()
    {
        IsExperience = false;
        MonoBehaviorSingletonCreate<Shop>.Instance.Equip(currentEquipCharacter);
    }

}
