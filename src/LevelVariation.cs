/*
 * Level settings editable in the Inspector: an apple chance from 0 to 1, plus lists of apple
 * angles and knife angles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelVariation
{
    [Range(0,1f)]
    public float applePosibility = 0.5f;
    public List<float> AppleAngles = new List<float>();
    public List<float> KnifeAngles = new List<float>();
}
