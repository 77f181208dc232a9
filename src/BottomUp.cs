/*
 * Button that runs the puzzle controller's BottomUp action and can blink to draw attention. Blink
 * chains tweens through small helper classes. BlinkStep bobs the Mark child and brightens the
 * button colour, and BlinkFadeBack returns the colour. BlinkRepeat then restarts the step until
 * five cycles have run or a click clears is_blinking.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class BottomUp : MenuMonoBehaviour
{
	protected UnityEngine.GameObject mark;
	
	protected bool is_blinking;
	
	public BottomUp()
	{
	}
	
	public void Awake()
	{
		BottomUp _this;
		_this = this;
		this.mark = _this.GetChild("Mark");
	}
	
	public void Blink()
	{
		// One shared state holds the cycle counter and the callback to restart, and every helper
		// refers to this same instance.
		BottomUp.BlinkState state;
		state = new BottomUp.BlinkState();
		state.i = 0;
		state.callee = new CompilerGenerated.Callable(new BottomUp.BlinkStep(this, state).Invoke);
		this.is_blinking = true;
		state.callee();
	}
	
	/// <summary>
	/// Clearing the flag stops blinking after the current cycle finishes, not immediately.
	/// </summary>
	public void OnClick()
	{
		this.is_blinking = false;
		MenuMonoBehaviour.GetPuzzleController().BottomUp();
	}
	
	[Serializable]
	internal class BlinkState
	{
		internal int i;
		internal CompilerGenerated.Callable callee;
		
		public BlinkState()
		{
		}
	}
	
	[Serializable]
	internal class BlinkRepeat
	{
		internal BottomUp owner;
		internal BottomUp.BlinkState state;

		public BlinkRepeat(BottomUp arg0, BottomUp.BlinkState arg1)
		{
			this.owner = arg0;
			this.state = arg1;
		}
		
		public void Invoke()
		{
			// The counter starts at 0 and is incremented after each cycle, so the step runs five
			// times (i = 1 to 5) unless is_blinking turns false first.
			if (++this.state.i < 5 && this.owner.is_blinking)
			{
				this.state.callee();
			}
		}
	}
	
	[Serializable]
	internal class BlinkFadeBack
	{
		internal BottomUp owner;
		internal BottomUp.BlinkState state;

		public BlinkFadeBack(BottomUp arg0, BottomUp.BlinkState arg1)
		{
			this.owner = arg0;
			this.state = arg1;
		}
		
		public UITweener Invoke()
		{
			return MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenC(this.owner.gameObject, 0.25F, MenuMonoBehaviour.RGB(0x4AA0A7))), true, new CompilerGenerated.Callable(new BottomUp.BlinkRepeat(this.owner, this.state).Invoke));
		}
	}
	
	[Serializable]
	internal class BlinkStep
	{
		internal BottomUp owner;
		internal BottomUp.BlinkState state;

		public BlinkStep(BottomUp arg0, BottomUp.BlinkState arg1)
		{
			this.owner = arg0;
			this.state = arg1;
		}
		
		public void Invoke()
		{
			// Both tweens run together for 0.25 s. The mark rises 6 units and then eases back
			// through ease_mark_back, while the colour brightens before BlinkFadeBack restores it
			// and continues the loop.
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInSine(MenuMonoBehaviour.TweenY(this.owner.mark, 0.25F, 6F)), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(this.owner.ease_mark_back)));
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInSine(MenuMonoBehaviour.TweenC(this.owner.gameObject, 0.25F, MenuMonoBehaviour.Brightness(MenuMonoBehaviour.RGB(0x4AA0A7), 38))), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(new BottomUp.BlinkFadeBack(this.owner, this.state).Invoke)));
		}
	}
	
	internal UITweener ease_mark_back()
	{
		return MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenY(this.mark, 0.25F, 0));
	}
}
