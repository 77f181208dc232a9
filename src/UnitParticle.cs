/*
 * A heal particle; scale sizes it.
 */
using UnityEngine;

public class UnitParticle : MenuMonoBehaviour {
    public float scale {
        get { return transform.localScale.x; }
        set { transform.localScale = new Vector3(value, value, 1); }
    }
}
