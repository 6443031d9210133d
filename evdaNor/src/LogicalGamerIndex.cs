/// <summary>
/// Enumerates four logical player slots, numbered One through Four.
/// </summary>
public enum LogicalGamerIndex
{
    One,
    Two,
    Three,
    Four
}
