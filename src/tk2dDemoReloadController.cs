/*
 * Reloads the scene at the current build index, which restarts the level in its saved state.
 */
using UnityEngine;

/// <summary>
/// Reloads the current level.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoReloadController")]
public class tk2dDemoReloadController : MonoBehaviour
{
    void Reload()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
