/*
 * Defines the Cat player: the constructor fills skills with two Cat-specific skills followed by
 * four shared player skills, and the two face properties load Cat sprites on demand.
 */
using UnityEngine;

public class Cat : Player
{ 
    public Cat()
    {
		 skills = new PlayerSkillItem[] { new CatSharpClaw(this), new CatCure(this), new PlayerMortalWound(this),
		new PlayerRecoveryGoNext(this), new PlayerArmorAttack(this), new PlayerReLive(this) };
    }

    /// <summary>
    /// The sprite is fetched from DataController on the first read only and cached in IdelSprite,
    /// so later reads reuse it.
    /// </summary>
    public override Sprite faceIdel
    {
        get
        {
            if (IdelSprite == null)
            {
                IdelSprite = DataController.GetSprite("CatIdel");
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
                TakeDamageSprite = DataController.GetSprite("CatTakeDamage");
            }
            return TakeDamageSprite;
        }
    }
}
