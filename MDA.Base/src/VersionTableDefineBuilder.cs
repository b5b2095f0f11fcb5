/*
 * Loads table definitions from a two-part reader: the first result set builds the table objects,
 * and the second holds their field rows. Each field row is attached to the table whose ID matches
 * its Table_UID. The static Current instance is the one RepositoryTableDefine.Provider uses.
 */
using System;

namespace Welroren.MDA.Base
{
    public class VersionTableDefineBuilder : BaseObjectBuilder<Guid, RepositoryTableDefine>
    {
        public override ObjectDictionary<Guid> Build(TDataReader reader)
        {
            ObjectDictionary<Guid> result = base.Build(reader);
            RepositoryTableDefine currentVersionTableDefine = null;
            // Moves to the field rows, so the tables must be read first for each field to find its
            // owner in result.
            reader.NextResult();
            foreach (object d in LoadByReader<RepositoryFieldDefine>(reader))
            {
                RepositoryFieldDefine fieldDefine = (RepositoryFieldDefine)d;
                currentVersionTableDefine = (RepositoryTableDefine)result[fieldDefine.Table_UID].Data;
                currentVersionTableDefine.Fields.Add(fieldDefine);
            }
            return result;
        }
        internal static VersionTableDefineBuilder Current = new VersionTableDefineBuilder();
    }
}
