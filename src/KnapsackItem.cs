/*
 * One bag or shop item as read from JSON: its stat bonuses, prices, item and equipment kind, skill
 * names and sprite.
 */
using UnityEngine;

[System.Serializable]
public class KnapsackItem : DataModel<int>
{
    public string Name;
    public string Des;
    public KnapsackItemType ItemType;
    public EquipType equipType;
    public int Attack;
    public int HP;
    public int Armor;
    public int Dodge;
    public int Crit;
    public int BuyPrice;
    public int SellPrice;
    public string[] Skills;
    public Sprite sprite;

    /// <summary>
    /// MemberwiseClone copies the numbers, so wearing down a clone's Armor leaves the original
    /// alone, but the clone shares its Skills array and sprite with the original.
    /// </summary>
    public KnapsackItem Clone()
    {
        return (KnapsackItem)MemberwiseClone();
    }
}
