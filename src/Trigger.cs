/*
 * Pickup that draws a random trigger item on Reset; on click it shows that item in the trigger UI
 * and deactivates.
 */
using UnityEngine;

public class Trigger : IVessel
{

    private TriggerItem item;

    protected override void OnShortClick()
    {
        GameFacade.Instance.ShowTriggerUI(item);
        gameObject.SetActive(false);
    }

    public override void Reset()
    {
        item = DataController.GetRandomTriggerItem();
        gameObject.SetActive(true);
    }
}
