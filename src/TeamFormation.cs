/*
 * Lists the team formations in infos as grid items. Each item's info is bound by the same index
 * the grid reports.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamFormation : UIGridWindowContainer
{
  public List<TeamFormationInfo> infos;
  public TextMesh currentTxt;

  public override void Show()
  {
    base.Show();
    RefreshGw(0, infos.Count);
  }

  protected override void OnItemUpdate(Transform t, int index, UIGridWindow gw)
  {
    TeamFormationItem item = t.GetComponent<TeamFormationItem>();
    item.info = infos[index];
    item.Show();
  }
}
