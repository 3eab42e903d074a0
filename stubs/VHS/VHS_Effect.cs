// Plain stand-in for an outside VHS image-effect asset that can't be had: a renderer's effect is not
// rebuilt, so it only holds the four values the game's sliders set.
using UnityEngine;

public class VHS_Effect : MonoBehaviour
{
    public float _textureIntensity;
    public float _verticalOffset;
    public float offsetColor;
    public float _OffsetDistortion;
}
