/*
 * The master data that the server sends: stages, units, products and lobby users.
 */
using Boo.Lang;

public class GameEnv {
    public static Hash master;

    public static List masterProducts { get { return master["products"] as List; } }
    public static List masterStages { get { return master["stages"] as List; } }
    /// <summary>Unit name to its master entry.</summary>
    public static Hash masterUnits { get { return master["units"] as Hash; } }
}
