/*
 * Collects the research records of one job, stamps each with the player's level, keeps them in
 * sort order and lazily turns the prop-type ones into a combined property list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Model;

[Serializable]
public class Research
{
    public Job job;

    public List<ResearchDesc> units = new List<ResearchDesc>();
    public List<Property> _properties = new List<Property>();

    /// <summary>
    /// Set once any prop record above level 1 is added and never cleared, so from then on every
    /// read of properties rebuilds the list.
    /// </summary>
    bool dirty = false;

    public List<Property> properties
    {
        get
        {
            if (dirty)
            {
                RefreshProperties();                
            }
            return _properties;
        }
    }

    void RefreshProperties()
    {
       _properties .Clear();
 
        foreach (var unit in units)
        {
            // A record at level 1 adds no bonus; a level 3 record passes 2 to Plus.
            if (unit.level > 1 && unit.type == ResearchType.prop)
            {
                List<Property> properties = new List<Property>();
                
                properties.AddRangeClone(unit.property);
                properties.Plus(unit.level - 1);
                _properties.AddRange(properties);
            }
        }

        _properties.Unique();
    }

    public void AddResearch(ResearchDesc rd, int level)
    {
        units.Add(rd);
        rd.level = level;
        // 科技级别要大于1
        if (level > 1)
        {
            if (rd.type == ResearchType.prop)
                dirty = true;
        }
    }

    public void Sort()
    {
        units.Sort((r1, r2) =>
        {
            return r1.sort.CompareTo(r2.sort);
        });
    }
}

[Serializable]
public class ResearchUnit
{

}
