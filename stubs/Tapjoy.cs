/*
 * Stand-in for the Tapjoy offer-wall points service: a points balance on this device. Its settings
 * are static fields: the balance waiting, offline (it answers -1) and silent (it keeps the request in
 * pending and answers only when that is called).
 */
using System;

public static class Tapjoy {
    public static int points;
    public static bool offline;
    public static bool silent;
    public static Action<int> pending;

    public static void GetTapPoints(Action<int> handler) {
        if (silent) pending = handler; else handler(offline ? -1 : points);
    }

    public static void SpendTapPoints(int amount) { points -= amount; }
}
