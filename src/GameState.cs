/// <summary>
/// What the game is doing now; every change is told to StateChangedListeners.
/// </summary>
public class GameState
{
    public enum States
    {
        Menu,
        Playing,
        Paused,
        GameOver
    }

    public delegate void StateChanged(States state);

    /// <summary>
    /// Static, so listeners subscribe on the type without going through Instance.
    /// </summary>
    public static event StateChanged StateChangedListeners;

    private static GameState instance;
    private States state;

    public static GameState Instance
    {
        get
        {
            // Created on first use, so Instance is never null.
            if (instance == null)
            {
                instance = new GameState();
            }
            return instance;
        }
    }

    public States State
    {
        get { return state; }
        set
        {
            // The event is raised on every set, even when the value is unchanged, so a listener
            // may see the same state twice.
            state = value;
            if (StateChangedListeners != null)
            {
                StateChangedListeners(state);
            }
        }
    }
}
