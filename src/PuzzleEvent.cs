/*
 * The queue of events that the menu hands to the puzzle, oldest first.
 */
using System.Collections.Generic;
using Boo.Lang;

public class PuzzleEvent {
    static readonly Queue<Hash> events = new Queue<Hash>();

    public static void Push(Hash e) { events.Enqueue(e); }

    /// <summary>The oldest event, or null when none waits.</summary>
    public static Hash Shift() { return events.Count > 0 ? events.Dequeue() : null; }
}
