/*
 * Spins this object about its own up axis; SpinLeft, SpinRight and StopSpinning only set the speed
 * that Update applies each frame.
 */
using UnityEngine;

/// <summary>
/// Controls the spin speed of this object.
/// </summary>
[AddComponentMenu("2D Toolkit/Demo/tk2dDemoButtonController")]
public class tk2dDemoButtonController : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
    }
	
    void SpinLeft()
    {
        spinSpeed = 4.0f;
    }

    void SpinRight()
    {
        spinSpeed = -4.0f;
    }
	
    void StopSpinning()
    {
        spinSpeed = 0.0f;
    }
	
    /// <summary>
    /// Degrees per second: 4 turns the object 4 degrees each second.
    /// </summary>
    private float spinSpeed = 0.0f;
}
