/*
 * On click, passes a fixed localized message to the Share method.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Share : MenuMonoBehaviour
{
	public Share()
	{
	}

	public void OnClick()
	{
		this.Share(I18NModule._("Let\'s @playMUJO with me! #mujo"));
	}
}
