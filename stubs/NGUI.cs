// Stand-in for NGUI, the UI kit: only the members that src/ and the example call. It draws nothing.
using UnityEngine;

/// <summary>
/// sprite2D is the sprite it shows.
/// </summary>
public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

/// <summary>
/// normalSprite is the name of the sprite it shows.
/// </summary>
public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

/// <summary>
/// The frame's time, not scaled by Time.timeScale; the engine (the example) sets it each frame.
/// </summary>
public static class RealTime
{
	public static float deltaTime;
}
