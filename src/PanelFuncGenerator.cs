/*
 * A panel's tap-screen helper: after an effect, StartCheckTapScreen waits for the next tap
 * anywhere on the screen and then runs tapScreenAction.
 */
using UnityEngine;
using System;
using System.Collections;

public class PanelFuncGenerator
{
    public Action tapScreenAction;

    public IEnumerator StartCheckTapScreen(float delay = 0f)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        // Skips the frame of the tap that started the effect, so only a new tap counts.
        yield return null;
        while (!Input.GetMouseButtonDown(0))
        {
            yield return null;
        }
        if (tapScreenAction != null)
        {
            tapScreenAction();
        }
    }
}
