/*
 * A modal dialog for editing a template text held in a bound field, with member suggestions
 * triggered by typing. The constructors that take a table name seed the shared suggestion list
 * with that table's fields at level 1. Each '.' keypress takes the word before the caret and its
 * dot depth, finds or resolves its type, and appends that type's members one level deeper. It then
 * opens a TemplatePropertyForm over the list. Typing '#' after '<' or '@' after '%' reopens the
 * list at level 1. The list only grows while the dialog lives, and lookups go by name and level,
 * so the first entry with a given name and level wins.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
	/// <summary>
	/// Summary description for TemplateHelpForm.
	/// </summary>
	public class TemplateHelpForm : DevExpress.XtraEditors.XtraForm
	{
		#region 构造器
		/// <summary>
		/// 默认构造器
		/// </summary>
		public TemplateHelpForm()
		{
			InitializeComponent();
			_codeproperties = new CodePropertyList();
		}

		/// <summary>
		/// 带表明名构造器
		/// </summary>
		public TemplateHelpForm(string TableName)
		{
			InitializeComponent();
			_codeproperties = new CodePropertyList();
			AddFieldList(TableName,"",1);
		}

		/// <summary>
		/// 带表名和模板描述的构造函数
		/// </summary>
		/// <param name="TableName"></param>
		/// <param name="templateText"></param>
		public TemplateHelpForm(string TableName,string templateText)
		{
			InitializeComponent();
			_codeproperties = new CodePropertyList();
			CodeText.Text = templateText;
			AddFieldList(TableName,"",1);
		}
		#endregion

		public string GetContext
		{
			get
			{
				return CodeText.Text;
			}
		}
		#region 控制源代码格式
		/// <summary>
		/// Adds one RecField-typed entry per field of the table, tagged with the given level and
		/// parent name and with the field's reference table when it has one. Returns 1 if any field
		/// was added and -1 when the table is unknown or has no fields. No duplicate check is made
		/// here.
		/// </summary>
		private int AddFieldList(string tablename,string parentname,int level)
		{
			int intReturn=-1;
			TableDefine tempTable = TableDefine.GetByName(tablename,false);
			if(tempTable!=null)
			{
				Type fieldtype = typeof(RecField);
				foreach(FieldDefine temp in tempTable.Fields)
				{
					intReturn = 1;
					CodeProperty property = new CodeProperty();
					property.property_name = temp.Field_Name;
					property.property_fieldcaption = temp.Title;
					property.property_type = fieldtype;
					property.property_level = level;
					property.property_tablename = tablename;
					property.property_parentname = parentname;
					if(temp.RefTable!=null) property.property_reftablename = temp.RefTable.TableName;
					_codeproperties.Add(property);
				}
			}
			return intReturn;
		}


		/// <summary>
		/// Lists every public property of RecField one level below the given entry. The table and
		/// reference table are carried forward so that a member typed IRecContext and named Ref or
		/// Record can later open the referenced table's fields or the entry's own table's fields.
		/// </summary>
		private int AddRecFieldList(CodeProperty recfield)
		{
			int intReturn = -1;

			Type recfieldtype = typeof(RecField);

			PropertyInfo[] pf = recfieldtype.GetProperties();
			foreach(PropertyInfo temp in pf)
			{
				intReturn = 1;
				CodeProperty property = new CodeProperty();
				property.property_name = temp.Name;
				property.property_type = temp.PropertyType;
				property.property_level = recfield.property_level+1;
				property.property_tablename = recfield.property_tablename;
				property.property_reftablename = recfield.property_reftablename;
				property.property_parentname = recfield.property_name;
				//名称相同以第一个名称为准
				if(!_codeproperties.Contains(property)) _codeproperties.Add(property);
			}
			return intReturn;
		}

		/// <summary>
		/// Loads the assembly named on the entry and lists its public non-interface classes whose
		/// namespace equals the entry's property_typenamespace, one level below it. Assembly.Load
		/// throws on a name it cannot resolve.
		/// </summary>
		private int AddAssemblyList(CodeProperty recfield)
		{
			int intReturn =-1;
			Type t = recfield.property_type;
			string assblyname = recfield.property_assemblyname;
			Assembly CODE = Assembly.Load(assblyname);
			Type[] ts = CODE.GetTypes();
			foreach(Type temp in ts)
			{
				if(temp.Namespace==recfield.property_typenamespace && temp.IsPublic && temp.IsClass && !temp.IsInterface)
				{
					intReturn =1;
					CodeProperty property = new CodeProperty();
					property.property_name = temp.Name;
					property.property_type = temp;
					if(recfield!=null)
					{
						property.property_level = recfield.property_level+1;
						property.property_parentname = recfield.property_name;
					}
					//避免重复加载
					if(_codeproperties.IndexOf(property)<0)
						_codeproperties.Add(property);
				}
			}
			return intReturn;
		}

		/// <summary>
		/// For any other resolved type, only its public static properties are listed.
		/// </summary>
		private int AddOtherList(CodeProperty recfield)
		{
			int intReturn = -1;
			Type t = recfield.property_type;
			PropertyInfo[] pf = t.GetProperties(BindingFlags.Static|BindingFlags.Public);
			foreach(PropertyInfo temp in pf)
			{
				intReturn =1;
				CodeProperty property = new CodeProperty();
				property.property_name = temp.Name;
				property.property_type = temp.PropertyType;
				property.property_level = recfield.property_level+1;
				property.property_parentname = recfield.property_name;
				//名称相同以第一个名称为准
				if(!_codeproperties.Contains(property)) _codeproperties.Add(property);
			}
			return intReturn;
		}
		#endregion

		#region 编辑模板内容
		private TableDefine tabledef;
        /// <summary>
        /// Commits the active control's pending edit before the dialog opens, and disposes the
        /// dialog when it closes.
        /// </summary>
        public static bool EditField(TBindSource source, MDField field, string templatetablename)
        {
            WorkbenchService.ValidateActiveControl();
            using (TemplateHelpForm f = new TemplateHelpForm(templatetablename))
            {
                return f.Edit(source, field, templatetablename);
            }
        }
		/// <summary>
		/// Binds the editor to the field's column on the source, so typed text goes into the row.
		/// IsEdit is sampled first: on any result other than OK, the edit is cancelled only if the
		/// source was not already editing, so an edit the caller had begun survives.
		/// </summary>
		public bool Edit(TBindSource source,MDField field,string templatetablename)
		{
			bool temp = source.IsEdit();
			this.Text = field.Caption;
			CodeText.DataBindings.Add(new System.Windows.Forms.Binding("Text",source,field.ColumnName));
			tabledef = TableDefine.GetByName(templatetablename,true);
			this.ActiveControl = this.CodeText	;
			if(this.ShowDialog(WorkbenchService.ActiveMDForm.AsForm)!= DialogResult.OK)
			{
				if(!temp) source.CancelEdit();
				return false;
			}
			return true;
		}
		#endregion

		#region 事件处理
		private void CodeText_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes the dialog as cancelled, which Edit turns into a CancelEdit.
			if (e.KeyCode == Keys.Escape  ) 
			{
				this.DialogResult = DialogResult.Cancel;
			}
		}


		private void CodeText_KeyPress(object sender, KeyPressEventArgs e)
		{
			Point temppoint;
			int intl;
			if(e.KeyChar=='.')
			{
				// The popup is anchored one pixel right of the caret and one font height below it,
				// in screen coordinates.
				temppoint = CodeText.GetPositionFromCharIndex(CodeText.SelectionStart);
				temppoint.X = temppoint.X+1;
				temppoint.Y = temppoint.Y+Font.Height;
				temppoint = CodeText.PointToScreen(temppoint);
				intl = -1;
				// KeyPress runs before the '.' is inserted, so SelectionStart still sits just past
				// the word being completed.
				string propertyname = GetPropertyName(CodeText.SelectionStart,CodeText.Text);
				int levelnum = GetPointNums(CodeText.SelectionStart,CodeText.Text);
				// Tries the suggestion list by name and depth first; on a miss it falls back to
				// resolving the word as a type or assembly.
				CodeProperty codeproperty = GetCodeType(propertyname,levelnum);
				System.Type proeprtytype=null;
				if(codeproperty!=null)
					proeprtytype = codeproperty.property_type;
				else
				{
					codeproperty = new CodeProperty();
					string propertyfullname = GetPropertyFullName(CodeText.SelectionStart,CodeText.Text);
					proeprtytype = GetOtherType(propertyname,levelnum,propertyfullname,ref codeproperty);
					//处理按全名引用情况
					if(codeproperty!=null && propertyfullname.IndexOf(propertyname)>=0)
						codeproperty.property_typenamespace = propertyfullname;
				}
				// A member named Ref opens the referenced table's fields and one named Record
				// opens its own table's fields, one level deeper; any other IRecContext name adds
				// nothing.
				if(proeprtytype==typeof(IRecContext))
				{
					if(codeproperty.property_name=="Ref") 
						intl = AddFieldList(codeproperty.property_reftablename,codeproperty.property_name,codeproperty.property_level+1);
					else if(codeproperty.property_name=="Record")
						intl = AddFieldList(codeproperty.property_tablename,codeproperty.property_name,codeproperty.property_level+1);
				}
				else if(proeprtytype ==typeof(RecField))
				{
					intl = AddRecFieldList(codeproperty);
				}
				else if(proeprtytype ==typeof(Assembly))
					intl = AddAssemblyList(codeproperty);
				else if(proeprtytype != null)
					intl = AddOtherList(codeproperty);
				else intl = -1;
				// The popup opens only when something was added. Any previous popup is closed
				// first, and the new one gets the whole list with the level just below the
				// completed word.
				if(intl ==1)
				{
					if (aform != null) aform.Close();
					aform = new TemplatePropertyForm(temppoint);
					aform.SetPropertyList(_codeproperties,codeproperty.property_level+1);
					aform.TemplateEdit = CodeText;
					aform.Show(this.Owner);
					this.AddOwnedForm(aform);
				}
			}
			else if(e.KeyChar=='#' && CodeText.SelectionStart-1>=0 && CodeText.Text[CodeText.SelectionStart-1]=='<'
				|| e.KeyChar=='@' && CodeText.SelectionStart-1 >=0 && CodeText.Text[CodeText.SelectionStart-1]=='%')
			{
				temppoint = CodeText.GetPositionFromCharIndex(CodeText.SelectionStart);
				temppoint.X = temppoint.X+1;
				temppoint.Y = temppoint.Y+Font.Height;
				temppoint = CodeText.PointToScreen(temppoint);
				// Nothing is shown while the list is empty.
				if(_codeproperties.Count>0)
				{
					if (aform != null) aform.Close();
					aform = new TemplatePropertyForm(temppoint);
					aform.SetPropertyList(_codeproperties,1);
					aform.TemplateEdit = CodeText;
					aform.Show(this.Owner);
					this.AddOwnedForm(aform);
				}
			}
		}
		#endregion

		#region 处理原始格式
		/// <summary>
		/// Returns the first entry whose name and level match, ignoring table and type, or null.
		/// </summary>
		private CodeProperty GetCodeType(string propertyname,int level)
		{
			CodeProperty codetype = null;
			if(_codeproperties!=null)
				foreach(CodeProperty type in _codeproperties)
			{
				if(propertyname==type.property_name
					&& type.property_level==level)
				{
					codetype = type;
					break;
				}
			}
			return codetype;
		}

		/// <summary>
		/// Walks back from the caret to the nearest delimiter (line break, dot, '#', space, '&lt;',
		/// '&gt;', '=', '+' or '-') and returns the characters in between: 'a+Ref' with the caret
		/// at 5 gives 'Ref'. When the word is empty and the caret is past 0, the text from the
		/// start up to one character before the caret is returned instead: 'a.' with the caret at 2
		/// gives 'a'.
		/// </summary>
		private string GetPropertyName(int startindex,string codestr)
		{
			string tempstr ="";
			int endindex = 0;
			for(int i=startindex-1;i>=0;i--)
			{
			  if(codestr[i]=='\r' || codestr[i]=='\n' || codestr[i]=='.' || codestr[i]=='#' 
					|| codestr[i]==' ' || codestr[i]=='>' || codestr[i]=='<' 
					|| codestr[i]=='=' || codestr[i]=='+' || codestr[i]=='-')
				{
					endindex = i;
					break;
				}
				else  
					tempstr = codestr[i]+tempstr;
			}
			if(tempstr=="" && startindex>0)
			{
				tempstr = codestr.Substring(0,startindex-1);
				endindex=0;
			}
			return tempstr;
		}

		/// <summary>
		/// 取属性全名，为「Ref.ICMO.RowIndex.」之类形式，不包含最后一个“.”
		/// </summary>
		/// <param name="startindex"></param>
		/// <param name="codestr"></param>
		/// <returns></returns>
		private string GetPropertyFullName(int startindex,string codestr)
		{
			// Same backward scan as GetPropertyName, but dots are not delimiters, so 'x=Ref.ICMO'
			// with the caret at the end gives 'Ref.ICMO'.
			string tempstr ="";
			int endindex = 0;
			for(int i=startindex-1;i>=0;i--)
			{
			  if(codestr[i]=='\r' || codestr[i]=='\n' || codestr[i]=='#' 
					|| codestr[i]==' ' || codestr[i]=='>' || codestr[i]=='<' 
					|| codestr[i]=='=' || codestr[i]=='+' || codestr[i]=='-')
				{
					endindex = i;
					break;
				}
				else  
					tempstr = codestr[i]+tempstr;
			}
			if(tempstr=="" && startindex>0)
			{
				tempstr = codestr.Substring(0,startindex-1);
				endindex=0;
			}
			return tempstr;
		}

		/// <summary>
		/// Counts the dots before the caret, plus one, resetting to 1 at each line break or '&gt;'.
		/// 'Ref.Name' with the caret at the end gives 2, and 'a&gt;b.c' also gives 2. A word with
		/// no dot before it therefore matches the level-1 table fields.
		/// </summary>
		private int GetPointNums(int startindex,string codestr)
		{
			int tempint =1;
			for(int i=0;i<=startindex-1;i++)
			{
				if(codestr[i]=='.')
				{
					tempint ++;
				}
				else
				{
					if(codestr[i]=='\r' || codestr[i]=='\n' || codestr[i]=='>') tempint = 1;
				}
			}
			return tempint;
		}

		/// <summary>
		/// Tries Type.GetType on the bare word first, and a hit there leaves codeproperty unfilled.
		/// Otherwise it walks the loaded assemblies in order. An assembly whose simple name equals
		/// the word or the full dotted text makes the result typeof(Assembly), which is later
		/// expanded by AddAssemblyList. Any other assembly makes it try '&lt;assembly
		/// name&gt;.&lt;word&gt;' as a type name. The first hit fills in codeproperty's name, type,
		/// assembly name and level and stops the loop; with no hit it returns null.
		/// </summary>
		private Type GetOtherType(string typename,int level,string assemblyname,ref CodeProperty codeproperty)
		{
			AppDomain ap = AppDomain.CurrentDomain;
			Type tempType = null;

			tempType = Type.GetType(typename);
			string tempAssemblyname="";
			if(tempType==null)
			{
				foreach(Assembly temp in ap.GetAssemblies())
				{
					if(temp.GetName().Name ==typename )
					{
						tempType = typeof(Assembly);
						//当属性名正好等于文件名时
						tempAssemblyname=typename;
					}
					else if(temp.GetName().Name ==assemblyname)
					{
						tempType = typeof(Assembly);
						tempAssemblyname = assemblyname;
					}
					else
					{
						tempType = Type.GetType(temp.GetName().Name+'.'+typename);
						tempAssemblyname = typename;
					}
					if(tempType !=null)
					{	
						codeproperty.property_name = typename;
						codeproperty.property_type = tempType;
						codeproperty.property_assemblyname = tempAssemblyname;
						codeproperty.property_level= level;
						break;
					}
				}
			}
			return tempType;
		}
		#endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mdPanel1 = new Welroren.MDA.Forms.MDPanel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.CodeText = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.mdPanel1)).BeginInit();
            this.mdPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mdPanel1
            // 
            this.mdPanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mdPanel1.Controls.Add(this.button2);
            this.mdPanel1.Controls.Add(this.button1);
            this.mdPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mdPanel1.Location = new System.Drawing.Point(0, 234);
            this.mdPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.mdPanel1.Name = "mdPanel1";
            this.mdPanel1.Size = new System.Drawing.Size(470, 39);
            this.mdPanel1.TabIndex = 0;
            this.mdPanel1.Text = "mdPanel1";
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(383, 7);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(301, 7);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "确定";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // CodeText
            // 
            this.CodeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CodeText.Location = new System.Drawing.Point(0, 0);
            this.CodeText.Name = "CodeText";
            this.CodeText.Size = new System.Drawing.Size(470, 234);
            this.CodeText.TabIndex = 1;
            this.CodeText.Text = "";
            this.CodeText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CodeText_KeyDown);
            this.CodeText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CodeText_KeyPress);
            // 
            // TemplateHelpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 306);
            this.Controls.Add(this.CodeText);
            this.Controls.Add(this.mdPanel1);
            this.Name = "TemplateHelpForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参数值";
            ((System.ComponentModel.ISupportInitialize)(this.mdPanel1)).EndInit();
            this.mdPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private MDPanel mdPanel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private RichTextBox CodeText;
        private System.ComponentModel.IContainer components = null;

		#region 代码提示用到的变量
		/// <summary>
		/// Shared by every Add*List method and handed to each popup.
		/// </summary>
		private CodePropertyList _codeproperties;
		/// <summary>
		/// The suggestion popup shown last, closed and replaced whenever a new one opens.
		/// </summary>
		private TemplatePropertyForm aform;
		#endregion

    }
}
