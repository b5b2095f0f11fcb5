/*
 * Declares one parameterless control refresh hook.
 */
namespace Welroren.MDA.Base
{
    public interface IRefsh
    {
        void RefshControl();
    }
}
