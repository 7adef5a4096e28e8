/*
 * A projectile that flies toward the target set by SetTarget; on arrival it destroys itself and
 * runs the callback.
 */
using UnityEngine;
public class IBullet : MonoBehaviour
{
    protected Vector3 targetPos;
    System.Action CallBack;
    public int Speed = 8;
    public void SetTarget(Vector3 targetPos, System.Action callBack)
    {
        this.targetPos = targetPos;
        CallBack = callBack;
        Vector3 vec = targetPos - transform.position;
        vec.z = 0;
        vec = vec.normalized;
        // Points local up at the target in the XY plane, so moving along up heads straight there.
        transform.up = vec;
        transform.position = new Vector3(transform.position.x, transform.position.y, targetPos.z);
    }


    private void Update()
    {
        if (targetPos == Vector3.zero)
        {
            return;
        }

        transform.Translate(Vector2.up * Speed * Time.deltaTime);

        // Arrival means being within 1.5 units, counting X and Y only.
        if (Vector2.Distance(targetPos, transform.position) <= 1.5f)
        {
            Destroy(gameObject);

            CallBack?.Invoke();

        }

    }

}
