/*
 * Small helpers of the game: what the pointer presses (a seat of the player's side, a collider
 * name, an index read from the end of an object's name), countdown text, colouring a whole
 * object, and the battle music of a scene.
 */
using UnityEngine;
using Holoville.HOTween;

public static class GameTool
{
    /// <summary>
    /// True when the pointer is over one of the player's seats ("seat0" to "seat5"), giving its
    /// index; otherwise the index is -1.
    /// </summary>
    public static bool CheckPressValid(out int seatIndex)
    {
        string name = GetPressCollider2DName();
        if (name.StartsWith("seat") && CheckPressValid(out seatIndex, name) && seatIndex < Board.MAX_SEATS / 2)
        {
            return true;
        }
        seatIndex = -1;
        return false;
    }

    /// <summary>
    /// True when itemName ends in an index, e.g. "job2" gives 2.
    /// </summary>
    public static bool CheckPressValid(out int index, string itemName)
    {
        index = GetIndexByColliderName(itemName);
        return index >= 0;
    }

    /// <summary>
    /// The number the name ends in, or -1 when it ends in none.
    /// </summary>
    public static int GetIndexByColliderName(string name)
    {
        int i = name.Length;
        while (i > 0 && char.IsDigit(name[i - 1]))
        {
            i--;
        }
        return i == name.Length ? -1 : int.Parse(name.Substring(i));
    }

    public static string GetPressCollider2DName()
    {
        Collider2D c = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        return c == null ? string.Empty : c.name;
    }

    /// <summary>
    /// Example: 3725 seconds give "01:02:05".
    /// </summary>
    public static string GetRemainStrByHour(int seconds)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    public static void SetToTargetColor(Transform root, Color c)
    {
        foreach (SpriteRenderer sr in root.GetComponentsInChildren<SpriteRenderer>(true))
        {
            sr.color = c;
        }
        foreach (TextMesh tm in root.GetComponentsInChildren<TextMesh>(true))
        {
            tm.color = c;
        }
    }

    public static void TweenTargetColor(Transform root, float duration, Color c)
    {
        foreach (SpriteRenderer sr in root.GetComponentsInChildren<SpriteRenderer>(true))
        {
            HOTween.To(sr, duration, "color", c);
        }
        foreach (TextMesh tm in root.GetComponentsInChildren<TextMesh>(true))
        {
            HOTween.To(tm, duration, "color", c);
        }
    }

    /// <summary>
    /// Scenes 1-2, 3-4, 5-6 and 7-8 share a battle theme; the event scenes (101 on) have their own.
    /// </summary>
    public static string GetMusicNameBySceneId(int sceneId)
    {
        GameConfig gc = GameData.gameConfig;
        switch ((sceneId + 1) / 2)
        {
            case 1: return gc.musicName_scene12;
            case 2: return gc.musicName_scene34;
            case 3: return gc.musicName_scene56;
            case 4: return gc.musicName_scene78;
            default: return gc.musicName_sceneDynamic;
        }
    }
}
