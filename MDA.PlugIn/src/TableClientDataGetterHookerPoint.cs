/*
 * Bit flags naming points in a data getter's process where hooks can attach; the values combine
 * with |.
 */
using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    /// <summary>
    /// TableClientDataGetter的过程钩引点
    /// <see cref="TableClientDataGetter"/>
    /// </summary>
    [Flags]
    public enum TableClientDataGetterHookerPoint
    {
        Opening = 0x0001,
        Opened = 0x0002,
        GettingData = 0x0004,
        MergingData = 0x0008,
        MergedData = 0x0010,
        /// <summary>
        /// TableNew shares Opened's bit, so the two cannot be told apart in a flags value.
        /// </summary>
        TableNew = Opened
    }
}
