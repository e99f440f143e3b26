using UnityEngine;
using Model;
using Holoville.HOTween;

/// <summary>
/// Class of battle rewards item in settle window.
/// </summary>
public class RewardController : Singleton<RewardController> {

}
