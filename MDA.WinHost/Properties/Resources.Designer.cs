namespace Welroren.MDA.WinHost.Properties
{
    /// <summary>
    /// 强类型资源类, 取 Properties\Resources.resx 中的图标
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Welroren.MDA.WinHost.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon LogoServer
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("LogoServer"); }
        }

        internal static System.Drawing.Icon RunServer
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("RunServer"); }
        }

        internal static System.Drawing.Icon StopServer
        {
            get { return (System.Drawing.Icon)ResourceManager.GetObject("StopServer"); }
        }
    }
}
