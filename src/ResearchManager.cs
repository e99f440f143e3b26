/*
 * Rebuilds the player's research bonuses for each job from the saved research entries and the
 * research table, then serves them by job.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model;

[Serializable]
public class ResearchManager
{
    public Research[] researches = new Research[6];

    public void Update()
    {
        researches = new Research[6];
        for (int i = 0; i < researches.Length; i++)
        {
            researches[i] = new Research();
        }

        foreach (UserData.ResearchData logdata in UserData.Instance.researcheDatas)
        {
            Model.ResearchDesc resarchDesc = GameData.data.researchCsvs[logdata.id];

            if (resarchDesc == null)
                continue;

            // Jobs map to slots 0 to 5 by subtracting 1, so a job outside 1 to 6 throws here.
            researches[(int)resarchDesc.job - 1].AddResearch(resarchDesc, logdata.level);
        }
        Array.ForEach(researches, r => r.Sort());
    }

    public List<Property> GetProperties(Model.Job job)
    {
        return researches[((int)job) - 1].properties;
    }
}
