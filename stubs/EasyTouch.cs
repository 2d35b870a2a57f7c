// Stands in for the touch controls package (joystick and named input axes). Touch input is not
// rebuilt: the joystick's axis values and the named axes are what the host sets.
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
    private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    /// <summary>
    /// The value set for that axis, 0 unless set.
    /// </summary>
    public static float GetAxis(string axisName)
    {
        float value;
        return axes.TryGetValue(axisName, out value) ? value : 0f;
    }

    /// <summary>
    /// Host side: the value the named axis reads from now on.
    /// </summary>
    public static void SetAxis(string axisName, float value)
    {
        axes[axisName] = value;
    }
}
