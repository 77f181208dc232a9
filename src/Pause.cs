/*
 * Opens the pause overlay on click unless Player.isPausing is already set.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Pause : MenuMonoBehaviour
{
	public Pause()
	{
	}

	public void OnClick()
	{
		if ( false == Player.isPausing )
		{
			MenuMonoBehaviour.PresentOverlay<PauseOverlay>();
		}
	}
}
