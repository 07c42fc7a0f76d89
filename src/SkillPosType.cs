/// <summary>
/// 技能按钮位置. PlayerAnim drives the Animator bool "Skill" + the value.
/// </summary>
public enum SkillPosType
{
    Attack = 0,
    Skill1,
    Skill2,
    Skill3
}
