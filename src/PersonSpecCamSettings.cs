/*
 * Serializable group of three floats (height, distance and angle) that Unity stores with whatever
 * component holds it.
 */
using UnityEngine;
[System.Serializable]
public class PersonSpecCamSettings
{
    public float height;
    public float distance;
    public float angle;

}
