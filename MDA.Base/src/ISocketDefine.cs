/*
 * Declares the read-only ID, name, app ID, class code and timestamp of a definition.
 */
using System;

namespace Welroren.MDA.Base
{
    public interface ISocketDefine
    {
        Int32 ID { get; }
        String Name { get; }
        Int32 App_ID { get; }
        MDClassCode ClassCode { get; }
        Int64 Timestamp { get; }
    }
}
