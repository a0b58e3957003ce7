/*
 * Pairs a display name with a captured texture, serializable for the Unity inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CapturedImage
{
    public string name;
    public Texture texture;
    public CapturedImage(string name, Texture texture)
    {
        this.name = name;
        this.texture = texture;
    }
}
