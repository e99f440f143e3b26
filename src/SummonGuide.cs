/*
 * The summon guide: once the new-game guide is done, the home screen points the player at
 * summoning until the first summon.
 */
using UnityEngine;

public class SummonGuide : MonoBehaviour
{
    public void Register()
    {
        GuideDefines.pHomeEnable.guide = GuideDefines.SummonGuide;
        GuideDefines.pHomeEnable.requires = GuideDefines.NewGameGuide;
        GuideDefines.pHomeEnable.hint = "Guide Summon";
    }
}
