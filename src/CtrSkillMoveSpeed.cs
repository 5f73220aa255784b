/*
 * Copies SkillMoveSpeed into the parent's Skill.moveSpeed every frame, so the parent must carry a
 * Skill.
 */
using UnityEngine;

public class CtrSkillMoveSpeed : MonoBehaviour {

    public float SkillMoveSpeed;

    void Start () {
	}

    void Update()
    {
        transform.parent.GetComponent<Skill>().moveSpeed = SkillMoveSpeed;
    }
}
