/*
 * Defines the Rabbit player: its skills are RabbitArrow and RabbitGoodBoy followed by four shared
 * player skills, and its idle and damage faces are loaded from DataController on first read and
 * cached.
 */
using UnityEngine;

public class Rabbit : Player
{
    public Rabbit()
    {
        skills = new PlayerSkillItem[]{ new RabbitArrow(this), new RabbitGoodBoy(this), new PlayerMortalWound(this),
        new PlayerRecoveryGoNext(this), new PlayerArmorAttack(this), new PlayerReLive(this) };
    }

    public override Sprite faceIdel
    {
        get
        {
            if (IdelSprite == null)
            {
                IdelSprite = DataController.GetSprite("RabbitIdel");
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
                TakeDamageSprite = DataController.GetSprite("RabbitTakeDamage");
            }
            return TakeDamageSprite;
        }
    }
}
