/*
 * Kinds of menu transition; GameManager.lastTransition is keyed by these values.
 */
namespace EscapeEngine
{
    public enum TransitionMenuType
    {
        transition_WatchVideo
    }
}
