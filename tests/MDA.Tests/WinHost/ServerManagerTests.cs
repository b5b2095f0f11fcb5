using System.Reflection;
using System.Windows.Forms;
using Welroren.MDA.WinHost;
using Xunit;

namespace MDA.Tests.WinHost
{
    /// <summary>
    /// The server manager's window.
    /// </summary>
    public class ServerManagerTests
    {
        /// <summary>Its tray icon goes with the window (left to its finalizer, it ended the program with an error).</summary>
        [Fact]
        public void TheTrayIconIsDisposedWithTheWindow()
        {
            ServiceFrm window = new ServiceFrm();
            NotifyIcon icon = (NotifyIcon)typeof(ServiceFrm).GetField("notifyIcon", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(window);
            bool disposed = false;
            icon.Disposed += delegate { disposed = true; };
            window.Dispose();
            Assert.True(disposed);
        }
    }
}
