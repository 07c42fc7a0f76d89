/*
 * An equipment item that stores an equip type plus agility, stamina, fire and ice resistance on
 * top of the base Item data, and builds a tooltip listing them.
 */
using UnityEngine;
class Equipment : Item
{
    public EquipType EquipType { get; private set; }
    public int Strength { get; private set; }//力量
    public int Intellect { get; private set; }//智力
    public int Agility { get; private set; }//敏捷
    public int Stamina { get; private set; }//耐力
    public int HitRating { get; private set; }//命中
    public int FireResistance { get; private set; }//火焰抗性
    public int IceResistance { get; private set; }//冰霜抗性
    /// <summary>
    /// Strength, Intellect and HitRating are not parameters here, so they stay 0 on every instance
    /// this constructor builds.
    /// </summary>
    public Equipment(int agility,int stamina, int fireResistance, int iceResistance,EquipType equipType,int id, string name, string des, int capacity, int buyPrice, int sellPrice, string spritePath, Quality quality, ItemType itemType)
        : base(id, name, des, capacity, buyPrice, sellPrice, spritePath, quality, itemType)
    {
        Agility = agility;
        Stamina = stamina;
        FireResistance = fireResistance;
        IceResistance = iceResistance;
        EquipType = equipType;
    }
    /// <summary>
    /// 获取装备的文字说明
    /// </summary>
    public override string GetToolTipText()
    {
        string result = base.GetToolTipText();
        string color = "#" + "68FF2CFF";//绿色
        // The tooltip is the base text, then the word for equipment, agility with a plus sign,
        // stamina without one, both resistances inside a Unity rich-text color tag, and finally
        // the description after blank lines.
        string equipInfo = string.Format("{0}\n{1}\n+{2}敏捷\n{3}耐力\n<color={4}>+{5}火焰抗性\n+{6}冰霜抗性</color>\n\n\n{7}",
            result, "装备", Agility, Stamina,color, FireResistance, IceResistance, Description);
        return equipInfo;
    }
    




}
