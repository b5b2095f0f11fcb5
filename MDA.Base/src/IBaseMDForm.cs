using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
	/// 所有窗口最基本的接口，子窗口，MDI窗口等
	public interface IBaseMDForm : ISupportPlugin<IBaseMDForm>,IExtendAsType ,IDisposable
	{
		/// 定义所持有的定义信息（表单定义信息+功能定义信息）
		FormDefine Define
		{
			get;set;
		}

		/// 所持有的实体对象
		MDEntityClient Entity
		{
			get;
		}

		/// 设置所持有的实体对象
		/// 一般等同于 this.Define.Entity 不同的是，指定了不同的EntityName的Form上下文此属性有所取的实体对象不同
		void AssignEntity(MDEntityClient entity);

		/// 对应本FORM的菜单条
		IBarManager BarManager
		{
			get;
		}

		/// 控件的MD化及引用集合
		EditWrappers EditWrappers
		{
			get;
		}

		bool HasFormat
		{
			get;
		}

		/// 作为WINFORM窗口
		System.Windows.Forms.Form AsForm
		{
			get;
		}

		/// 对话筐标题
		string Caption
		{
			get;
			set;
		}

		/// 初始化 代码
		void Init();

		/// 另外的附加处理
		void InitDataFilter(object obj);

		/// 加载FormDefine到本接口实现类实例，也就是从数据库装载Form定义后，装载进窗口，窗口的某些UI将发生变化
		void LoadDefine(FormDefine define);

		/// 定义的窗口显示的唯一接口
		/// 窗口化显示
		bool ShowForm();
		bool ShowMdi();
		bool ShowModal();
		bool ShowModaless();
		
		//带参显示
		bool ShowForm(TFormStyle style);		
		bool ShowForm(TFormStyle style, object obj);
		
		/// 窗口关闭
		bool CloseForm();
		
		/// 单据备注栏
		/// 如果不需要单据备注栏，那么设置 MainLayoutControl 为空即可(Nothing)
		IUnit MainLayoutControl
		{
			get;set;
		}

		/// 当前焦点控件
		IUnit CurrentUnit
		{
			get;set;
		}

		/// 窗口上的菜单条上的某一指定条目
		/// 通过 IBarItem.Define.Name ("功能定义名称")来查找
		IBarItem GetBarItem(string BarName, bool NeedExists);

		//根据控件名获取对应的MD控件
		IUnit GetNativeUnit(string unitName);
	}

}
