/*
 * Hole tile without a description key; entering only shows its grid and skips the intro panel.
 */
using UnityEngine;

public class Hole : IBaseTrap
{
    public Hole()
    {
        spriteName = "Hole";
        sprite = DataController.GetSprite(spriteName);
    }

    public override void OnEnter()
    {
        grid.gameObject.SetActive(true);
    }

}
