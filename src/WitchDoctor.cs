/*
 * After every player action seen by its owner, calls EnemyController.WitchDoctor with no
 * arguments.
 */
using UnityEngine;
public class WitchDoctor : ISkill
{
    public WitchDoctor()
    {
    }

    public override void Set(ICharacter own)
    {
        own.AfterPlayerAction += AfterPlayerAction;
    }

    private void AfterPlayerAction(ICharacter own)
    {
        GameFacade.Instance.GetEnemyController().WitchDoctor();
    }
}
