/*
 * Two fixed opaque colours, a red named Damage and a dark grey named Dodge.
 */
using UnityEngine;

public class MySimpleColor 
{
    public static readonly Color Damage = new Color32(255, 64, 64,255);
    public static readonly Color Dodge = new Color32(50, 50, 50, 255);
	
}
