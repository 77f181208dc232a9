/*
 * Stretches this object horizontally every frame to GameParam.bottomUpTimeScale, e.g. 0.5 shows
 * the bar at half width.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class BottomUpMeter : MenuMonoBehaviour
{
	public BottomUpMeter()
	{
	}

	public void Update()
	{
		UnityEngine.Vector3 local_scale;
		local_scale = this.transform.localScale;
		local_scale.x = GameParam.bottomUpTimeScale;
		this.transform.localScale = local_scale;
	}
}
