/*
 * The achievement list. Its content is not part of these scripts.
 */
public class AchievementListOverlay : OverlayBase {
}
