/*
 * Run modes; Undefined is the zero default that ContextManager treats as unset.
 */
namespace SoftDesk
{
    public enum ESoftDeskMode
    {
        Undefined = 0,
        Standalone = 1,
        LumosPlugin = 2
    }
}
