/*
 * The lightning store. Its content is not part of these scripts.
 */
public class LightningStoreOverlay : OverlayBase {
}
