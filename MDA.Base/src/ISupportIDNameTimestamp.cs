/*
 * Declares a read-only ID, name, group ID and Int64 timestamp.
 */
using System;

namespace Welroren.MDA.Base
{
    public interface ISupportIDNameTimestamp<TKey>
    {
        TKey ID { get; }

        String Name { get; }

        TKey Group_ID { get; }

        Int64 Timestamp { get; }
    }
}
