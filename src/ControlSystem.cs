/*
 * The steering controls, stored under the prefs key "control".
 */
public enum ControlSystem
{
    LEFT_WHEEL = 0,
    RIGHT_WHEEL = 1,
    ARROWS = 2,
    TILT = 3
}
