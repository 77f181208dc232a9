/*
 * The list of the player's units. Its content is not part of these scripts.
 */
public class UnitListOverlay : OverlayBase {
}
