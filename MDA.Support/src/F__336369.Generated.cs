/*
 * Returns a new mymda_Section_Edit__EntityClient on each Create call and ignores the host
 * definition, so every caller gets its own socket instance.
 */
namespace MDA.Support {
    using Welroren.MDA.Base;
    using Welroren.MDA.ClientExpress;
    using Welroren.MDA.PlugIn;
    using Welroren.MDA.Report;
    using Welroren.MDA.ReportExpress;
    using Welroren.MDA.Utils;
    
    
    public class F__336369 : BaseSocketFactory {
        
        /// <summary>Create the the right instance</summary>
        public override object Create(ISocketDefine host) {
            return new mymda_Section_Edit__EntityClient();
        }
    }
}
