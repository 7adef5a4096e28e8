/*
 * Serializable snapshot of one run, written and read back through SaveController.
 */
using UnityEngine;

[System.Serializable]
public class SaveModel
{
    public int Floor;
    public StageName stageName;
    public PlayerAttr attr;
    public int[] skillsLevel;
    public SaveItem[] equips;
    public SaveItem[] itemArray;
}
