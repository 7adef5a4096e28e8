/*
 * Shows each object in array in turn at a random local offset within 50 units, waiting for two
 * end-of-frame points between objects so they appear one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ArrowDown : MonoBehaviour
{
    public GameObject[] array;

    private void Start()
    {
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        foreach(var temp in array)
        {
            temp.transform.localPosition = Random.insideUnitCircle *50;
            temp.SetActive(true);
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

        }
        yield break;
    }
}
