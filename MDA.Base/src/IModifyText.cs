/*
 * Declares one parameterless hook for updating control text.
 */
namespace Welroren.MDA.Base
{
    public interface IModifyText
    {
        void ModifyControlText();
    }
}
