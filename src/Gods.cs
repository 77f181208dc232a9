/*
 * Opens the unit list overlay when this button is clicked.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Gods : MenuMonoBehaviour
{
	public Gods()
	{
	}

	public void OnClick()
	{
		MenuMonoBehaviour.PresentOverlay<UnitListOverlay>();
	}
}
