/*
 * A rotation step editable in the Inspector: a time from 0 to 2, a z value from -180 to 180, and a
 * curve.
 */
using System;
using UnityEngine;

[Serializable]
public class RotationVariation
{
    [Range(0,2f)]
    public float time;
    [Range(-180,180)]
    public float z;
    public AnimationCurve curve;
}
