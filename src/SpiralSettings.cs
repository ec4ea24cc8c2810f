/*
 * Groups two integer counts and seven float parameters into one value type, with no logic or
 * defaults.
 */
using UnityEngine;

public struct SpiralSettings
{
    public int numArms;
    public int numPPA;
    public float partSep;
    public float turnDist;
    public float vertDist;
    public float originOffset;
    public float turnSpeed;
    public float fade;
    public float size;
}
