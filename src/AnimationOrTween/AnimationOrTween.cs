namespace AnimationOrTween
{
	/// <summary>
	/// Animation play direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signed so a direction can multiply a play step; Toggle means the current
		/// direction is flipped.
		/// </summary>
		Reverse		= -1,
		Toggle		= 0,
		Forward		= 1,
	}

	/// <summary>
	/// What to do if the target of an animation is currently disabled.
	/// </summary>

	public enum EnableCondition
	{
		DoNothing	= 0,
		EnableThenPlay,
	}

	/// <summary>
	/// What to set active state to after the tween finishes playing.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction: the object is disabled after playing in the direction of the same
		/// sign.
		/// </summary>
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}

	/// <summary>
	/// How the tween should be triggered.
	/// </summary>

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
