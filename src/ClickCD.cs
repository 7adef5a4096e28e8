using UnityEngine;

/// <summary>
/// Click cooldown. It starts ready, and the timer only advances in Update.
/// </summary>
public class ClickCD
{
    float cd;
    float timer;

    public ClickCD(float cd)
    {
        this.cd = cd;
    }

    public bool Click()
    {
        if (timer > 0)
        {
            return false;
        }
        timer = cd;
        return true;
    }

    public void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
    }
}
