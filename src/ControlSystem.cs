/*
 * The steering controls, numbered as the prefs key "control" numbers them.
 */
public enum ControlSystem
{
    LEFT_WHEEL = 0,
    RIGHT_WHEEL = 1,
    ARROWS = 2,
    TILT = 3
}
