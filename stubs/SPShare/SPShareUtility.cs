// Stand-in for the device share sheet: prints what would be shared.
using UnityEngine;

public static class SPShareUtility
{
    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Debug.Log("share: " + caption + " | " + message + " | " + texture.width + "x" + texture.height);
    }
}
