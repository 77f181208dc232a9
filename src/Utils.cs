/*
 * Console helpers of the Boo module Utils: puts prints a value, p prints it inspected, with the
 * contents of lists and hashes. FromJson and ToJson turn the server's replies and the saved record
 * into Hash and List values and back.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Boo.Lang;
using UnityEngine;

namespace Utils {
    public static class UtilsModule {
        public static void puts(object o) { Debug.Log(o); }

        public static void p(object o) { Debug.Log(inspect(o)); }

        public static string inspect(object o) {
            if (o == null) return "nil";
            if (o is string) return "\"" + o + "\"";
            if (o is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => inspect(k) + ": " + inspect(d[k]))) + "}";
            if (o is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(inspect)) + "]";
            return o.ToString();
        }

        public static object FromJson(string json) { return from_json(JsonDocument.Parse(json).RootElement); }

        static object from_json(JsonElement e) {
            switch (e.ValueKind) {
                case JsonValueKind.Object:
                    Hash h = new Hash();
                    foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = from_json(p.Value);
                    return h;
                case JsonValueKind.Array: return new List(e.EnumerateArray().Select(from_json).ToList());
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number: return e.TryGetInt32(out int i) ? i : e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
            }
            return null;
        }

        public static string ToJson(object o) { return JsonSerializer.Serialize(o); }
    }
}
