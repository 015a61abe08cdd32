/*
 * Flip-book animation for a UI2DSprite. Start copies the sprites array into a working list. While
 * Play has set the playing flag, each Update advances frames at framesPerSecond and then either
 * loops or holds the last frame. After Stop, each Update resets the sprite to the first frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteAnimation : MonoBehaviour
{   
	#region Variables

	protected UI2DSprite mSprite;

	[HideInInspector][SerializeField]
	protected int mFPS = 30;

	[SerializeField]
	[HideInInspector]
	protected string mPrefix = string.Empty;

	[HideInInspector][SerializeField]
	protected bool mLoop = true;

	[SerializeField]
	[HideInInspector]
	protected bool mSnap = true;

	protected float mDelta = 0f;
	protected int mIndex = 0;
	protected bool mActive = true;
	protected List<Sprite> mSpriteList = new List<Sprite>();
	public Sprite[] sprites;
	public int framesPerSecond = 30;
	public bool loop = true;

	private int frames = 0;
	private bool mIsPlaying;
	#endregion

	// Use this for initialization
	private void Start()
	{
		RebuildSpriteList();
		frames = mSpriteList.Count;
	}

	private void Update()
	{
		PerformAction();
	}

	/// <summary>
	/// Rebuilds the sprite list after changing the sprite name.
	/// </summary>
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UI2DSprite>();
		mSpriteList.Clear();

		if (mSprite != null && sprites.Length > 0)
		{
			foreach (Sprite s in sprites)
			{
				mSpriteList.Add(s);
			}
		}
	}

	/// <summary>
	/// Reset the animation to the beginning.
	/// </summary>

	public void Reset()
	{
		mIndex = 0;
		if (mSprite != null && mSpriteList.Count > 0)
			mSprite.sprite2D = mSpriteList[mIndex];
	}
	public void Play()
	{
		if (!mIsPlaying)
		{
			mIsPlaying = true;
		}
	}

	public void Stop()
	{
		if (mIsPlaying)
		{
			mIsPlaying = false;
		}
	}

	public void PerformAction ()
	{
		if (mIsPlaying)
		{
			if (mSpriteList.Count > 1 && framesPerSecond > 0f)
			{
				mDelta += RealTime.deltaTime;
				float rate = 1f / framesPerSecond;

				// Leftover time is kept: at 30 fps the rate is about 0.0333 s, so 0.04 s
				// accumulated advances one frame and leaves about 0.0067 s. At most one frame
				// advances per Update.
				if (rate < mDelta)
				{
					mDelta = (rate > 0f) ? mDelta - rate : 0f;

					// Past the last sprite, loop restarts at index 0 through Reset; otherwise the
					// index stays on the last sprite.
					if (++mIndex >= mSpriteList.Count)
					{
						if (loop)
						{
							Reset();
						}
						else
						{
							mIndex = mSpriteList.Count - 1;
						}
					}

					mSprite.sprite2D = mSpriteList[mIndex];
				}
			}
		}
		else if (!mIsPlaying)
		{
			Reset();
		}
	}

}
