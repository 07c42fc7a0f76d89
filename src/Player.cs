using UnityEngine;
/// <summary>
/// 玩家基础属性. PlayerInfo adds the equipped items to these.
/// </summary>
public class Player : MonoBehaviour
{
    public int BasicStrength = 10;//力量
    public int BasicIntellect = 10;//智力
    public int BasicAgility = 10;//敏捷
    public int BasicStamina = 10;//耐力
    public int BasicDamage = 10;//伤害
    public int BasicCriticalRating = 5;//暴击等级
    public int BasicHitRating = 5;//命中等级
    public int BasicFireResistance = 0;//火焰抗性
    public int BasicIceResistance = 0;//冰冻抗性
}
