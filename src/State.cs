/// <summary>States <c>State</c> that an activity goes through</summary>
/// <remarks>An activity is CLOSED until it is initialized (OPENING, then OPENED) and goes back
/// to CLOSED when it is finished. The same values tell whether an activity is frozen
/// (see <see cref="Activity.condition"/>): OPENING means running.</remarks>
public enum State
{
    OPENED,
    OPENING,
    CLOSED,
    CLOSING
}
