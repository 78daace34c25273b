/*
 * Walkthrough tile states; the UI scene uses all except walkthroughs_Close.
 */
namespace EscapeEngine
{
    public enum UIWalkthroughsState
    {
        walkthroughs_Complete,
        walkthroughs_Open,
        walkthroughs_Close,
        walkthroughs_Lock
    }
}
