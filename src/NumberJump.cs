/*
 * Counts a Text up to a number over a set time, one frame at a time.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts its Text up from 0 to a number.
/// </summary>
public class NumberJump : MonoBehaviour
{
    public void JumpNumber(int value, float duration)
    {
        StartCoroutine(Jump(value, duration));
    }

    IEnumerator Jump(int value, float duration)
    {
        Text text = GetComponent<Text>();
        float timer = 0;
        while (timer < duration)
        {
            // The shown value is cut to a whole number: with value 100 and duration 2, it shows 25
            // at half a second.
            text.text = ((int)(value * timer / duration)).ToString();
            timer += Time.deltaTime;
            yield return null;
        }
        // The loop stops before timer reaches duration, so this line shows the exact value; a
        // duration of zero or less shows it at once.
        text.text = value.ToString();
    }
}
