/*
 * Lists the four states a screen moves through while being shown or hidden.
 */
namespace GameStateManagement
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
