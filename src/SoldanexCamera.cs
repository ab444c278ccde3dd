/*
 * Converts a screen position to world space; when the camera renders into a texture, x and y are
 * first rescaled from screen size to texture size, e.g. screen width 1920 and texture width 960
 * map x 800 to 400.
 */
using UnityEngine;

public static class SoldanexCamera
{
    public static Vector3 ScreenToWorldPointFlex(Camera camera, Vector3 screen_point)
    {
        if (camera.targetTexture != null)
        {
            screen_point = new Vector3(screen_point.x * camera.targetTexture.width / Screen.width, screen_point.y * camera.targetTexture.height / Screen.height, screen_point.z);
        }
        return camera.ScreenToWorldPoint(screen_point);
    }
}
