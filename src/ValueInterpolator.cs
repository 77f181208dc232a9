/*
 * Animates a displayed integer toward a target. Callers set destinationValue, and each Update
 * moves current_value a step closer. Progress goes to other components on the same GameObject
 * through OnStartUpdateValue and OnUpdateValue messages. The step is fixed when an animation
 * starts and only grows if the target moves farther away in the same direction, so the count moves
 * at a roughly even speed. SyncNow skips the animation and jumps straight to the target.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class ValueInterpolator : MenuMonoBehaviour
{
	protected long destination_value;
	protected double current_value;
	protected double increase_value;
	protected bool is_value_updating;
	
	/// <summary>
	/// Fraction of the remaining distance used as the per-frame step, normalised to 60 frames per
	/// second; any step below 0.5 is raised to 0.5.
	/// </summary>
	public float interpolationFactor;
	
	public ValueInterpolator()
	{
		this.interpolationFactor = 0.03F;
	}
	
	public long currentValue
	{
		get
		{
			return checked((long)(this.current_value));
		}
	}
	
	public long destinationValue
	{
		get
		{
			return this.destination_value;
		}
		set
		{
			this.destination_value = value;
		}
	}
	
	public void SyncNow()
	{
		this.current_value = this.destination_value;
		if ( !(this.is_value_updating) )
		{
			this.gameObject.SendMessage("OnUpdateValue", this.currentValue, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Update()
	{
		double dest;
		dest = this.destination_value;
		if ( (false == this.is_value_updating) && this.current_value != dest )
		{
			this.increase_value = this.increase_val();
			this.is_value_updating = true;
			// Reports the signed distance about to be covered, e.g. 1000 when counting up from 0
			// to 1000.
			this.gameObject.SendMessage("OnStartUpdateValue", checked(this.destination_value - this.currentValue), UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		
		if ( this.is_value_updating )
		{
			double new_increase_value;
			new_increase_value = this.increase_val();
			// Adopts the freshly computed step only when it is larger in the current direction,
			// such as when the target is raised mid-animation; otherwise the starting speed is
			// kept.
			if ((!(this.increase_value <= 0) && new_increase_value > this.increase_value)
			 || (!(this.increase_value >= 0) && !(new_increase_value >= this.increase_value)))
			{
				this.increase_value = new_increase_value;
			}
			// Scaling by deltaTime * 60 keeps the speed per second the same at any frame rate.
			this.current_value += this.increase_value * (UnityEngine.Time.deltaTime * 60d);
			// Clamps on reaching or passing the target, which also ends the animation at once if
			// the target was moved behind current_value.
			if ( !(increase_value >= 0) && current_value <= dest
			  || !(increase_value <= 0) && !(current_value < dest))
			{
				this.current_value = dest;
				this.is_value_updating = false;
			}
			this.gameObject.SendMessage("OnUpdateValue", this.currentValue, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}		

	}
	
	public double increase_val()
	{
		double ret;
		double distance;
		double direction;
		direction = this.destination_value - this.current_value;
		distance = direction >= 0 ? (direction) : -(direction);
		// Example: target 1000, current 0 and factor 0.03 give a step of 30 per 60 Hz frame, so
		// the count takes about 34 frames.
		ret = (distance * this.interpolationFactor);
		ret = ret >= 0.5 ? ret : 0.5;

		return ret * (direction >= 0 ? 1 : -1);
	}
}
