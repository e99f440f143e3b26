/*
 * Sets the tk2dCamera's native resolution from the screen aspect on Start, also in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoNativeResolutionLandscape : MonoBehaviour {
	private tk2dCamera _cam = null;
	public tk2dCamera cam {
		get {
			if (_cam == null) {
				_cam = GetComponent< tk2dCamera >();
			}
			return _cam;
		}
	}
	
	void  Start ()
	{
		UpdateCameraZoom();
	}
	
	void UpdateCameraZoom()
	{
		if (cam == null) {
			return ;
		}
		if (camera == null) {
			return ;
		}
		
		cam.nativeResolutionHeight = 640;
		// The base height is 640, raised to 768 when the aspect is within 0.1 of 4:3, so 5:4
		// (1.25) qualifies too.
		if (Mathf.Abs(camera.aspect - (4f / 3f)) < 0.1f) {
			//4:3机型                        
			cam.nativeResolutionHeight = 768;
		}
		
		cam.nativeResolutionWidth = Mathf.RoundToInt(cam.nativeResolutionHeight * camera.aspect);
		
		// Width is clamped to 960–1136. At 16:9 the width is 1138, cut to 1136. At aspect 1.2 the
		// width is 768, raised to 960, and the recomputed height 800 is capped at 768.
		if (cam.nativeResolutionWidth > 1136) 
		{					
			cam.nativeResolutionWidth = 1136;
		} 
		else if (cam.nativeResolutionWidth < 960) 
		{
			cam.nativeResolutionWidth = 960;
			var height = Mathf.RoundToInt(cam.nativeResolutionWidth / camera.aspect);
			if(height > 768)
				cam.nativeResolutionHeight = 768;
			else
				cam.nativeResolutionHeight = height;
		}
		cam.UpdateCameraMatrix();
	}
}
