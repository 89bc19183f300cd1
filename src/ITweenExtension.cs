using UnityEngine;

public static class ITweenExtension
{
    public static void ITWeenScaleFrom(this GameObject gameobject, GameObject dest, float seconds, iTween.EaseType easyType)
    {
        // The seconds argument is ignored and the time is fixed at 1 second; the extended
        // gameobject is also unused, only dest is scaled.
        iTween.ScaleFrom(dest, iTween.Hash("scale", Vector3.zero,
                                           "time", 1.0f,
                                           "easetype", easyType));
    }
}
