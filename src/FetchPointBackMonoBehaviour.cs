/*
 * Startup step that fetches the device's Tapjoy points and then loads the Menu scene. When the
 * count is non-negative, it stores the points and converts them to lightning first. If no reply
 * arrives, Update loads Menu once 15 seconds have passed, and a later reply loads nothing.
 */
using System;
using Boo.Lang.Runtime;
using Util;
using Utils;

[Serializable]
public class FetchPointBackMonoBehaviour : MenuMonoBehaviour
{
	private static bool timed_out;

	public FetchPointBackMonoBehaviour()
	{
	}
	
	public void Start()
	{
		FetchPointBackMonoBehaviour.timed_out = false;
		FetchPointBackMonoBehaviour.FetchPointBack(null);
	}

	public void Update()
	{
		// Holds on every frame after 15 s from scene load, so the menu opens even without a points
		// reply.
		if ( UnityEngine.Time.timeSinceLevelLoad > 15 )
		{
			UtilsModule.puts("time out");
			FetchPointBackMonoBehaviour.timed_out = true;
			UnityEngine.Application.LoadLevel("Menu");
		}
	}

	public static void FetchPointBack(CompilerGenerated.IntCallable f)
	{
		UtilModule.Log("FetchPointBack: " + UnityEngine.SystemInfo.deviceUniqueIdentifier);
		TapjoyUtil.instance.GetTapPoints(new CompilerGenerated.IntCallable(FetchPointBackMonoBehaviour.on_tap_points));
	}
	internal static void on_tap_points(int points)
	{
		UtilModule.Log("FetchPointBack: " + points);
		// A negative count skips saving and conversion but still continues to the menu, unless the
		// time out has already loaded it.
		if ( points >= 0 )
		{
			SaveData.tapPoints = points;
			TapjoyUtil.instance.ConvertAllTapPointsToLightning();
		}
		if ( !FetchPointBackMonoBehaviour.timed_out )
		{
			UnityEngine.Application.LoadLevel("Menu");
		}
	}
}
