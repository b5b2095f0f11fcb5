/*
 * Adds three field handlers to the table socket "Option_SystemInfo" when it loads. The
 * SYS_DateType field gets a seek action that picks an enum code in a modal form, and it gets
 * display text that formats the stored date type for the current culture. The IconMaintain field
 * opens an icon form when it is double-clicked. The form types live in the "MDA.Forms" assembly
 * and are reached through reflection, so this file needs no compile-time reference to it. Each
 * handler returns false.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using Welroren.MDA.Utils;
using Welroren.MDA.Base;
using Welroren.MDA.Tools;

namespace Welroren.MDA.Tools
{
	public class Option_SystemInfo__Table : Welroren.MDA.Base.PluginSocket_MDTable
	{
		public override string HostName
		{
			get
			{
				return "Option_SystemInfo";
			}
		}

		/// <summary>
		/// Each field is looked up through this socket's HostName. A field that is not found gets
		/// no plugin, and the other fields are still handled.
		/// </summary>
		protected override void OnLoadPlugins(Welroren.MDA.Base.MDTable sender)
		{
			Welroren.MDA.Base.MDField field = null;
			field = sender.GetFieldByInterface(this.HostName, "SYS_DateType", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.MDFieldEventPlugin plugin1 = new Welroren.MDA.PlugIn.MDFieldEventPlugin(field);
				plugin1.Owner = field;
				plugin1.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD107907);
				plugin1.EventType = Welroren.MDA.PlugIn.MDFieldEventType.Seek;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			// SYS_DateType is looked up a second time and gets a second plugin in slot 2, beside
			// the seek handler in slot 1.
			field = sender.GetFieldByInterface(this.HostName, "SYS_DateType", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.FieldGetRowTextPlugin plugin1 = new Welroren.MDA.PlugIn.FieldGetRowTextPlugin(field);
				plugin1.Owner = field;
				plugin1.DisplayText = new EventExpr<string, IRecContext>(__DD330154);
				plugin1.Condition = new ConstExpr<bool, IRecContext>(true);
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(2, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
			field = sender.GetFieldByInterface(this.HostName, "IconMaintain", true) as Welroren.MDA.Base.MDField;
			if (field != null)
			{
				Welroren.MDA.PlugIn.MDFieldEventPlugin plugin1 = new Welroren.MDA.PlugIn.MDFieldEventPlugin(field);
				plugin1.Owner = field;
				plugin1.Event = new Welroren.MDA.Base.EventExpr<bool, object>(__DD107591);
				plugin1.EventType = Welroren.MDA.PlugIn.MDFieldEventType.DoubleClick;
				field.AddPlugin<Welroren.MDA.Base.IPlugin<Welroren.MDA.Base.MDField>>(1, plugin1, Welroren.MDA.Base.PluginSocketReplaceCode.PlugAndSlot);
			}
		}

		private bool __DD107907(object sender, object e)
		{
			Welroren.MDA.Base.MDField fld = sender as Welroren.MDA.Base.MDField;
			// The form type is resolved by name at run time. The code does not check whether the
			// assembly or the type lookup returned null before using them.
			System.Reflection.Assembly assembly = Welroren.MDA.Utils.TUtility.FindAssembly(@"MDA.Forms");
			System.Type seekType = assembly.GetType(@"Welroren.MDA.Forms.MDEnumSeekForm");
			Welroren.MDA.Utils.TWhereInfo where = new Welroren.MDA.Utils.TWhereInfo();
			// For AppLang.CHT the seek list offers enum codes 1 and 2; for every other language it
			// offers only code 1.
			if (Welroren.MDA.Utils.AppLangEnv.Default == Welroren.MDA.Utils.AppLang.CHT)
				where.AddSql("<EnumItem_Code> in (1,2)");
			else
				where.AddSql(@"<EnumItem_Code> in (1)");
			object[] c1 = new object[] 
			{
				fld.TDefine.Enum,
				where,
				false
			};
			BindingFlags invokeMethod = BindingFlags.InvokeMethod;
			// The target is null and the flags contain no Instance flag, so GetEnumSeekForm runs
			// as a static factory with the arguments enum, filter and false.
			object frmSeek = seekType.InvokeMember(@"GetEnumSeekForm", invokeMethod, null, null, c1);

			// The field value is written only when ShowModal returns true. In any other case the
			// field keeps its old value.
			if ((frmSeek as IBaseMDForm).ShowModal())
			{
				System.Reflection.MethodInfo invoker = seekType.GetMethod(@"GetEnumCode");
				fld.Value = invoker.Invoke(frmSeek, null);
			};
		 	return false;
		}

		private string __DD330154(object sender, Welroren.MDA.Base.IRecContext e)
		{
			Welroren.MDA.Base.MDField fld = sender as Welroren.MDA.Base.MDField;
			Welroren.MDA.Base.RecEventContext rec = e as Welroren.MDA.Base.RecEventContext;
			// A stored value of 2 is kept only when the current culture offers a TaiwanCalendar.
			// For example, a stored 2 under a culture with no such calendar is formatted as type
			// 1, and any other value is passed through unchanged.
			int dateType = e[fld.ColumnName].AsInt;
			object retv = string.Empty;
			if (dateType == 2)
			{
				dateType = 1; /*先用公历显示,后面用特定方法转换. */
				foreach (Calendar cal in Application.CurrentCulture.OptionalCalendars)
				{
					if (cal is TaiwanCalendar)
					{
						dateType = 2;
						break;
					}
				}
			}

			// FormatValue writes its result into retv. If it returns false, the display text is an
			// empty string.
			if (fld.FormatValue(sender, rec.Row, ref retv, dateType))
				return retv as string;
			else
				return @"";
		}

		private bool __DD107591(object sender, object e)
		{
			System.Reflection.Assembly assembly = Welroren.MDA.Utils.TUtility.FindAssembly(@"MDA.Forms");
			// When the forms assembly cannot be found, the double-click does nothing.
			if (assembly == null)
				return false;
			Welroren.MDA.Base.IBaseMDForm frmIcon = Welroren.MDA.Utils.TUtility.CreateInstance(assembly, @"Welroren.MDA.Forms.BtnIcon") as Welroren.MDA.Base.IBaseMDForm;
			// SetSingleForm is invoked with no arguments before the form is shown.
			System.Reflection.MethodInfo invoker = frmIcon.GetType().GetMethod(@"SetSingleForm");
			invoker.Invoke(frmIcon, null);
			if (frmIcon != null)
				frmIcon.ShowModal();
			(frmIcon as System.IDisposable).Dispose();
			return false;
 		}

	} // endof class Option_SystemInfo__Table

	/// <summary>
	/// The factory ignores the host and builds a new socket on each call.
	/// </summary>
	public class F__107549 : Welroren.MDA.Base.BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Option_SystemInfo__Table();
		}
	}
} // endof namespace Welroren.MDA.Tools
