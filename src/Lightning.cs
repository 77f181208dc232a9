/*
 * Shows the player's lightning count and a row of five free-lightning pips, refreshing both every
 * frame. Clicking opens the lightning store, and Blink plays a scale pop.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Lightning : MenuMonoBehaviour
{
	protected UILabel label;
	
	protected Boo.Lang.List free_lightnings;
	
	public Lightning()
	{
	}
	
	public void Awake()
	{
		Lightning _this;
		_this = this;
		this.label = _this.GetChild("Label").GetComponent<UILabel>();
		this.free_lightnings = new Boo.Lang.List();
		int i;
		for ( i = 0; i < 5; ++i )
		{
			// Children must be named Free_0 to Free_4, and list order decides which pips light
			// first.
			this.free_lightnings.Add(_this.GetChild("Free_" + i).GetComponent<UISprite>());
		}
	}
	
	public void Update()
	{
		this.label.text = "" + Player.lightning;
		int count;
		int i;
		count = this.free_lightnings.Count;
		for ( i = 0; i < count; ++i )
		{
			UISprite light;
			light = (this.free_lightnings[i] as UISprite);
			// Pips whose index is below Player.freeLightning are lit, e.g. a value of 2 lights
			// pips 0 and 1.
			light.spriteName = i < Player.freeLightning ? "mark_lightning" : "mark_lightning_base";
		}
	}
	
	public void OnClick()
	{
		MenuMonoBehaviour.PresentOverlay<LightningStoreOverlay>();
	}
	public void Blink(float delay)
	{
		// After the delay, scales up to 1.4 in 0.1 s, then springs back to 1 over 0.4 s.
		MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.TweenS(this.gameObject, 0.1F, 1.4F)), delay), true, CompilerGenerated.TweenerCallableAdapter.Adapt(new CompilerGenerated.TweenerCallable(delegate()
		{
			return MenuMonoBehaviour.EaseOutElastic(MenuMonoBehaviour.TweenS(this.gameObject, 0.4F, 1F));
		})));
	}
}
