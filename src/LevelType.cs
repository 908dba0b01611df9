/// <summary>
/// CAREER is 0, CHECKPOINT 1 and PARK 2, so an unset field reads as CAREER.
/// </summary>
public enum LevelType
{
    CAREER,
    CHECKPOINT,
    PARK
}
