/*
 * Opens the ranking view when this button is clicked.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Ranking : MenuMonoBehaviour
{
	public Ranking()
	{
	}

	public void OnClick()
	{
		MenuMonoBehaviour.PresentRanking();
	}
}
