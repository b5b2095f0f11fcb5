/*
 * Client side of ID allocation: each Fetch opens a fresh proxy to the remote IDFetcherServer
 * service and disposes it once the call returns.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Welroren.MDA.Base;
using Welroren.MDA.Utils;
namespace Welroren.MDA.Base
{
    public class IDFetcherProxy:IIDAccessor 
    {

         IIDFetcher GetProxy()
         {

             ProxyBuild<IIDFetcher> bd = new ProxyBuild<IIDFetcher>("IDFetcherServer");
             IIDFetcher proxy = bd.GetProxyService();
             return proxy;
         }

         #region IIDAndCountFetch 成员

         public int Fetch(int SectionID, int nums, int DBID)
         {
             using (IIDFetcher proxy = GetProxy())
             {
                 // Sends the current session ID along with the section, count and database; the
                 // using block disposes the proxy even when Fetch throws.
                 return proxy.Fetch(AppEnv.Current.SessionID, SectionID, nums, DBID);
             }

         }

         #endregion

         #region IDisposable 成员

         public void Dispose()
         {
            
         }

         #endregion
    }
}
