/*
 * Placement choice of none, before or after, as an enum.
 */
namespace Welroren.MDA.PlugIn
{
    public enum Position
    {
        /// <summary>
        /// Zero, so an unassigned or default Position field reads as None.
        /// </summary>
        None = 0,
        Before = 1,
        After = 2
    }
}
