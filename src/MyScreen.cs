/*
 * Caches static screen data: the scale against an 800x480 reference and the reciprocals of the
 * screen size. init fills these once, and later calls return early, so a resize after init is not
 * picked up. getDpi reports Screen.dpi on Android and 200 elsewhere.
 */
using UnityEngine;

public class MyScreen 
{

	// 目标屏幕尺寸
    public const float STANDARD_SCREEN_WIDTH = 800f;		//宽度
    public const float STANDARD_SCREEN_HEIGHT = 480f;		//高度

    public static Vector2 screenScale;						//屏幕缩放率 screenScale.x  screenScale.y
	
    static bool isInit = false;
	
	public static float inverseWidth;						//宽度的倒数
	public static float inverseHeight;						//高度的倒数
	
	
	public static void init()
	{
	    if (isInit)
	    {
	        return;
	    }
		
	    // On 1280x720 this gives a scale of (1.6, 1.5).
	    screenScale.x = Screen.width / STANDARD_SCREEN_WIDTH;
	    screenScale.y = Screen.height / STANDARD_SCREEN_HEIGHT;
		
		inverseWidth = 1.0f / Screen.width;
		inverseHeight = 1.0f / Screen.height;
		
	    isInit = true;
	}
	
	public static float getDpi()
    {
        float dpi = Screen.dpi;
        
        if(Application.platform != RuntimePlatform.Android)
        {
            dpi = 200f;
        }

        return dpi;
    }
}
