/*
 * The overlay layer of the puzzle screen.
 */
public class PuzzleOverlayLayer : OverlayLayer {
}
