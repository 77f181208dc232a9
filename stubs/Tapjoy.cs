/*
 * Stand-in for the Tapjoy offer-wall points service: a points balance on this device. Its settings
 * are static fields: the balance waiting, offline (it answers -1) and silent (it never answers).
 */
using System;

public static class Tapjoy {
    public static int points;
    public static bool offline;
    public static bool silent;

    public static void GetTapPoints(Action<int> handler) {
        if (!silent) handler(offline ? -1 : points);
    }

    public static void SpendTapPoints(int amount) { points -= amount; }
}
