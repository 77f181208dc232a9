/*
 * Destroys its own GameObject as soon as the UISpriteAnimation on it stops playing.
 */
using UnityEngine;

[System.Serializable]
public class OneShot : MenuMonoBehaviour {
    protected UISpriteAnimation anim;
    
    public void Awake() {
        anim = this.GetComponent<UISpriteAnimation>();
    }
    
    public void Update() {
        if (!anim.isPlaying) {
            Destroy(this.gameObject);
        }
    }
}
