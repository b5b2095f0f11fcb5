/*
 * Describes a form definition loaded from database records, with its own controls and commands
 * plus those inherited through an Ancestor_ID chain. The static Provider caches forms by ID and
 * name: DoLoadOne reads a form and its child rows, and DoLoadAll evicts stale entries by
 * timestamp. Merged control and command lists, the context menu and the entity are built lazily
 * into non-serialized fields. After deserialization these are rebuilt from the serialized self
 * lists and the ancestor on first access.
 */
namespace Welroren.MDA.Base
{
using System;using System.Collections.Generic;using System.Text;using Welroren.MDA.Utils;using System.Reflection;using DB=Welroren.MDA.Base.DBHelper;using System.Data;using System.Windows.Forms;using System.Runtime.Serialization;
[Serializable]
public  class FormDefine:BaseModalObject<int>,IDisposable,ISocketDefine
{
/// <summary>
/// Creates new, empty SelfControls and SelfCommands, so any children held before are dropped.
/// DoLoadOne fills them from later result sets, and it must do so after this call. OpenStyle_Code
/// is cast from a signed-byte column.
/// </summary>
public override void Load(IRecContext record){m_ID=record["Form_ID"].AsInt;Form_Name=record["Form_Name"].AsString;Form_Title=record["Form_Title"].AsString;OpenStyle_Code=(FormOpenStyle)record["OpenStyle_Code"].AsSByte;Path_ID=record["Path_ID"].AsInt;App_ID=record["App_ID"].AsInt;Entity_ID=record["Entity_ID"].AsInt;Icon_ID=record["Icon_ID"].AsInt;Ancestor_ID=record["Ancestor_ID"].AsInt;ContextMenuForm_ID=record["ContextMenuForm_ID"].AsInt;ContextMenu_ID=record["ContextMenu_ID"].AsInt;Class_ID=record["Class_ID"].AsInt;PluginLoader_ID=record["PluginLoader_ID"].AsInt;IsAbstract=record["IsAbstract"].AsBool;Timestamp=record["Timestamp"].AsTimestamp;SelfControls=new ControlDefineList(this);SelfCommands=new CommandDefineList(this);}
#region 属性
///<summary>
/// 系统默认工作台ID
///</summary>
public const int DefaultWorkBench_FormID=82;
public const int MainMenu_FormID=83;
public const int BASE_FormID=49;
public const int WorkbenchBase_FormID=55;
public  int Form_ID{get{ return m_ID; }}
private int _Icon_ID;
/// <summary>
/// 图标ID
/// </summary>
public  int Icon_ID{get{return _Icon_ID;}set{_Icon_ID=value;}}
private string _Form_Name;
public  string Form_Name{get{return _Form_Name;}private set{_Form_Name=value;}}
private string _Form_Title;
public  string Form_Title{get{return _Form_Title;}private set{_Form_Title=value;}}
private int _Entity_ID;
public  int Entity_ID{get{return _Entity_ID;}private set{_Entity_ID=value;}}
private long _Timestamp;
public override long Timestamp{get{return _Timestamp;}set{_Timestamp=value;}}
private int _PluginLoader_ID;
public  int PluginLoader_ID{get{return _PluginLoader_ID;}private set{_PluginLoader_ID=value;}}
private int _ContextMenu_ID;
public  int ContextMenu_ID{get{return _ContextMenu_ID;}private set{_ContextMenu_ID=value;}}
private int _ContextMenuForm_ID;
public  int ContextMenuForm_ID{get{return _ContextMenuForm_ID;}private set{_ContextMenuForm_ID=value;}}
private int _Path_ID;
public  int Path_ID{get{return _Path_ID;}private set{_Path_ID=value;}}
private int _Ancestor_ID;
public  int Ancestor_ID{get{return _Ancestor_ID;}private set{_Ancestor_ID=value;}}
private int _Class_ID;
public  int Class_ID{get{return _Class_ID;}private set{_Class_ID=value;}}
private bool _IsAbstract;
public  bool IsAbstract{get{return _IsAbstract;}private set{_IsAbstract=value;}}
private FormOpenStyle _OpenStyle_Code;
public  FormOpenStyle OpenStyle_Code{get{return _OpenStyle_Code;}private set{_OpenStyle_Code=value;}}
/// <summary>
/// Returns true only for Box and GridSeek. MDAChild, MDAMain, Modeless and any unlisted value give
/// false.
/// </summary>
public bool IsShowModel{get{switch(OpenStyle_Code){case FormOpenStyle.MDAChild:case FormOpenStyle.MDAMain:case FormOpenStyle.Modeless:return false;case FormOpenStyle.Box:case FormOpenStyle.GridSeek:return true;default:return false;}}}
#region Controls
/// <summary>
/// Not serialized, so a deserialized form rebuilds the merged list on first access to Controls.
/// </summary>
[NonSerialized]
private ControlDefineList _Controls;
private ControlDefineList _SelfControls;
public ControlDefineList SelfControls{get{return _SelfControls;}private set{_SelfControls=value;}}
/// <summary>
/// The merge reads Ancestor.Controls, which merges itself the same way, so the whole ancestor chain
/// is merged recursively.
/// </summary>
public  ControlDefineList Controls{get{if(_Controls==null){MergeControls();}return _Controls;}}
/// <summary>
/// _Controls is assigned before Sort because the comparator finds parents through the Controls
/// indexer; with the field still null, that lookup would start another merge. Parent IDs are passed
/// through merged.Translate only after sorting, so the sort uses the raw Parent_ID values.
/// </summary>
private void MergeControls(){var merged=new ControlDefineList(this);merged.Merge(SelfControls,(Ancestor==null)?null:Ancestor.Controls);_Controls=merged;merged.Sort(CompareControlByNo);foreach(var item in merged){item.Parent_ID=merged.Translate(item.Parent_ID);}}
#endregion
#region  ContextMenu
[NonSerialized]
private CommandDefine _ContextMenu;
/// <summary>
/// A zero ContextMenu_ID inherits the ancestor's menu, or gives null when there is no ancestor. A
/// nonzero ID is looked up once in ContextMenuForm_ID's commands and then cached.
/// </summary>
public  CommandDefine ContextMenu{get{if(ContextMenu_ID==0)return (Ancestor!=null)?Ancestor.ContextMenu:null;if(_ContextMenu==null) _ContextMenu=CommandDefine.GetByID(this.ContextMenuForm_ID,ContextMenu_ID,true);return _ContextMenu;}}
#endregion
#region Commands
[NonSerialized]
private CommandDefineList _Commands;
private CommandDefineList _SelfCommands;
    /// <summary>
    /// 只取出自身定义的命令
    /// </summary>
    public CommandDefineList SelfCommands{get{return _SelfCommands;}private set{_SelfCommands=value;}}
public  CommandDefineList Commands{get{if(_Commands==null){this.MergeCommands();}return _Commands;}}
/// <summary>
/// Appends clones of all direct children, bound to this form, before recursing into each child.
/// Every level under a parent is therefore listed before its grandchildren. A null child list ends
/// the recursion.
/// </summary>
private  void AddChildLink(List<CommandDefine> Links ,CommandDefine Parent){CommandDefineList Children=Parent.GetChildren();if(Children==null)return;  foreach(var item in Children){  Links.Add((CommandDefine)item.Clone(this));}foreach(var item in Children){AddChildLink(Links,item);}}
/// <summary>
/// Same pattern as MergeControls: _Commands is set before sorting for the comparator's parent
/// lookups. The comparator puts nulls first, then roots. Siblings are ordered by Command_No and
/// then by ID, and a parent comes before its own child. Other pairs are ordered by comparing their
/// parents recursively.
/// </summary>
private  void MergeCommands(){var merged=new CommandDefineList(this);merged.Merge(SelfCommands,(Ancestor==null)?null:Ancestor.Commands);_Commands=merged;merged.Sort(CompareCommandByNo);foreach(var item in merged){item.Parent_ID=merged.Translate(item.Parent_ID);}}
  /// <summary>
  /// 得到根Command集合。该链中包含继承所得的Command，但无Parent
  /// </summary>
  public  CommandDefineList GetRootCommands(){  CommandDefineList cmds=new CommandDefineList(this);  foreach(var item in Commands){   if(item.Parent_ID==0)cmds.Add(item);  }  return cmds;  }
  /// <summary>
  /// Skips command types 42 and 43 and roots, then keeps only items whose LinkCommand_ID is 0.
  /// </summary>
  public  CommandDefineList GetItemsNoLink(){CommandDefineList cmds=new CommandDefineList(this);  foreach(var item in Commands){   if((item.CommandType_ID==43)||(item.CommandType_ID==42))continue;   if((item.LinkCommand_ID==0)&&(item.Parent_ID!=0))cmds.Add(item);  }  return cmds;  }
  #endregion
#region 对象属性
  public  AppDefine App{get{return AppDefine.GetByID(this.App_ID,true);}}
private int _App_ID;
public  int App_ID{get{return _App_ID;}set{_App_ID=value;}}
  public  PathDefine Path{  get  {   return PathDefine.GetByID(this.Path_ID, true);  }  }
  /// <summary>
  /// Resolved through the provider on every call; the result is not cached.
  /// </summary>
  public  FormDefine Ancestor{get{if(Ancestor_ID==0)return null;return FormDefine.GetByID(Ancestor_ID, true);}}
/// <summary>
/// Example: with Class_ID 0 and Ancestor_ID 55, the ancestor's FormClass is returned, and that
/// search can go further up the chain. With both IDs 0 the getter throws.
/// </summary>
public  ClassDefine FormClass{get{if(Class_ID!=0)return ClassDefine.GetByID(Class_ID, true);if((Class_ID==0)&&(Ancestor_ID!=0))return Ancestor.FormClass;throw new MDAException("Form {0}(ID={1}) need have class",this.Form_Name,Form_ID);}}
public  ControlDefine ControlByID(int ControlID){  foreach(var item in Controls){ if(item.ID==ControlID)return item;}return null;}
public  ControlDefine ControlByName(string ControlName){return ControlByName(ControlName,true);}
/// <summary>
/// Matching ignores case, and the first match wins. When NeedExists is false a missing name yields
/// null instead of an exception.
/// </summary>
public  ControlDefine ControlByName(string ControlName,bool NeedExists){  foreach(var item in Controls)  {if(string.Compare(ControlName,item.Name,true)==0){ return item;}}if(NeedExists){ throw new MDAException("Form{0}中Control名称 {1} 不存在",this.Name,ControlName);}return null;}
public override void AfterLoad(){base.AfterLoad();}
    /// <summary>
    /// Runs after deserialization so that AfterLoad is applied to forms sent to the client.
    /// </summary>
    [OnDeserialized]
public void LoadDetail2Cache(StreamingContext context){
  //加载高速缓存，使得保存后的结果可以传到客户端
  this.AfterLoad();  }
[NonSerialized]
private EntityDefine _Entity;
/// <summary>
/// Entity_ID 0 gives null, and in that case no lookup is made.
/// </summary>
public  EntityDefine Entity{get{if((Entity_ID!=0)&&(_Entity==null)){ _Entity=EntityDefine.GetByID(Entity_ID, true);}return _Entity;}}
#endregion
#region 私有方法
///<summary>
/// 命令列表比较
///</summary>
private int CompareCommandByNo(CommandDefine t1,CommandDefine t2){int result=0;if((t1==null)&&(t2==null))result=0;else if((t1==null)&&t2!=null)result=-1;else if((t1!=null)&&(t2==null))result=1;else if(t1.Command_ID==t2.Command_ID) result=0;else if(t1.Parent_ID==t2.Parent_ID){result=t1.Command_No-t2.Command_No;if(result==0)result=t1.Command_ID-t2.Command_ID;}else {  if(t1.Parent_ID==0)result=-1;else if(t2.Parent_ID==0)result=1;else if(t1.Command_ID==t2.Parent_ID)result=-1;else if(t2.Command_ID==t1.Parent_ID)result=1;else{CommandDefine Parent1=Commands[t1.Parent_ID,false];CommandDefine Parent2=Commands[t2.Parent_ID,false];result=CompareCommandByNo(Parent1,Parent2);}}return result;}
///<summary>
/// 控件列表比较
///</summary>
private int CompareControlByNo(ControlDefine t1,ControlDefine t2){int result=0;if((t1==null)&&(t2==null))result=0;else if((t1==null)&&t2!=null)result=-1;else if((t1!=null)&&(t2==null))result=1;else if(t1.Control_ID==t2.Control_ID) result=0;else if(t1.Parent_ID==t2.Parent_ID){result=t1.Control_No-t2.Control_No;if(result==0)result=t1.Control_ID-t2.Control_ID;}else {  if(t1.Parent_ID==0)result=-1;else if(t2.Parent_ID==0)result=1;else if(t1.Control_ID==t2.Parent_ID)result=-1;else if(t2.Control_ID==t1.Parent_ID)result=1;else{ControlDefine Parent1=Controls[t1.Parent_ID,false];ControlDefine Parent2=Controls[t2.Parent_ID,false];result=CompareControlByNo(Parent1,Parent2);}}return result;}
#endregion
/// <summary>
/// No and Name are both aliases of Form_Name, so setting either renames the form.
/// </summary>
public override string No{get{return Form_Name;}set{Form_Name=value;}}
public override string Name{get{return Form_Name;}set{Form_Name=value;}}
public string Title{get{return Form_Title;}set{Form_Title=value;}}
#endregion
    /// <summary>
    /// Empty, so Dispose and cache eviction only drop the cache's reference.
    /// </summary>
    private void Clear(){}
	///<summary>
	/// 释放对象
	///</summary>
	public void Dispose(){
  this.Clear();
 		}
#region Helpers
/// <summary>
/// The assembly comes from the owning App's ClientDll_ID, and both lookups require the record to
/// exist.
/// </summary>
internal AssemblyDefine GetAssembly(){return  AssemblyDefine.GetByID(this.App.ClientDll_ID, true);  }
public override string ToString(){return string.Format("{0}({1})",Title,Name);}
#endregion
/// <summary>
/// Shared cache for all forms; DoLoadAll and DoLoadOne are its refresh and single-load callbacks.
/// </summary>
public static ModelObjectCollection<FormDefine> Provider=new ModelObjectCollection<FormDefine>(DoLoadAll,DoLoadOne);
    #region 方法
     public static void CheckCaches(){ }
/// <summary>
/// Without the flag, the ID or name must exist.
/// </summary>
public static FormDefine GetByID(int Form_ID){return Provider[Form_ID,true];}
  public static FormDefine GetByID(int Form_ID,bool checkExits){return Provider[Form_ID,checkExits];}
public static FormDefine GetByName(string FormName,bool checkExits){return Provider[FormName,checkExits];}
public static FormDefine GetByName(string FormName){return GetByName(FormName,true);}
    /// <summary>
    /// Takes the highest Timestamp among cached forms and returns when it is 0, which includes an
    /// empty cache. The doubled braces leave a literal {0} for DB.ExecuteTable's parameter. Each
    /// related table is queried for IDs changed after that timestamp.
    /// </summary>
    static private  void DoLoadAll(ModelObjectCollection<FormDefine> e){long ls_TimeStamp=0;foreach(var item in e.List.Values){if(ls_TimeStamp<item.Timestamp)ls_TimeStamp=item.Timestamp;}if(ls_TimeStamp==0)return;     var tmp=DBCacheService.GetConnnection(1,e.Define.RelatedTables);foreach(string table in e.Define.RelatedTables){DataTable changed=DB.ExecuteTable(tmp,string.Format(@"select {0} from {1} where Timestamp>{{0}}",e.Define.IDField_Name,table),new object[]{ls_TimeStamp});
    // Example: the cached maximum is 500 and a row has Timestamp 620. Its ID is cleared and
    // removed, so the next lookup reloads it through DoLoadOne.
    foreach(DataRow row in changed.Rows){ int ls_ID=TConvert.ToInt(row[0]); FormDefine dtm;if(e.List.TryGetValue(ls_ID,out dtm)){dtm.Clear();e.List.Remove(ls_ID);}  }}
}
/// <summary>
/// Reads three result sets in order: forms, then controls, then commands. A form already cached
/// under the same ID is cleared and replaced. Each child row is attached to its form by Form_ID.
/// AfterLoad runs on each new form only after all children are attached.
/// </summary>
static private  void DoLoadOne(ModelObjectFetchContext<FormDefine> e){var tmp=DBCacheService.GetConnnection(1,e.Provider.Define.RelatedTables);using(TDataReader reader=new TDataReader(DB.ExecuteReader(tmp,e.Provider.Define.LoadSQL,new string[]{"@ID"},new object[]{e.ID}))){List<FormDefine> FormList=new List<FormDefine>();   while(reader.Read()){FormDefine newRec=new FormDefine();newRec.Load(reader);   FormDefine rec2del;if(e.Provider.List.TryGetValue(newRec.ID,out rec2del))rec2del.Clear();e.Provider.List[newRec.ID]=newRec;FormList.Add(newRec);}FormDefine aForm=null;reader.NextResult();while(reader.Read()){ControlDefine newRec=new ControlDefine();newRec.Load(reader);  aForm=e.Provider.List[newRec.Form_ID];aForm.SelfControls.Add(newRec);}  reader.NextResult();while(reader.Read()){CommandDefine newRec=new CommandDefine();newRec.Load(reader);  aForm=e.Provider.List[newRec.Form_ID];  aForm.SelfCommands.Add(newRec);}  foreach(var item in FormList){item.AfterLoad();}}}
#endregion
/// <summary>
/// Always reports Form, whatever the record holds.
/// </summary>
public MDClassCode ClassCode{get{return MDClassCode.Form;}}
}
}
