// Stands in for the touch controls package (joystick and named input axes). Touch input is not
// rebuilt: the joystick's axis values and the named axes are what the host sets (0 until set).
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ETCAxis
{
    public float axisValue;
}

public class ETCJoystick : MonoBehaviour
{
    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();
}

public static class ETCInput
{
    /// <summary>
    /// The named axes (the free-look ones), as the host sets them with `call ETCInput.SetAxis`.
    /// </summary>
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
}
