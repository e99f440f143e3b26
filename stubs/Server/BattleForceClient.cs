// Stand-in for the game server's client: its time sync, answered on the next frame from this
// machine's clock plus the game time run so far (so a host wait moves it), or failed while fail is
// set (GAME_SYNC_FAIL=1, or the host's `set sync-fail on`).
using System;
using System.Collections;
using UnityEngine;

public class BattleForceClient : MonoBehaviour
{
    public static Action<DateTime> onServerTime;
    public static bool fail = Environment.GetEnvironmentVariable("GAME_SYNC_FAIL") == "1";

    public void SyncTime(Action<bool> callback, bool flag)
    {
        StartCoroutine(AnswerSync(callback));
    }

    IEnumerator AnswerSync(Action<bool> callback)
    {
        yield return null;
        if (fail)
        {
            callback(false);
            yield break;
        }
        if (onServerTime != null) onServerTime(DateTime.Now.AddSeconds(Time.realtimeSinceStartup));
        callback(true);
    }
}
