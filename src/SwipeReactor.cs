/*
 * Turns NGUI press and drag events on this object into horizontal swipe messages. OnSwipeDrag
 * carries the running x offset. OnSwipeEnd carries a direction chosen from that offset and a
 * smoothed velocity.
 */
using UnityEngine;

[System.Serializable]
public class SwipeReactor : MenuMonoBehaviour {
    public enum Direction { None, LR, RL };
    
    public float threshold         =  120f;
    public float velocityThreshold =    5f;
    public float minThreshold      =   30f;
    
    protected float prev_drag_delta;
    protected float velocity;
    
    public void OnPress(bool is_pressed) {
        if (is_pressed) {
            prev_drag_delta = 0;
            velocity        = 0;
        } else {
            var delta = drag_delta();
            track_drag_delta(delta);
            var d = Direction.None;
            // For example, releasing at +150 gives LR, at -60 with velocity -6 gives RL, and at
            // +25 gives None.
            if (Mathf.Abs(delta) <= minThreshold) {
                // 小さくて無視
            } else if (Mathf.Abs(delta) > threshold || Mathf.Abs(velocity) >= velocityThreshold) {
                d = (delta >= 0) ? Direction.LR : Direction.RL;
            }
            SendMessage("OnSwipeEnd", d, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void OnDrag() {
        var delta = drag_delta();
        track_drag_delta(delta);
        SendMessage("OnSwipeDrag", delta, SendMessageOptions.DontRequireReceiver);
    }
    
    
    public float drag_delta() {
        return UICamera.currentTouch.totalDelta.x;
    }
    public void track_drag_delta(float delta) {
        float diff = delta - prev_drag_delta;
        prev_drag_delta = delta;
        // Moves velocity halfway to the latest step. From 0, a step of 10 gives 5, which reaches
        // velocityThreshold.
        velocity += (diff - velocity) * 0.5f;
    }
}
