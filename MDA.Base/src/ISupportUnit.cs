/*
 * Declares read-only access to an associated IUnit.
 */
namespace Welroren.MDA.Base
{
    public interface ISupportUnit
    {
        IUnit Unit { get; }
    }
}
