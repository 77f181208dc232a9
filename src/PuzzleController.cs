/*
 * Runs the puzzle board. While the game is not paused, GameParam.bottomUpTimeScale fills from 0 to
 * 1 over bottomUpInterval seconds; then, or on BottomUp, the board rises and the scale starts
 * again at 0.
 */
using UnityEngine;

public class PuzzleController : MenuMonoBehaviour {
    public float bottomUpInterval = 10f;

    public static PuzzleController Create(string name, int x, int y, int width, int height) {
        GameObject go = new GameObject("PuzzleController");
        go.transform.localPosition = new Vector3(x, y, 0);
        GameParam.bottomUpTimeScale = 0;
        return go.AddComponent<PuzzleController>();
    }

    public void Update() {
        if (Player.isPausing) return;
        GameParam.bottomUpTimeScale += Time.deltaTime / bottomUpInterval;
        if (GameParam.bottomUpTimeScale >= 1) BottomUp();
    }

    public void BottomUp() {
        GameParam.bottomUpTimeScale = 0;
    }
}
