// Stand-in for Rewired: Player, a gamepad whose buttons and axes the host sets.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired;

public class Player
{
    // For each button: held or not, and the frame in which that last changed.
    readonly Dictionary<int, (bool down, int frame)> buttons = new();
    readonly Dictionary<int, float> axes = new();

    // Host side: a change is seen as an edge during the next frame the engine runs.
    public void SetButton(int button, bool down)
    {
        if (Button(button).down != down) buttons[button] = (down, Time.frameCount + 1);
    }

    public void SetAxis(int axis, float value) => axes[axis] = value;

    public bool GetButtonDown(int button) => Button(button) == (true, Time.frameCount);
    public bool GetButtonUp(int button) => Button(button) == (false, Time.frameCount);
    public float GetAxis(int axis) => axes.TryGetValue(axis, out float value) ? value : 0f;

    (bool down, int frame) Button(int button) => buttons.TryGetValue(button, out var b) ? b : (false, -1);
}
