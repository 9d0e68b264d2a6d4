using UnityEngine;
 
namespace AnimationOrTween
{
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
	 
	public enum Direction
	{
		Reverse = -1,	// Animating in reverse, from end to beginning
		Toggle = 0,		// Toggle, animating on the way 'there', animating in reverse on the way 'back'
		Forward = 1,	// Animating from beginning to end
	}
	 
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
	 
	/// <summary>
	/// Mirrors Direction's signs: -1 disables after reverse, 1 after forward, 0 never.
	/// </summary>
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
