/// <summary>
/// Holds one settable flag, Pause, and has no behaviour of its own.
/// </summary>
public class GameWindowState
{
    public bool Pause { get; set; }
}
