/*
 * Enums for tween and animation control: play direction (Reverse -1, Toggle 0, Forward 1), whether
 * to enable an object before playing, when to disable it afterwards, and which UI event starts
 * playback.
 */
#region AnimationOrTween

namespace AnimationOrTween
{
	[System.Serializable] public enum Direction { Reverse = -1, Toggle = 0, Forward = 1, }

	[System.Serializable] public enum EnableCondition { DoNothing = 0, EnableThenPlay = 1, }

	[System.Serializable] public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1, }

	[System.Serializable]
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}

#endregion
