/*
 * Opens a target form chosen by expressions. DoOpenForm checks Condition, evaluates FormName,
 * builds the form, runs BeforeOpen, shows the form as modal, MDI child or on-top, and then runs
 * AfterOpen. On-top forms are remembered per opening form, so closing the opener closes the
 * target, while a user closing the target only hides it. Dispose detaches these handlers, and
 * SecondForm keeps the last form built.
 */
using System;
using Welroren.MDA.Base;
using System.Windows.Forms;      
using System.Data;
using System.Collections.Generic;
using Welroren;
using Welroren.MDA.Utils;   

namespace Welroren.MDA.PlugIn
{
	/// <summary>
	/// Description of FormOpener.
	/// </summary>
	public class FormOpener<T>:IDisposable
	{
		
		IBaseMDForm SecondForm;
		
		Dictionary<Form,IBaseMDForm> onTopForms=new Dictionary<Form,IBaseMDForm>();
		
		
		IExpr<bool,T> condition;
		/// <summary>
		/// 条件
		/// </summary>
		public IExpr<bool,T> Condition
		{
			get { return condition; }
			private set { condition = value; }
		}
		
		IExpr<string,T> formName;
		/// <summary>
		/// 窗口名表达式或函数
		/// </summary>
		public IExpr<string,T> FormName
		{
			get { return formName; }
			private set { formName = value; }
		}

		IExpr<bool,FormOpenPluginContext> beforeOpen;
		/// <summary>
		/// Open 之前执行 
		/// </summary>
		public IExpr<bool,FormOpenPluginContext> BeforeOpen
		{
			get { return beforeOpen; }
			private set { beforeOpen = value; }
		}
		
		IExpr<bool,FormOpenPluginContext> afterOpen;
		/// <summary>
		/// Open 之后执行
		/// </summary>
		public IExpr<bool,FormOpenPluginContext> AfterOpen
		{
			get { return afterOpen; }
			private set { afterOpen = value; }
		}
		
		bool newForm;
		/// <summary>
		/// 强制开新窗口, 即使窗口已经存在了
		/// </summary>
		public bool NewForm
		{
			get { return newForm; }
			set { newForm = value; }
		}
		
		bool sameEntity;
		/// <summary>
		/// 表示目标窗口和当前窗口使用同一个实体( Entity )
		/// </summary>
		public bool SameEntity
		{
			get { return sameEntity; }
			set { sameEntity = value; }
		}
		
		
		FormOpenerOption option;
		/// <summary>
		/// 其他选项
		/// </summary>
		public FormOpenerOption Option
		{
			get { return option; }
			private set { option = value; }
		}
		
		public FormOpener(object sender, 
		                  IExpr<bool,T> Condition, 
		                  IExpr<string,T> FormName,
		                  IExpr<bool,FormOpenPluginContext> BeforeOpen,
		                  IExpr<bool,FormOpenPluginContext> AfterOpen,
		                  FormOpenerOption Option,
		                  bool SameEntity)
		{
			this.Condition=Condition;
			this.FormName=FormName;
			this.BeforeOpen=BeforeOpen;
			this.AfterOpen=AfterOpen;
			this.Option=Option;
			this.SameEntity=SameEntity;
		}
		
		public bool DoOpenForm(object sender,IBaseMDForm FirstForm,T context,out bool IsOpened)
		{
			// it's keep true while opening is finish
			IsOpened=false;
			
			// A missing Condition lets the open proceed; a false result returns false with
			// IsOpened still false.
			bool DoNext=(Condition==null || Condition.GetValue(sender,context));
			if(!DoNext) return false;
			
			string OpenName=FormName==null?null:FormName.GetValue(sender,context);
			if(OpenName!=null) OpenName=OpenName.Trim();
			// A null, empty or blank form name ends the call without opening anything.
			if(string.IsNullOrEmpty(OpenName)) return false;
			
			FormDefine define=FormDefine.GetByName(OpenName,true);
			
			TFormStyle TargetStyle=GetFormStyle(define);
			
			// NewForm is passed to Build inverted. SameEntity passes the first form's entity;
			// otherwise null is passed.
			SecondForm=FormService.Build(define,!NewForm,TargetStyle==TFormStyle.Modal,SameEntity?FirstForm.Entity:null);
			// A modal target with its own entity has that entity closed before it is shown.
			if(TargetStyle==TFormStyle.Modal && !SameEntity) SecondForm.Entity.Close();

			// create the context now for the before & after event
			FormOpenPluginContext PContext=new FormOpenPluginContext(FirstForm,SecondForm,context);

			// BeforeOpen returning false cancels the open before anything is shown, and IsOpened
			// stays false.
			if(BeforeOpen!=null && !BeforeOpen.GetValue(SecondForm,PContext))
			{
				return false;
			}
			
			// do open	
			IsOpened=true;
			// IsOpened is true from here on, even if the modal dialog returns false or the
			// pending-changes check stops the refresh.
			switch(TargetStyle)
			{
				case TFormStyle.Modal:
					if(!SecondForm.ShowModal()) return false;
					break;
				case TFormStyle.MDIChild:
					// A hidden MDI form is shown. A visible one is reused only after
					// CheckApplyUpdate passes, and is then requeried and brought to the front. If
					// the check fails, the method returns true without running AfterOpen.
					if(!(SecondForm.AsForm.Visible))
						SecondForm.ShowForm(TargetStyle);
					else
					{
						// 已经存在窗体

						// 检查修改
						if(!SecondForm.Entity.CheckApplyUpdate())
						{
							return true;
						}
						
						// refresh
						SecondForm.Entity.MTable.ReQuery();
						SecondForm.AsForm.Show();				
						SecondForm.AsForm.BringToFront();
					}
					break;
				case TFormStyle.OnTop:
					SecondForm.AsForm.TopMost=true;
					// Each opener form maps to one on-top target, and a later open from the same
					// opener replaces the entry. Handlers are removed before they are added, so
					// repeated opens do not attach them twice.
					onTopForms[FirstForm.AsForm]=SecondForm;
					FirstForm.AsForm.FormClosing-=AsForm_FormClosing1;
					FirstForm.AsForm.FormClosing+=AsForm_FormClosing1;
					FirstForm.AsForm.Activated-=AsForm_Activated;
					FirstForm.AsForm.Activated+=AsForm_Activated;		
					SecondForm.AsForm.FormClosing-=AsForm_FormClosing;
					SecondForm.AsForm.FormClosing+=AsForm_FormClosing;
					if(FirstForm.AsForm.IsMdiChild && !SecondForm.AsForm.Visible)
						SecondForm.AsForm.Show(FirstForm.AsForm); //7-30 增加这个句， 因为子窗体总是以前级窗体的父亲显示的
					if(FirstForm.AsForm.Modal) SecondForm.AsForm.Show(FirstForm.AsForm); //7-30 增加这个句， 因为子窗体总是以前级窗体的父亲显示的
					break;
			}
			
			if(AfterOpen!=null) AfterOpen.GetValue(SecondForm,PContext);

			return true;
		}

		private void AsForm_Activated(object sender, EventArgs e)
		{
		}

		private void AsForm_FormClosing1(object sender, FormClosingEventArgs e)
		{
			IBaseMDForm target;
			// Closing an opener also closes the on-top form mapped to it, if there is one.
			if(onTopForms.TryGetValue((Form)sender,out target)) target.CloseForm();
		}
		
		private void AsForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			switch (e.CloseReason)
			{
				case CloseReason.ApplicationExitCall:
					break;
				case CloseReason.FormOwnerClosing:
					break;
				case CloseReason.MdiFormClosing:
					break;
				case CloseReason.None:
					break;
				case CloseReason.TaskManagerClosing:
					break;
				case CloseReason.UserClosing:
					// When the user closes an on-top form, the close is cancelled and the form is
					// hidden, so it can be shown again; other close reasons proceed normally.
					e.Cancel=true;
					((Form)sender).Visible=false;
					break;
				case CloseReason.WindowsShutDown:
					break;
				default:
					break;
			}
		}
		
		
		/// <summary>
		/// 取得要打开的窗体模式
		/// </summary>
		private TFormStyle GetFormStyle(FormDefine define)
		{
			TFormStyle TargetStyle;
			
			// Flags are tested in the order ShowAutoForm, ShowModal, ShowMDI, ShowOnTop, and the
			// first set flag wins; with none set, the form's own style is used. Example:
			// ShowModal|ShowOnTop gives Modal.
			if((Option & FormOpenerOption.ShowAutoForm) == FormOpenerOption.ShowAutoForm)
			{
				TargetStyle=FormService.GetFormStyle(define);
			}
			else
			if((Option &FormOpenerOption.ShowModal) == FormOpenerOption.ShowModal)
			{
				TargetStyle=TFormStyle.Modal;
			}
			else
			if((Option &FormOpenerOption.ShowMDI) == FormOpenerOption.ShowMDI)
			{
				TargetStyle=TFormStyle.MDIChild;
			}
			else
			if((Option &FormOpenerOption.ShowOnTop) == FormOpenerOption.ShowOnTop)
			{
				TargetStyle=TFormStyle.OnTop;
			}
			else
			{
				TargetStyle=FormService.GetFormStyle(define);
			}
			
			// 当前活动窗口为模态窗口时, 只能以模态方式打开
			if(TargetStyle==TFormStyle.MDIChild && Form.ActiveForm!=null && Form.ActiveForm.Modal)
			{
				TargetStyle=TFormStyle.Modal;
			}
			
			return TargetStyle;
		}



		public void Dispose()
		{
			foreach(KeyValuePair<Form,IBaseMDForm> pair in onTopForms)
			{
				pair.Key.FormClosing-=AsForm_FormClosing1;
				pair.Key.Activated-=AsForm_Activated;
				pair.Value.AsForm.FormClosing-=AsForm_FormClosing;
			}
			onTopForms.Clear();
		}
		
	}
}
