/*
 * The stage and score of the puzzle being played.
 */
public class PuzzleStatus {
    public static int stage;
    public static long score;

    public static void Init(int new_stage, long new_score) {
        stage = new_stage;
        score = new_score;
    }
}
