/*
 * Holds the scene objects placed on a floor (door, key, pickups, traps and shops) and drives the
 * key-to-door sequence. A collected key flies to the door, the door opens, and clicking the door
 * asks the stage manager for the next floor. The stage manager is fetched lazily from GameFacade
 * on first use.
 */
using DG.Tweening;
using UnityEngine;

public class EnvironmentController : MonoBehaviour
{
    public int shakeStrong;
    public EnemyGrid boss;
    public Door door;
    public DoorKey key;
    public Heart[] hearts;
    public Meat[] meats;
    public Gold[] golds;
    public RescueNPC[] NPCs;
    public TrapGrid[] traps;
    public Trigger trigger;
    public Shop equipShop;
    public Shop skillShop;

    StageManager stageManager;
    StageManager StageManager
    {
        get
        {
            if (stageManager == null)
            {
                stageManager = GameFacade.Instance.StageManager;
            }
            return stageManager;
        }
    }

    [HideInInspector]
    public GroundItem[] groundList;
    [HideInInspector]
    public EnemyGrid[] enemys;
    public void SetDoor(GroundItem item)
    {
        door.Reset();
        item.SetContext(door);
        item.StrongOpen(false);
    }
    /// <summary>
    /// The key is placed on the tile even when hidden, so its tile is already set before it shows.
    /// </summary>
    public void SetKey(GroundItem item, bool needShow)
    {
        if (needShow)
        {
            key.Reset();
        }
        else
        {
            key.gameObject.SetActive(false);
        }
        item.SetContext(key);
    }

    /// <summary>
    /// Hides the key at the enemy's spot and ties it to the enemy's tile without SetContext. The
    /// key reappears through ShowKey when the enemy's BeforeDead fires.
    /// </summary>
    public void BindkeyToEnemy(IEnemy enemy)
    {
        key.gameObject.SetActive(false);

        key.transform.position = enemy.grid.transform.position;
        key.groundItem = enemy.grid.groundItem;
        enemy.BeforeDead += ShowKey;
    }

    public void OpenDoor()
    {
        // Reparented here so the flight isn't bound to the key's tile.
        key.transform.SetParent(transform);
        key.transform.DOMove(door.transform.position, 1).SetEase(Ease.Linear).OnComplete(() =>
        {
            key.rotateIt = false;
            key.gameObject.SetActive(false);
            door.OpenDoor();
        });
    }

    public void GoNextStage()
    {
        StageManager.GoNextFloor();
    }

    public void Reset()
    {
        trigger.gameObject.SetActive(false);
        foreach (var item in hearts)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in golds)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in meats)
        {
            item.gameObject.SetActive(false);
        }
        foreach (var item in traps)
        {
            item.gameObject.SetActive(false);
        }
        equipShop.gameObject.SetActive(false);
        skillShop.gameObject.SetActive(false);
    }

    public void ShowKeySign()
    {
        Sprite sprite = DataController.GetSprite("DoorKey");
        key.groundItem.ShowFadeImage(sprite);
    }
    public void ShakeGame()
    {
        // After the shake, the position is reset to zero so no offset is left behind.
        transform.DOShakePosition(0.5f, (Vector3.up + Vector3.right) * shakeStrong, 10).OnComplete(() => {
            transform.localPosition = Vector3.zero;
        }); 
    }
    public bool ShowKey(ICharacter own)
    {
        key.Reset();
        return true;
    }
}
