/*
 * Opens the achievement list overlay when this button is clicked.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Achievements : MenuMonoBehaviour
{
	public Achievements()
	{
	}

	public void OnClick()
	{
		MenuMonoBehaviour.PresentOverlay<AchievementListOverlay>();
	}
}
