// Replacement for the HelperLib library, which no registry serves: only the members the project uses.
namespace HelperLib
{
    /// <summary>Marks a control that carries attributes; the project calls no member of it.</summary>
    public interface IAttributes
    {
    }
}
