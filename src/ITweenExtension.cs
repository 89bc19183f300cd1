using UnityEngine;

public static class ITweenExtension
{
    public static void ITWeenScaleFrom(this GameObject gameobject, GameObject dest, float seconds, iTween.EaseType easyType)
    {
        // The extended gameobject is unused, only dest is scaled.
        iTween.ScaleFrom(dest, iTween.Hash("scale", Vector3.zero,
                                           "time", seconds,
                                           "easetype", easyType));
    }
}
