/*
 * Spins its object around the Z axis at speed degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateSelf : MonoBehaviour
{
    public int speed;
    private void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
