/*
 * Two-state button image. State starts from startingState but is forced false when
 * AudioListener.volume is 0. Each click flips State and swaps the button's normal sprite name, and
 * audio itself is not changed here.
 */
using UnityEngine;

public class ToggleImage : MonoBehaviour
{
	public string trueSpriteName;
	public string falseSpriteName;
	public UIButton button;
	public bool startingState = true;
	public bool State
	{ private set; get; }

	private void Start()
	{
		State = startingState;
		if (AudioListener.volume == 0)
		{
			State = false;
		}

		if (State)
		{
			button.normalSprite = trueSpriteName;
		}
		else
		{
			button.normalSprite = falseSpriteName;
		}
	}

	public void OnClick()
	{
		State = !State;

		if (State)
		{
			button.normalSprite = trueSpriteName;
		}
		else
		{
			button.normalSprite = falseSpriteName;
		}
	}

}
