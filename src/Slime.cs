/// <summary>
/// An enemy with six idle frame names that attaches a Breed, built with the arguments shown, to
/// itself at construction, and shows its description only on the first entry ever, remembered in a
/// static flag and in SaveHalper under attr.Name.
/// </summary>
public class Slime : IEnemy
{
    static bool hasIntroduce;

    public Slime()
    {
        idleStringName = new string[] { "Slime", "Slime1", "Slime2", "Slime3", "Slime4", "Slime" };
        Breed breed = new Breed(2019, 2);

        breed.Set(this);
    }

    protected override bool HasIntroduce
    {
        get {
            if (!hasIntroduce)
            {
                hasIntroduce = SaveHalper.Load(attr.Name);
                if (hasIntroduce)
                {
                    return true;
                }
                else
                {
                    hasIntroduce = true;
                    SaveHalper.Save(attr.Name, true);
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
    }
}
