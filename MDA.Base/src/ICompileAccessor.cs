/*
 * Declares local access to compiled script assemblies: plugin host IDs, script definitions, and
 * image download or upload keyed by assembly ID and record version.
 */
using System;
using System.Collections.Generic;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 脚本编译访问接口
    /// </summary>
    public interface ICompileAccessor
    {
        List<Int32> LoadPluginHostIDs(Int32 AssemblyID, Boolean IsForClient);

        List<ScriptDefine> LoadScript(Int32 AssemblyID);

        Byte[] DownLoad(Int32 Assembly_ID, Int32 RecVersion);

        void UpLoad(Int32 AssemblyID, Int32 RecVersion, Byte[] Image);
    }
}
