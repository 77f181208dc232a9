/*
 * The offer-wall points: asks the Tapjoy service for the device's balance, and turns the points
 * saved in SaveData.tapPoints into lightning, spending them at the service.
 */
public class TapjoyUtil {
    public static TapjoyUtil instance = new TapjoyUtil();

    public void GetTapPoints(CompilerGenerated.IntCallable handler) { Tapjoy.GetTapPoints(handler.Invoke); }

    public void ConvertAllTapPointsToLightning() {
        int points = SaveData.tapPoints;
        Tapjoy.SpendTapPoints(points);
        SaveData.tapPoints = 0;
        Player.AddLightning(points);
    }
}
