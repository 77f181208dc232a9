/*
 * The layer that overlays open on. Present puts a new overlay of the given type under it, lets
 * setup fill it in and opens it.
 */
using UnityEngine;

public class OverlayLayer : MenuMonoBehaviour {
    public T Present<T>(bool animated, SetupOverlayHandler<T> setup = null) where T : OverlayBase {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.parent = transform;
        T overlay = go.AddComponent<T>();
        if (setup != null) setup(overlay);
        overlay.Open(animated);
        return overlay;
    }
}
