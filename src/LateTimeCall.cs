using System;
using System.Collections;
using UnityEngine;

public static class LateTimeCallExtension
{
    /// <summary>
    /// Runs action after the given seconds, on a coroutine of this behaviour.
    /// </summary>
    public static Coroutine LateTimeCall(this MonoBehaviour behaviour, float seconds, Action action)
    {
        return behaviour.StartCoroutine(coLateTimeCall(seconds, action));
    }

    static IEnumerator coLateTimeCall(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
