/// <summary>
/// Base for skills; Set attaches the skill's behavior to the character that owns it.
/// </summary>
public abstract class ISkill
{

    public abstract void Set(ICharacter own);

}
