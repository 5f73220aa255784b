/*
 * Applies a one-shot support effect each time its object is enabled, then deactivates the object
 * so the next enable applies it again. For pets, the amount grows linearly with the current pet's
 * saved level.
 */
using KV;
using UnityEngine;
using DG.Tweening;

public class AssistantSkill : Skill
{
    public enum SelfType { Player, Enemy, Pet }
    public SelfType selfType;

    public enum SkillType { RecoverHpWithMultiple }
    public SkillType skillType;

    public float baseNum;
    public float addNumWithLevel;

    private float totalNum;
    private void OnEnable()
    {
        if (selfType == SelfType.Pet)
        {
            // With baseNum 0.1, addNumWithLevel 0.02 and pet level 3, totalNum is 0.16.
            totalNum = baseNum + addNumWithLevel * Data.self.savePetLevels[Data.self.curPetI];
        }
        SetSkill(skillType, totalNum);
        gameObject.SetActive(false);
    }

    void SetSkill(SkillType type, float Num)
    {
        switch (type)
        {
            case SkillType.RecoverHpWithMultiple:
                if (selfType == SelfType.Pet)
                {
                    Player.self.SetRecoverHp(totalNum);
                }
                break;
        }
    }
}
