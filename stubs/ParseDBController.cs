// Stand-in for the game's Parse backend: it answers the daily prize from what its scene gives it,
// after answerDelay seconds; with no prize set it answers failure.
using System;
using System.Collections;
using UnityEngine;

public class ParseDBController : MonoBehaviour
{
    public object dailyPrize;
    public float answerDelay = 1f;

    public void GetDailyPrize<T>(Action<bool, T> callback) where T : class
    {
        StartCoroutine(Answer(callback));
    }

    IEnumerator Answer<T>(Action<bool, T> callback) where T : class
    {
        yield return new WaitForSeconds(answerDelay);
        callback(dailyPrize is T, dailyPrize as T);
    }
}
