/*
 * An overlay of the puzzle screen.
 */
public class PuzzleOverlayBase : OverlayBase {
}
