using UnityEngine;

/// <summary>
/// Touch input for every script: the device's touches on Android and iPhone, elsewhere the left
/// mouse button as a single touch (down is Began, held is Moved or Stationary, up is Ended).
/// </summary>
public static class iPhoneToMouse
{
	public struct pos
	{
		public	TouchPhase	phase;
		public	Vector2		position;
		public	Vector2		deltaPosition;
	}

	public static class Phase
	{
		public const TouchPhase Began = TouchPhase.Began;
		public const TouchPhase Moved = TouchPhase.Moved;
		public const TouchPhase Ended = TouchPhase.Ended;
	}

	// Mouse position of the current and the previous frame, for the mouse's deltaPosition.
	static	int		s_iFrame = -1;
	static	Vector2	s_vMousePos;
	static	Vector2	s_vPreMousePos;

	static bool IsDevice()
	{
		return RuntimePlatform.Android == Application.platform || RuntimePlatform.IPhonePlayer == Application.platform;
	}

	public static int touchCount
	{
		get
		{
			if (IsDevice())
			{
				return Input.touchCount;
			}
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
			{
				return 1;
			}
			return 0;
		}
	}

	public static pos GetTouch(int iIndex)
	{
		pos tPos = new pos();
		if (IsDevice())
		{
			Touch touch = Input.GetTouch(iIndex);
			tPos.phase = touch.phase;
			tPos.position = touch.position;
			tPos.deltaPosition = touch.deltaPosition;
			return tPos;
		}

		if (s_iFrame != Time.frameCount)
		{
			s_iFrame = Time.frameCount;
			s_vPreMousePos = s_vMousePos;
			s_vMousePos = Input.mousePosition;
		}
		tPos.position = s_vMousePos;

		if (Input.GetMouseButtonDown(0))
		{
			tPos.phase = TouchPhase.Began;
			s_vPreMousePos = s_vMousePos;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			tPos.phase = TouchPhase.Ended;
		}
		else if (s_vMousePos.x != s_vPreMousePos.x || s_vMousePos.y != s_vPreMousePos.y)
		{
			tPos.phase = TouchPhase.Moved;
		}
		else
		{
			tPos.phase = TouchPhase.Stationary;
		}
		tPos.deltaPosition = s_vMousePos - s_vPreMousePos;
		return tPos;
	}
}
