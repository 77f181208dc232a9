/*
 * Boo's callable types, which the Boo compiler emits into a class of this name: the delegates the
 * scripts pass around, and the adapters that drop a callable's return value. CompleteHandler is
 * the same type as jo, since Boo-compiled and C# scripts hand the one to the other.
 */
global using CompleteHandler = CompilerGenerated.jo;

public delegate void SetupOverlayHandler<T>(T overlay);

public static class CompilerGenerated {
    public delegate void jo();
    public delegate void jr(int value);
    public delegate UITweener kk();
    public delegate void ka(PuzzleUnitDetailOverlay overlay);
    public delegate void kc(int position, Unit unit);
    public delegate PuzzleUnitDetailOverlay lc(PuzzleUnitDetailOverlay overlay);

    public static class lb {
        public static CompleteHandler Adapt(kk callable) { return delegate () { callable(); }; }
    }

    public static class ld {
        public static SetupOverlayHandler<PuzzleUnitDetailOverlay> Adapt(lc callable) { return delegate (PuzzleUnitDetailOverlay overlay) { callable(overlay); }; }
    }
}
