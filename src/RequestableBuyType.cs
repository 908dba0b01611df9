/// <summary>
/// CAR is 0, WHEEL 1 and COLOR 2, so an unset field of this type reads as CAR.
/// </summary>
public enum RequestableBuyType
{
    CAR,
    WHEEL,
    COLOR
}
