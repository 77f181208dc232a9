/*
 * The extra menu. Its content is not part of these scripts.
 */
public class ExtraOverlay : OverlayBase {
}
