/*
 * Values the puzzle shares with the menu: bottomUpTimeScale runs from 0 to 1 until the board rises.
 */
public class GameParam {
    public static float bottomUpTimeScale;
}
