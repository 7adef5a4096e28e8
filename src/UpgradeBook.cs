/// <summary>
/// Pickup vessel that adds nothing to IVessel, so a click runs the empty base hook.
/// </summary>
public class UpgradeBook : IVessel
{
}
