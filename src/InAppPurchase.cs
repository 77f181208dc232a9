/*
 * The store purchase in progress: hasTransaction is set while one is pending.
 */
public class InAppPurchase : MenuMonoBehaviour {
    public bool hasTransaction;
}
