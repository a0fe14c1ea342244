/// <summary>
/// Two enums: an alliance color that includes a None value, and a tape kind.
/// </summary>
public enum AllianceColor
{
    None,
    Red,
    Blue
}

public enum TapeType
{
    USER,
    GOAL
}
