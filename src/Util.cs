/*
 * The Boo module Util: Log prints a line through Debug.Log.
 */
using UnityEngine;

namespace Util {
    public static class UtilModule {
        public static void Log(string s) { Debug.Log(s); }
    }
}
