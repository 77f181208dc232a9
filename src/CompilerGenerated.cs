/*
 * Boo's callable types, which the Boo compiler emits into a class of this name: the delegates the
 * scripts pass around, and the adapters that drop a callable's return value. CompleteHandler is
 * the same type as Callable, since Boo-compiled and C# scripts hand the one to the other.
 */
global using CompleteHandler = CompilerGenerated.Callable;

public delegate void SetupOverlayHandler<T>(T overlay);

public static class CompilerGenerated {
    public delegate void Callable();
    public delegate void IntCallable(int value);
    public delegate UITweener TweenerCallable();
    public delegate void OverlayCallable(PuzzleUnitDetailOverlay overlay);
    public delegate void UnitCallable(int position, Unit unit);
    public delegate PuzzleUnitDetailOverlay OverlaySetupCallable(PuzzleUnitDetailOverlay overlay);

    public static class TweenerCallableAdapter {
        public static CompleteHandler Adapt(TweenerCallable callable) { return delegate () { callable(); }; }
    }

    public static class OverlaySetupCallableAdapter {
        public static SetupOverlayHandler<PuzzleUnitDetailOverlay> Adapt(OverlaySetupCallable callable) { return delegate (PuzzleUnitDetailOverlay overlay) { callable(overlay); }; }
    }
}
