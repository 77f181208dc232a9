/*
 * Opens the extra overlay when this button is clicked.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Extra : MenuMonoBehaviour
{
	public Extra()
	{
	}

	public void OnClick()
	{
		MenuMonoBehaviour.PresentOverlay<ExtraOverlay>();
	}
}
