/*
 * Turns equipment effects on and off for one Player: EquipSkill calls each listed method by name
 * through ReflectionHelper with dress as the argument, and each method sets a player flag or adds
 * or removes a handler on a player event. Equip and unequip calls must be paired, since each add
 * stacks another handler.
 */
using UnityEngine;

public class EquipSkillController
{
    private Player player;

    public EquipSkillController(Player player)
    {
        this.player = player;
    }

    public void EquipSkill(string[] methodNames,bool dress)
    {
        if (methodNames == null || methodNames.Length == 0)
        {
            return;
        }
        foreach (var methodName in methodNames)
        {
            var args = new object[] { dress };
            ReflectionHelper.CallMethodByName(this, methodName, args);
		}
    }

    //械愤之石
    public void LikeStone(bool dress)
    {
        if (dress)
        {
            player.SetLikeStone(true);
        }
        else
        {
            player.SetLikeStone(false);
        }
    }

    //维修礼盒
    public void Repair(bool dress)
    {
        if (dress)
        {
            player.OnEnterNextStageEvent += RepairArmor;
        }
        else
        {
            player.OnEnterNextStageEvent -= RepairArmor;
        }
    }
    /// <summary>
    /// Adds 7 armor each time the player's next-stage event fires.
    /// </summary>
    void RepairArmor(Player own)
    {
        own.PlusArmor(7);
    }

    //迎面会
    public void GetDropOn(bool dress)
    {
        if (dress)
        {
            player.OnEnemyEnterEvent += GetDropOnPlay;
        }
        else
        {
            player.OnEnemyEnterEvent -= GetDropOnPlay;
        }
    }

    void GetDropOnPlay(IEnemy enemy)
    {
        enemy.TakeMagicDamage(player.ATK);
        GameFacade.Instance.GetAnim(AnimType.KnifeLight, enemy.grid.transform.position);
    }

    //骷髅戒
    public void Thorns(bool dress)
    {
        if (dress)
        {
            player.AfterTakeDamage += ThornsPlay;
        }
        else
        {
            player.AfterTakeDamage -= ThornsPlay;
        }
    }

    public void ThornsPlay(ICharacter own, ICharacter target)
    {
        // Integer division: an attacker with 7 ATK takes 3.
        target.TakeMagicDamage(target.ATK / 2);
    }
}
