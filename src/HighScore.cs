/*
 * Shows Player.highScore with thousands separators. Changes animate through the ValueInterpolator
 * on the same object, which calls OnUpdateValue back.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class HighScore : MenuMonoBehaviour
{
	protected UILabel label;
	
	protected ValueInterpolator value_interpolator;
	
	public HighScore()
	{
	}
	
	public void Awake()
	{
		this.label = this.GetComponent<UILabel>();
		this.value_interpolator = this.GetComponent<ValueInterpolator>();
	}
	
	public void Start()
	{
		HighScore _this;
		_this = this;
		// Start fills the label, sets the target and syncs at once, so the stored score appears
		// without counting up from 0.
		_this.OnUpdateValue(0);
		_this.Update();
		this.value_interpolator.SyncNow();
	}

	public void OnUpdateValue(long val)
	{
		this.label.text = RuntimeServices.op_Modulus("{0:#,0}", new long[]{val});
	}

	public void Update()
	{
		this.value_interpolator.destinationValue = Player.highScore;
	}
}
