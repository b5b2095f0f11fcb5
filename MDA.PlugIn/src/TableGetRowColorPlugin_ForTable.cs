/*
 * Adapts TableGetRowColorPlugin to IPlugin<MDTable> for a table owner. Owner reads and writes
 * base.Hoster, Load activates the plugin, and the explicit Active property forwards to
 * base.Active.
 */
using System;

using Welroren.MDA.Base;
using System.Windows.Forms;
using Welroren.MDA.UI;
using Welroren.MDA.Utils;

namespace Welroren.MDA.PlugIn
{
    public class TableGetRowColorPlugin_ForTable : TableGetRowColorPlugin, IPlugin<MDTable>, IDisposable
    {
        public TableGetRowColorPlugin_ForTable(MDTable owner)
            : base(owner)
        {
        }

        public MDTable Owner
        {
            get
            {
                // The as cast gives null when Hoster is not an MDTable.
                return base.Hoster as MDTable;
            }
            set
            {
                base.Hoster = value;
            }
        }

        public void Load(MDTable Owner)
        {
            // The Owner argument is not used here.
            base.Activate();
        }

        bool IPlugin<MDTable>.Active
        {
            get
            {
                return base.Active;
            }
            set
            {
                base.Active = value;
            }
        }
    }
}
