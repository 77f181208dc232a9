/*
 * Keeps the high-score heading current and adds the player's rank once one is known. It calls
 * load_rank whenever needsReload is set or the social sign-in state changes.
 */
using System;
using Boo.Lang.Runtime;
using Util;

[Serializable]
public class HighScoreTitle : MenuMonoBehaviour
{
	[NonSerialized]
	public static bool needsReload;
	
	protected UILabel label;
	
	protected long rank;
	
	protected bool auth_state;
	
	public HighScoreTitle()
	{
	}
	
	static HighScoreTitle()
	{
		HighScoreTitle.needsReload = false;
	}
	
	public void Awake()
	{
		this.label = this.GetComponent<UILabel>();
	}
	
	public void Update()
	{
		HighScoreTitle _this;
		_this = this;
		if ( HighScoreTitle.needsReload || this.auth_state != UnityEngine.Social.localUser.authenticated )
		{
			_this.load_rank();
		}
		this.auth_state = UnityEngine.Social.localUser.authenticated;
		// A rank of 0 shows the plain heading; otherwise a rank such as 1234 shows as HIGH SCORE
		// (#1,234).
		this.label.text = this.rank != 0 ? I18NModule._("HIGH SCORE (#%0)", new object[]{RuntimeServices.op_Modulus("{0:#,0}", new long[]{this.rank})}) : I18NModule._("HIGH SCORE");
	}
	
	/// <summary>
	/// Takes the signed-in player's rank on the leaderboard, or 0 when the player has no score
	/// there.
	/// </summary>
	public void load_rank()
	{
		HighScoreTitle.needsReload = false;
		this.rank = 0;
		UnityEngine.Social.LoadScores("high_score", delegate(UnityEngine.SocialPlatforms.Score[] scores)
		{
			foreach (UnityEngine.SocialPlatforms.Score score in scores)
			{
				if ( score.userID == UnityEngine.Social.localUser.id )
				{
					this.rank = score.rank;
				}
			}
		});
	}
}
