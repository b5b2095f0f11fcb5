/*
 * Server-side entry point for compiled-assembly operations: each public method first validates the
 * caller's session with SessionService.CheckSession, then forwards its arguments to one
 * CompileAccessorFromCache and returns its result unchanged. Dispose does nothing.
 */
using System;
using System.Collections.Generic;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    public class CompilePortal : ICompilePortal, IDisposable
    {
        /// <summary>
        /// Created with the portal and used by every method of this instance.
        /// </summary>
        private CompileAccessorFromCache _Invoker = new CompileAccessorFromCache();

        public List<Int32> GetPluginHostIDs(Guid SessionID, Int32 AssemblyID, Boolean IsForClient)
        {
            SessionService.CheckSession(SessionID);
            return this._Invoker.LoadPluginHostIDs(AssemblyID, IsForClient);
        }
        public List<ScriptDefine> LoadScript(Guid SessionID, Int32 AssemblyID)
        {
            SessionService.CheckSession(SessionID);
            return _Invoker.LoadScript(AssemblyID);
        }
        public Byte[] DownLoad(Guid SessionID, Int32 Assembly_ID, Int32 RecVersion)
        {
            SessionService.CheckSession(SessionID);
            return _Invoker.DownLoad(Assembly_ID, RecVersion);
        }

        #region IDisposable 成员
        public void Dispose()
        {
            
        }
        #endregion
        /// <summary>
        /// Pushes an assembly image for the given record version; if the session check throws, the
        /// upload is never reached.
        /// </summary>
        public void UpLoad(Guid SessionID, Int32 AssemblyID, Int32 RecVersion, Byte[] Image)
        {
            SessionService.CheckSession(SessionID);
            this._Invoker.UpLoad(AssemblyID, RecVersion, Image);
        }
    }
}
