/*
 * Names a previous scene; Default is the only value declared.
 */
namespace EscapeEngine
{
    public enum LastScene
    {
        Default
    }
}
