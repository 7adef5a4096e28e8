/// <summary>
/// Serializable value holding one knapsack item's ID, count and Armor.
/// </summary>
[System.Serializable]
public struct SaveItem
{
    public int ID;
    public int count;
    public int Armor;
}
