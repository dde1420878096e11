using UnityEngine;

namespace Assets.Script.Common.Component
{
//add and remove from a component menu with an option to disable the script
[AddComponentMenu("Custom/Camera Aspect Helper", 100)]
public class CameraAspect : MonoBehaviour
{
	/// <summary>
	/// Keeps a 10.8 world-unit wide view. On screens narrower than that at the current ortho size,
	/// it raises orthographicSize so the full width fits. It never shrinks the view.
	/// </summary>
	void Awake()
    {
        float targetHeight = 19.2f;
        float targetWidth = 10.8f;
        float deviceHeight = Screen.height;
        //验证屏幕高度

        float halfHeight = Camera.main.orthographicSize;

        float screenaspect = (float)Screen.width / (float)Screen.height;
        float windowAspect = halfHeight * 2f * screenaspect;

        //当前ortho camera 可以测出目前screen的高度单位 这样可以算出目前看到的宽是多少 跟给定的宽度相比较来做出正确的调整
        //halfHeight 表示当前摄像机所能展现的游戏世界高度的一半
        //halfHeight * 2 表示当前摄像机所能展现的游戏世界高度
        //halfHeight * 2 * screenAspect 表示当前摄像机所能展现的游戏世界宽度
       
        if (windowAspect < targetWidth)
        {
            // For example, on a 9:19.5 screen the aspect is about 0.4615, so halfHeight becomes
            // 10.8 / 0.923, about 11.7.
            halfHeight = targetWidth / (2f * screenaspect);
            Camera.main.orthographicSize = halfHeight;
        }
    }


}
}
