/*
 * Character equipment panel: an Inventory whose slots are treated as EquipmentSlots, plus the stat
 * text built from the player's base values and the equipped items. PutOn places an item into the
 * matching slots and sends any replaced item to the Knapsack. UpdatePropertyText is a coroutine
 * that other classes start on this instance after equipment changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerInfo : Inventory {
    private static PlayerInfo _instance;

    private Text m_PropertyText;
    private Player m_Player;

    private PlayerInfo()
    {
    }

    public static PlayerInfo Instance {
        get {
            if (_instance == null) {
                // Cached lookup of the panel clone by its path under the Canvas.
                _instance = GameObject.Find("Canvas/PlayerInfoPanel(Clone)").GetComponent<PlayerInfo>();
            }
            return _instance;
        }
    }

    public override void Start() {
        base.Start();
        // Needs a GameObject tagged Player with a Player component, and a PropertyPanel/Text
        // child; the first stat text is built here.
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_PropertyText = transform.Find("PropertyPanel/Text").GetComponent<Text>();
        StartCoroutine(UpdatePropertyText());
    }

    /// <summary>
    /// 装备
    /// </summary>
    public void PutOn(ItemUI itemUI) {
        Item itemSwap = null;
        // Each element is cast to EquipmentSlot, so every Slot under this panel must be one or the
        // loop throws.
        foreach (EquipmentSlot equipSlot in m_SlotArray) {
            if (equipSlot.IsMatchType(itemUI)) {
                // An occupied matching slot keeps its view and gets the new item with count 1; the
                // previous item is remembered for the backpack.
                if (equipSlot.transform.childCount > 0) {
                    itemSwap = equipSlot.transform.GetChild(0).GetComponent<ItemUI>().Item;
                    equipSlot.transform.GetChild(0).GetComponent<ItemUI>().SetItemUI(itemUI.Item);
                } else {
                    equipSlot.PutInSlot(itemUI.Item);
                }
            }
        }
        if (itemSwap != null) {
            // The result of StoreItem is ignored, so a full backpack simply does not receive the
            // replaced item.
            Knapsack.Instance.StoreItem(itemSwap);
            StartCoroutine(UpdatePropertyText());
        }
    }

    /// <summary>
    /// 监测属性文本
    /// </summary>
    public IEnumerator UpdatePropertyText() {
        // Waits for the next fixed update before reading the slots.
        yield return new WaitForFixedUpdate();
        int strength = 0;
        int intellect = 0;
        int agility = 0;
        int stamina = 0;
        int damage = 0;
        int criticalRating = 0;
        int hitRating = 0;
        int fireResistance = 0;
        int iceResistance = 0;
        // Weapons add damage and critical rating, Equipment adds the other stats, and empty slots
        // add nothing.
        foreach (EquipmentSlot equipSlot in m_SlotArray) {
            if (equipSlot.transform.childCount > 0) {
                ItemUI currentItemUI = equipSlot.transform.GetChild(0).GetComponent<ItemUI>();
                if (currentItemUI.Item is Weapon) {
                    Weapon weapon = (Weapon)currentItemUI.Item;
                    damage += weapon.Damage;
                    criticalRating += weapon.CriticalRating;
                } else if (currentItemUI.Item is Equipment) {
                    Equipment equipment = (Equipment)currentItemUI.Item;
                    strength += equipment.Strength;
                    intellect += equipment.Intellect;
                    agility += equipment.Agility;
                    stamina += equipment.Stamina;
                    hitRating += equipment.HitRating;
                    fireResistance += equipment.FireResistance;
                    iceResistance += equipment.IceResistance;
                }
            }
        }
        // Base values from the Player are added last; for example, a weapon with damage 10 and a
        // base damage of 5 shows 15.
        strength += m_Player.BasicStrength;                  //力量
        intellect += m_Player.BasicIntellect;                //智力
        agility += m_Player.BasicAgility;                    //敏捷
        stamina += m_Player.BasicStamina;                    //耐力
        damage += m_Player.BasicDamage;                      //伤害
        criticalRating += m_Player.BasicCriticalRating;      //暴击等级
        hitRating += m_Player.BasicHitRating;                //命中等级
        fireResistance += m_Player.BasicFireResistance;      //火焰抗性
        iceResistance += m_Player.BasicIceResistance;        //冰冻抗性
        // Damage is argument 8, so it appears after stamina even though it is passed last.
        string text = string.Format("力量：{0}\n智力：{1}\n敏捷：{2}\n耐力：{3}\n伤害：{8}\n\n\n命中等级：{4}\n暴击等级：{5}\n火焰抗性：{6}\n冰霜抗性：{7}\n",
                                    strength, intellect, agility, stamina, hitRating, criticalRating, fireResistance, iceResistance, damage);
        m_PropertyText.text = text;
    }
}
