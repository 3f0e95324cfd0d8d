using UnityEngine;

using A;

/// <summary>
/// Screen util
/// this is a global class.
/// Different screen proportion will make different display
/// it's hard to developer to remember different number when screen changed. 
/// no this  you don't need to remember different screen number any more.
/// you could use ScreenUtil.B(w) or ScreenUtil.C() gbs()
/// </summary>
public class ScreenUtil : MonoBehaviour
{
	//这个类是用来在加载不同尺寸屏幕的时候，对固定在某些位置的图片或者部件根据情况进行缩放，让屏幕的看起来更加美观
	/*控制当前类只能有一个实例*/
	public static ScreenUtil instance = null;

	void Start ()
	{
		this.initSize ();
	}
    // Use this for initialization
    void Awake ()
	{
		// The first instance stays registered. Later copies still run initSize in Start, writing
		// sizes from their own UIRoot into it.
		if (instance != null) {
			return;
		}
		instance = this;
    }

	/*UIRoot在屏幕内的有效范围的高度*/
	float activeHeight = 0;
	/*UIRoot在屏幕内的有效范围的宽度*/
	float uiWidth = 0;

	/// <summary>
	/// 按照目前的方案，基本上不需要处理横屏的情况
	/// </summary>
	private void initSize ()
	{
		UIRoot root = gameObject.GetComponent<UIRoot> ();
		//有效区域的高度
		instance.activeHeight = root.activeHeight;
		// defaultWidth is aspect / 1.6, capped at 1. At 4:3 it is 0.833, so uiWidth = activeHeight
		// * 1.333 / 0.833 = activeHeight * 1.6. Above 1.6 the width grows with the aspect.
		float defaultWidth = Screen.width / 16f * 10 / Screen.height;
		if ((float)Screen.width / (float)Screen.height > 1.6f) {
			defaultWidth = 1.0f;
		}
		//有效区域的宽度
		instance.uiWidth = root.activeHeight * ((float)Screen.width / (float)Screen.height) / defaultWidth;
    }

    /// <summary>
    /// Gbs this instance.
    /// 取得组件位置固定时Y方向的值
    /// </summary>
    public static float gbs() {
        // These getters return 0 until initSize has run, and throw if no instance exists.
        return instance.activeHeight;
    }
    /// <summary>
    /// ScreenUtil.C()
    /// 取得UI的宽度
    /// </summary>
    public static float C(){
		return instance.uiWidth;
	}

	/// <summary>
	/// 取得UI的宽度加上offset的值
	/// </summary>
	public static float B(float offset)
	{
		return instance.uiWidth + offset;
	}

	// 장비와 아이템 (items): UI 의 너비 (C() 의 다른 이름, 드롭 아이템 목록이 부른다)
	public static float GetWidth()
	{
		return C();
	}
}
