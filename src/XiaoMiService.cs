/*
 * Starts the Xiaomi game center SDK when the object wakes, through Unity's Java bridge.
 */
using System;
using UnityEngine;



public class XiaoMiService : MonoBehaviour {
	[NonSerialized]
	public  string  appId="YOUR_XIAOMI_APP_ID";
	[NonSerialized]
	public  string  appKey="YOUR_XIAOMI_APP_KEY";

	/// <summary>
	/// Fills an app-info object with the id and key, then passes it with the current activity to
	/// the static Init call.
	/// </summary>
	void Awake() {
		AndroidJavaObject miAppInfo = new AndroidJavaObject("com.xiaomi.gamecenter.sdk.entry.MiAppInfo");
		miAppInfo.Call("setAppId",appId);
		miAppInfo.Call("setAppKey",appKey);

		AndroidJavaClass miCommplatform = new AndroidJavaClass("com.xiaomi.gamecenter.sdk.MiCommplatform");
		miCommplatform.CallStatic ("Init",AndroidHelper.activity, miAppInfo);

	}
}
