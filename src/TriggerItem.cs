/*
 * Serializable record for a two-choice event on top of DataModel<int>. It holds the next ID, a
 * description, and for each side an option string, a reward method name and an end string.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerItem: DataModel<int>
{                                                                                      
    public int NextID;
    public string leftString;
    public string rightString;
    public string DesString;
    public string LeftRewardMethod;
    public string RightRewardMethod;
    public string leftEndString;
    public string rightEndString;
}
