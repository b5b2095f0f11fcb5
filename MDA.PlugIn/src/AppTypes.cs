/*
 * Enumerations naming the entity server events, function adapter events and control kinds, plus
 * option sets for when entity executors run.
 */
using System.Xml.Serialization;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    public enum MDEntityServerEventType
    {
        GettingTable = 1,
        PostUpdated = 2, 
        PreUpdating = 3,
        Updated = 4,
        Updating = 5,
    }
    /// <summary>
    /// Each option is a distinct bit, skipping 16 and 32, so one value can hold several stages.
    /// </summary>
    public enum EntityExecutorOption
    {
        Check = 1,
        Executing = 2,
        Executed = 4,
        PostExecuted = 8,
        CheckNeedConfirm = 64,
        CheckJustHint = 128, // 只是提示，不提示控制，只对Check有效
    }
    /// <summary>
    /// Same bits as EntityExecutorOption, with Updating and Updated added as higher bits.
    /// </summary>
    public enum EntityTableExecutorOption
    {
        Check = 1,
        Executing = 2,
        Executed = 4,
        PostExecuted = 8,
        CheckNeedConfirm = 64,
        CheckJustHint = 128, // 只是提示，不提示控制，只对Check有效
        Updating = 256,
        Updated = 512,
    }
    public enum MDFunctionAdapterEventType
    {
        Checking = 1,
        DftExecute = 2,
        Executed = 3,
        Executing = 4,
        AfterExecuted = 5
    }
#if COPY_LEFT_OUT // one copy is built: _typedefs.cs
    enum AppControlorType
    {
        GeneralControl = 0,
        EditControl = 1,
        SelectControl = 2,
        UseControl = 3,
        NoControl = 4,
        SelfControl = 5
    }
#endif
}
