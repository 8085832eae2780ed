/*
 * Draws a part of aTexture with Graphics.DrawTexture during OnGUI's repaint pass, with the source
 * region and borders set in the inspector.
 */
using UnityEngine;

public class GraphicsTest : MonoBehaviour
{

    public Texture  aTexture;
    public float    x;  //图片贴图的起始点，左下方，比例。1为和整张图片宽或者高一样。
    public float    y;  //图片贴图的起始点，左下方，比例。1为和整张图片宽或者高一样。
    public int      leftBorder = 1;
    public int rightBorder = 1;
    public int topBorder = 1;
    public int bottomBorder = 1;
    public float    w = 1;  //图片贴图的宽和高，比例。1为和整张图片宽或者高一样。
    public float    h = 1;  //图片贴图的宽和高，比例。1为和整张图片宽或者高一样。

    void OnGUI()
    {
        // Skips every other OnGUI event, because DrawTexture is meant for the repaint pass.
        if (Event.current.type.Equals(EventType.Repaint))
        {
            // The screen box is 100*w by 100*h at x 300, with its top at 100 - 100*h so the bottom
            // edge stays at y 100; w = h = 0.5 gives a 50x50 box from y 50.
            Graphics.DrawTexture(
            new Rect(300,
                 100 - 100 * h,
                 100 * w,
                 100 * h),
                 aTexture,
            new Rect(x,
                y,
                w,
                h),
                leftBorder,
                rightBorder,
                topBorder,
                bottomBorder);
        }


    }
}
