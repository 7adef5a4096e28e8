/*
 * Defines the Dog player, whose isEndure flag, set by the Endure skill, turns the next normal hit
 * it receives into magic damage dealt back to the attacker.
 */
using UnityEngine;

public class Dog : Player
{
    public Dog()
    {
		 skills = new PlayerSkillItem[] { new Endure(this), new DogSmell(this), new PlayerMortalWound(this),
			new PlayerRecoveryGoNext(this), new PlayerArmorAttack(this), new PlayerReLive(this) };
    }

    public bool isEndure;

    public override Sprite faceIdel
    {
        get
        {
            if (IdelSprite == null)
            {
                IdelSprite = DataController.GetSprite("DogIdel");
            }
            return IdelSprite;
        }
    }

    public override Sprite faceTakeDamage
    {
        get
        {
            if (TakeDamageSprite == null)
            {
                TakeDamageSprite = DataController.GetSprite("DogTakeDamage");
            }
            return TakeDamageSprite;
        }
    }
	
	public override void TakeNormalDamage (ICharacter target, int damage)
	{
		// While enduring, the Dog loses no HP: the attacker takes the full damage as magic damage,
		// the flag clears so only one hit is reflected, and facade.CDSkill1 is called.
		if (isEndure)
		{
			target.TakeMagicDamage(damage);
			isEndure = false;
			facade.CDSkill1();
		}
		else
		{
			base.TakeNormalDamage(target, damage);
		}
	}
}
