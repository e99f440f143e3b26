/*
 * The team format guide: after the first summon, the home screen points the player at the team
 * screen until the new hero has been added.
 */
using UnityEngine;

public class TeamFormatGuide : MonoBehaviour
{
    public void Register()
    {
        if (Singleton<GuideManager>.Instance.IsGuideCompleted(GuideDefines.SummonGuide))
        {
            GuideDefines.pHomeEnable.guide = GuideDefines.TeamFormatGuide;
            GuideDefines.pHomeEnable.requires = GuideDefines.SummonGuide;
            GuideDefines.pHomeEnable.hint = "Guide Team";
        }
    }
}
