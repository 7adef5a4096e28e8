/*
 * Flashes the assigned image: Show sets it to white and, 0.1 seconds later, back to fully
 * transparent. Repeated calls each start their own coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedMask : MonoBehaviour
{
    public Image image;

    public void Show()
    {
        StartCoroutine(ShowEffect());
    }


    IEnumerator ShowEffect()
    {
        image.color = Color.white;
        yield return new WaitForSeconds(0.1f);
        image.color = Color.clear;
    }
}
