/*
 * Four socket factories, each overriding Create to return a new table extension: the edit, help,
 * list and tree-help extensions for the path tables. None of them reads the host argument, so each
 * call yields a fresh, unconfigured object.
 */
using Welroren.MDA.Base;


namespace Welroren.MDA.Tools
{
	/// <summary>
	/// 表格扩展[mdPath_Edit] 编辑工厂类
	/// </summary>
    public class F__170403 : BaseSocketFactory
	{
        //---------------
        public override object Create(ISocketDefine host)
        {
            // A new instance per call, so no plugin state is shared between hosts created through
            // this factory.
            return new mdPath_Edit__Table();
        }
        //---------------

	}

	/// <summary>
	/// 表格扩展[mdPath_Help] 浏览工厂类
	/// </summary>
    public class F__2017223 : BaseSocketFactory
	{
        //---------------
        public override object Create(ISocketDefine host)
        {
            return new mdPath_Help__Table();
        }
        //---------------

	}

	/// <summary>
	/// 表格扩展[mdPath_List] 主页面工厂类
	/// </summary>
    public class F__95218 : BaseSocketFactory
	{
        //---------------
        public override object Create(ISocketDefine host)
        {
            return new mdPath_List__Table();
        }
        //---------------

	}

	/// <summary>
	/// 表格扩展[mdPath_TreeHelps] 路径父查子工厂类
	/// </summary>
    public class F__318821 : BaseSocketFactory
	{
        //---------------
        public override object Create(ISocketDefine host)
        {
            return new mdPath_TreeHelps__Table();
        }
        //---------------

	}

}
