/// <summary>
/// A skill whose Set subscribes to nothing, so it changes nothing.
/// </summary>
public class AccidentallyInjure : ISkill
{
    public AccidentallyInjure()
    {
    }

    public override void Set(ICharacter own)
    {
    }
}
