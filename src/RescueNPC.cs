/// <summary>
/// The prisoner of a floor. A tap hands out the floor's rescue reward through the NPC panel.
/// </summary>
public class RescueNPC : IVessel
{
    protected override void OnShortClick()
    {
        GameFacade.Instance.ShowNPCPanel(DataController.StageDict[GameFacade.Instance.StageManager.Floor]);
        gameObject.SetActive(false);
    }

    public override void Reset()
    {
        gameObject.SetActive(true);
    }
}
