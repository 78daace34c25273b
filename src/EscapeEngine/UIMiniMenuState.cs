/*
 * Mini menu states: closed, purchased, error, loading and internet error.
 */
namespace EscapeEngine
{
    public enum UIMiniMenuState
    {
        state_Close,
        state_Purchased,
        state_Error,
        state_Loading,
        state_InternetError
    }
}
