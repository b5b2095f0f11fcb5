-- Model database (DB_ID 1, catalog MDA_Model): the metadata tables with the columns that the *Define Load methods
-- read, and the rows that the server start and a login need. Batches are separated by GO.
create table mdDB (DB_ID int primary key, DB_Name nvarchar(100), SectionType_Code int, Timestamp rowversion);
create table mdApp (App_ID int primary key, App_Name nvarchar(100), App_Title nvarchar(200), ClientDll_ID int, ServerDll_ID int, CommDll_ID int,
  WorkbenchForm_ID int, MainMenuForm_ID int, Vendor_UID uniqueidentifier, UUID uniqueidentifier, Timestamp rowversion);
create table mdVendor (Vendor_ID int primary key, Vendor_Name nvarchar(100), Vendor_Title nvarchar(200), Timestamp rowversion);
create table mdSoftware (Software_UID uniqueidentifier primary key, Software_Name nvarchar(100), Vendor_UID uniqueidentifier, Table_UID uniqueidentifier,
  Field_UID uniqueidentifier, FromRevision int, ToRevision int, IsLocked bit, Create_UserID int, Create_Time datetime, Modified_UserID int,
  Modified_Time datetime, Timestamp rowversion);
create table mdProvider (Provider_ID int primary key, Type_Name nvarchar(200), Table_Name nvarchar(100), IDField_Name nvarchar(100), IDType_Code tinyint,
  NameField_Name nvarchar(100), VerField_Name nvarchar(100), GroupField_Name nvarchar(100), LoadSize_Code tinyint, LoadSQL nvarchar(max), DB_ID int,
  Assembly_ID int, ClientCaches tinyint, ServerCaches tinyint, Timestamp rowversion);
create table mdTableCore (Table_ID int primary key, Table_Name nvarchar(100), KeyField_Name nvarchar(100), Timestamp rowversion);
create table mdTableCache (Table_ID int primary key, Table_Name nvarchar(100), TableType_Code int, DB_ID int, App_ID int, CacheType_Code int, Timestamp rowversion);
create table mdTable (Table_ID int primary key, Table_Name nvarchar(100), Table_Title nvarchar(200), SourceName nvarchar(200), TableType_Code int,
  DB_ID int, App_ID int, Path_ID int, Ancestor_ID int, IsAbstract bit, IsActive bit, IsHighVolumn bit, IsQueriable bit, RefForm_ID int,
  SelectForm_ID int, ClientPluginLoader_ID int, ServerPluginLoader_ID int, SqlWhere nvarchar(max), Timestamp rowversion);
create table mdField (Field_ID int primary key, Table_ID int, Field_No int, Field_Name nvarchar(100), Field_Title nvarchar(200), Category nvarchar(100),
  FieldSrc_Code int, Atom_ID int, StoreLen int, DecLen int, Enum_ID int, IsKeyFlag bit, IsVisible bit, IsNullable bit, IsUnique bit,
  IsSearchField bit, IsTitleField bit, IsUpdatable bit, IsQueriable bit, IsNeedSave bit, IsNeedLoad bit, IsDisplayZero bit, IsReserveField bit,
  IsExport bit, IsImport bit, IsActive bit, FieldFormatter_ID int, Replicate_Code int, MaxValue nvarchar(100), MinValue nvarchar(100),
  RegExpr_ID int, FieldOrder_Code int, DefaultExpr_ID int, DefaultValue nvarchar(200), SelectFieldName nvarchar(100), SelectExpr_ID int,
  SelectExpr nvarchar(max), RefTable_Code int, RefTable_ID int, RefField_ID int, ShowField_ID int, RefWhere nvarchar(max), Parent_ID int,
  LookupField_ID int, LookupType_Code tinyint, LastSourceName nvarchar(200), FieldRight_ID int, HintText nvarchar(max), Timestamp rowversion);
create table mdIndex (Index_ID int primary key, Table_ID int, Index_Name nvarchar(100), Field_Names nvarchar(400), IsUnique bit, Timestamp rowversion);
create table mdIndexField (IndexField_ID int primary key, Index_ID int, Table_ID int, Field_ID int, Timestamp rowversion);
create table mdTableInterface (TableInterface_ID int primary key, Table_ID int, FromTable_ID int, Timestamp rowversion);
create table mdTableInterfaceField (TableInterfaceField_ID int primary key, TableInterface_ID int, Table_ID int, Field_ID int, FromField_ID int, Timestamp rowversion);
create table mdFieldRef (AutoRec_ID int primary key, Table_ID int, Table_Name nvarchar(100), Field_ID int, Field_Name nvarchar(100), RefTable_ID int,
  RefField_ID int, Delete_Code int, IsRefAsUsed bit, Timestamp rowversion);
create table mdAtom (Atom_ID int primary key, Atom_Name nvarchar(100), Atom_Title nvarchar(200), HintText nvarchar(max), FieldType_Code smallint,
  Enum_ID int, StoreLen int, DecLen int, DefaultExpr_ID int, DefaultValue nvarchar(200), MaxValue nvarchar(100), MinValue nvarchar(100),
  RegExpr_ID int, FieldFormatter_ID int, Ancestor_ID int, IsActive bit, FieldRight_ID int, AtomGroup_ID int, App_ID int, ControlType_ID int,
  SubControlType_ID int, ClientPluginLoader_ID int, ServerPluginLoader_ID int, Timestamp rowversion);
create table mdAtomControl (AtomControl_ID int primary key, Atom_ID int, ControlType_ID int, SubControlType_ID int, Timestamp rowversion);
create table mdEnum (Enum_ID int primary key, EnumGroup_ID int, Enum_No nvarchar(100), Enum_Title nvarchar(200), HintText nvarchar(max), EnumClass_ID int,
  IsFlags bit, IsDynamic bit, IsAppend bit, Timestamp rowversion);
create table mdEnumItem (EnumItem_ID int primary key, Enum_ID int, EnumItem_Code int, EnumItem_Name nvarchar(100), EnumItem_Title nvarchar(200),
  PYShort nvarchar(50), HintText nvarchar(max), IsActive bit, Icon_ID int, Timestamp rowversion);
create table mdPath (Path_ID int primary key, Parent_ID int, TopParent_ID int, App_ID int, Path_Name nvarchar(100), Path_Title nvarchar(200),
  Short_Name nvarchar(100), Full_Name nvarchar(400), Tree_No nvarchar(100), TreeLevel int, Leaf_Flag bit, Timestamp rowversion);
create table mdString (String_ID int primary key, Path_ID int, String_Name nvarchar(100), String_Value nvarchar(max), Timestamp rowversion);
create table mdRegExpr (RegExpr_ID int primary key, RegExpr_Name nvarchar(100), RegExpr_Title nvarchar(200), RegExpr nvarchar(400), HintText nvarchar(max), Timestamp rowversion);
create table mdFieldRight (FieldRight_ID int primary key, FieldRight_Name nvarchar(100), FieldRight_Title nvarchar(200), FABits0 bigint, FABits1 bigint, Timestamp rowversion);
create table mdFieldFormatter (FieldFormatter_ID int primary key, FieldFormatter_Name nvarchar(100), FieldFormatter_Title nvarchar(200), Class_ID int,
  DisplayFormat nvarchar(100), EditFormat nvarchar(100), Timestamp rowversion);
create table mdEntity (Entity_ID int primary key, Entity_Name nvarchar(100), Entity_Title nvarchar(200), METable_ID int, Path_ID int, App_ID int,
  Ancestor_ID int, IsAbstract bit, ClientClass_ID int, ServerClass_ID int, ClientPluginLoader_ID int, ServerPluginLoader_ID int, Timestamp rowversion);
create table mdETable (ETable_ID int primary key, Entity_ID int, Table_ID int, ETable_Name nvarchar(100), ETable_Title nvarchar(200), MasterETable_ID int,
  MasterFieldMap nvarchar(400), Seq_No int, IsMainTable bit, IsActive bit, IsChgAsChildChg bit, IsDeleteable bit, IsInsertable bit, IsUpdateable bit,
  IsHighVolumn bit, IsQueriable bit, IsStrongRelation bit, Refresh_Code int, SqlWhere nvarchar(max), Timestamp rowversion);
create table mdEField (EField_ID int primary key, Entity_ID int, ETable_ID int, Table_ID int, Field_ID int, Field_No int, FieldOrder_Code int,
  DispLen int, IsUpdatable bit, IsVisible bit, Timestamp rowversion);
create table mdEntityInterface (EntityInterface_ID int primary key, Entity_ID int, FromEntity_ID int, Timestamp rowversion);
create table mdEntityInterfaceTable (EntityInterfaceTable_ID int primary key, EntityInterface_ID int, Entity_ID int, ETable_ID int, FromEntity_ID int,
  FromETable_ID int, Timestamp rowversion);
create table mdEntityInterfaceFunc (EntityInterfaceFunc_ID int primary key, EntityInterface_ID int, Entity_ID int, Function_ID int, FromEntity_ID int,
  FromFunction_ID int, Timestamp rowversion);
create table mdFunctionType (FuncType_ID int primary key, FuncType_Name nvarchar(100), FuncType_Title nvarchar(200), Category nvarchar(100),
  HintText nvarchar(max), IsUpdateFunc bit, IsTransaction bit, IsClientSide bit, IsServerSide bit, IsSaveFirst bit, Refresh_Code int,
  Context_Code int, Ancestor_ID int, App_ID int, ServerPluginLoader_ID int, ClientPluginLoader_ID int, Timestamp rowversion);
create table mdFunction (Function_ID int primary key, Entity_ID int, Function_No int, Function_Name nvarchar(100), Function_Title nvarchar(200),
  FuncType_ID int, ETable_ID int, HintText nvarchar(max), IsUpdateFunc bit, IsTransaction bit, IsClientSide bit, IsServerSide bit, IsSaveFirst bit,
  Refresh_Code int, Context_Code int, ParamSelect_Code int, ParamTable_ID int, Permission_ID int, IsActive bit, Timestamp rowversion);
create table mdForm (Form_ID int primary key, Form_Name nvarchar(100), Form_Title nvarchar(200), Entity_ID int, App_ID int, Path_ID int, Ancestor_ID int,
  IsAbstract bit, Class_ID int, PluginLoader_ID int, ContextMenuForm_ID int, ContextMenu_ID int, Icon_ID int, OpenStyle_Code int, Timestamp rowversion);
create table mdControl (Control_ID int primary key, Form_ID int, Parent_ID int, Control_No int, Control_Name nvarchar(100), Control_Title nvarchar(200),
  Control_UID uniqueidentifier, ControlType_ID int, Category nvarchar(100), ETable_ID int, Field_ID int, Function_ID int, Command_ID int,
  CommandForm_ID int, HintText nvarchar(max), IsActive bit, IsNative bit, Props nvarchar(max), Timestamp rowversion);
create table mdCommand (Command_ID int primary key, Form_ID int, Parent_ID int, Command_No int, Command_Name nvarchar(100), Command_Title nvarchar(200),
  CommandType_ID int, Function_ID int, LinkCommand_ID int, LinkForm_ID int, HintText nvarchar(max), Icon_ID int, IsActive bit, IsOnMenu bit,
  IsSeperate bit, HasChecking bit, IsAltDown bit, IsCtrlDown bit, IsShiftDown bit, ShortCutChar nvarchar(10), Timestamp rowversion);
create table mdControlType (ControlType_ID int primary key, ControlType_Name nvarchar(100), Ancestor_ID int, App_ID int, BuilderClass_ID int,
  PluginLoader_ID int, Icon_ID int, IsContainer bit, CanShowField bit, CanShowFunction bit, CanShowTable bit, Command_ID int, CommandForm_ID int,
  DefaultSubControlType_ID int, Timestamp rowversion);
create table mdCommandType (CommandType_ID int primary key, CommandType_Name nvarchar(100), App_ID int, BuilderClass_ID int, PluginLoader_ID int,
  Icon_ID int, IsContainer bit, HintText nvarchar(max), Timestamp rowversion);
create table mdMenu (Menu_ID int primary key, Parent_ID int, App_ID int, Menu_No int, Menu_Name nvarchar(100), Menu_Title nvarchar(200), Form_ID int,
  Command_ID int, Icon_ID int, IsActive bit, Timestamp rowversion);
create table mdIcon (Icon_ID int primary key, Icon_Name nvarchar(100), ImageBin varbinary(max), Timestamp rowversion);
create table mdFormView (FormView_ID int primary key, Form_ID int, Format varbinary(max), Timestamp rowversion);
create table mdAssembly (Assembly_ID int primary key, Assembly_Name nvarchar(100), Assembly_Title nvarchar(200), App_ID int, DllType_Code int,
  IsDynamic bit, Location_Code int, NameSpace nvarchar(200), UsingNameSpaces nvarchar(max), DesignDoc nvarchar(max),
  UUID uniqueidentifier, Timestamp rowversion);
create table mdAssemblyVersion (Assembly_ID int primary key, DeployVersion int, Deploy_Time datetime, RecVersion int, Timestamp rowversion);
create table mdClassType (ClassType_ID int primary key, ClassType_Name nvarchar(100), ClassType_Title nvarchar(200), InterfaceName nvarchar(200),
  HandleClass_ID int, DynamicDll_ID int, Expr_Code int, RefFields nvarchar(400), Timestamp rowversion);
create table mdAssemblyRef (AssemblyRef_ID int primary key, Assembly_ID int, RefAssembly_ID int, Timestamp rowversion);
create table mdClass (Class_ID int primary key, Assembly_ID int, ClassType_ID int, ClassName nvarchar(200), ClassTitle nvarchar(200), ScriptText nvarchar(max),
  Timestamp rowversion);
create table mdPartialCode (PartialCode_ID int primary key, Owner_ID int, MDClass_Code int, IsForClient bit, CodeText nvarchar(max), IsActive bit,
  Timestamp rowversion);
create table mdObject (MDObj_ID int primary key, Container_ID int, Obj_Name nvarchar(100), Container_Name nvarchar(100), Obj_Seq int, App_ID int,
  IsActive bit, Timestamp rowversion);
create table mdPluginType (PluginType_ID int primary key, PluginType_Name nvarchar(100), PluginType_Title nvarchar(200), MDClass_Code int, Interface_ID int,
  ClientClass_ID int, ServerClass_ID int, EditorEntity_ID int, HintText nvarchar(max), Timestamp rowversion);
create table mdPluginParamType (PluginParamType_ID int primary key, PluginParamType_Name nvarchar(100), Class_ID int, ContextType_ID int, ResultType_ID int,
  Expr_Code int, RefTable_ID int, RefField_ID int, RefWhere_ID int, Timestamp rowversion);
create table mdPluginTypeParam (PluginTypeParam_ID int primary key, PluginType_ID int, Param_No int, Param_Name nvarchar(100), PluginParamType_ID int,
  Enum_ID int, Default_Value nvarchar(max), Default_ValueText nvarchar(max), IsArray bit, IsNullable bit, IsForClient bit, IsForServer bit,
  RefTable_ID int, RefField_ID int, RefWhere nvarchar(max), RefWhere_ID int, HintText nvarchar(max), Timestamp rowversion);
create table mdPluginHost (Obj_ID int primary key, MDClass_Code int, Obj_Name nvarchar(100), ClientPluginLoader_ID int, ServerPluginLoader_ID int,
  App_ID int, Timestamp rowversion);
create table mdPlugin (Plugin_ID int primary key, Owner_ID int, Plugin_Title nvarchar(200), MDClass_Code int, Seq_No int, PluginType_ID int,
  IsDebug bit, IsDebugParam bit, IsStaticBuild bit, Replace_Code int, Debugger_ID int, IsActive bit, Timestamp rowversion);
create table mdPluginParam (PluginParam_ID int primary key, Plugin_ID int, PluginTypeParam_ID int, ParamValue nvarchar(max), ArrayIndex int,
  IsConstValue bit, TreeLevel int, Parent_ID int, ParamExpr_ID int, Timestamp rowversion);
create table mdUser (User_ID int primary key, User_No nvarchar(50), User_Name nvarchar(100), Password nvarchar(100), IsActive bit, Timestamp rowversion);
create table mymda_ID (Section_ID int primary key, NextID int not null);
create table mdReportFmt (ReportFmt_ID int primary key, Form_ID int, ReportFmt_Title nvarchar(200), ReportFmt varbinary(max), ReportKind_Code int,
  PrintFilter nvarchar(max), RowPerPage int, PrintCurrentRow bit, Timestamp rowversion);
GO
-- databases: model (1), user (10), business (11); apps: the system ones and MyApp (10, the default)
insert into mdDB (DB_ID, DB_Name, SectionType_Code) values (1, 'MDA_Model', 9), (10, 'MDA_User', 0), (11, 'MDA_Data', 1);
insert into mdApp (App_ID, App_Name, App_Title, ClientDll_ID, ServerDll_ID, CommDll_ID, WorkbenchForm_ID, MainMenuForm_ID) values
  (1, 'MDAEngine', 'MDA Engine', 0, 0, 0, 0, 0), (2, 'MDABase', 'MDA Base', 0, 21, 0, 0, 0), (3, 'MDASupport', 'MDA Support', 0, 31, 0, 0, 0),
  (9, 'MDAStudio', 'MDA Studio', 0, 0, 0, 0, 0), (10, 'MyApp', 'MyApp', 0, 0, 0, 0, 0);
-- the providers of the model objects; LoadSQL runs on the SQLite cache of the model database
insert into mdProvider (Provider_ID, Type_Name, Table_Name, IDField_Name, IDType_Code, NameField_Name, LoadSize_Code, LoadSQL, DB_ID, Assembly_ID, ClientCaches, ServerCaches) values
  (1, 'Welroren.MDA.Base.ProviderDefine', 'mdProvider', 'Provider_ID', 3, 'Type_Name', 1, null, 1, 0, 1, 1),
  (10, 'Welroren.MDA.Base.TableDefine', 'mdTable', 'Table_ID', 3, 'Table_Name', 3,
   'select * from mdTable where Table_ID in (@ID); select * from mdField where Table_ID in (@ID) order by Table_ID, Field_No; select * from mdIndex where Table_ID in (@ID); select * from mdIndexField where Table_ID in (@ID); select * from mdTableInterface where Table_ID in (@ID); select * from mdTableInterfaceField where Table_ID in (@ID)', 1, 0, 1, 1),
  (11, 'Welroren.MDA.Base.EntityDefine', 'mdEntity', 'Entity_ID', 3, 'Entity_Name', 3,
   'select * from mdEntity where Entity_ID in (@ID); select * from mdETable where Entity_ID in (@ID) order by Entity_ID, Seq_No; select * from mdFunction where Entity_ID in (@ID) order by Entity_ID, Function_No; select * from mdEntityInterface where Entity_ID in (@ID); select * from mdEntityInterfaceTable where Entity_ID in (@ID); select * from mdEntityInterfaceFunc where Entity_ID in (@ID)', 1, 0, 1, 1),
  (12, 'Welroren.MDA.Base.AtomDefine', 'mdAtom', 'Atom_ID', 3, 'Atom_Name', 1,
   'select * from mdAtom where Atom_ID in (@ID); select * from mdAtomControl where Atom_ID in (@ID)', 1, 0, 1, 1),
  (13, 'Welroren.MDA.Base.FuncTypeDefine', 'mdFunctionType', 'FuncType_ID', 3, 'FuncType_Name', 1, null, 1, 0, 1, 1),
  (14, 'Welroren.MDA.Base.FormDefine', 'mdForm', 'Form_ID', 3, 'Form_Name', 3,
   'select * from mdForm where Form_ID in (@ID); select * from mdControl where Form_ID in (@ID) order by Form_ID, Control_No; select * from mdCommand where Form_ID in (@ID) order by Form_ID, Command_No', 1, 0, 1, 1),
  (15, 'Welroren.MDA.Base.AssemblyDefine', 'mdAssembly', 'Assembly_ID', 3, 'Assembly_Name', 1,
   'select * from mdAssembly where Assembly_ID in (@ID); select Assembly_ID, RefAssembly_ID from mdAssemblyRef where Assembly_ID in (@ID)', 1, 0, 1, 1),
  (16, 'Welroren.MDA.Base.AssemblyVersionDefine', 'mdAssemblyVersion', 'Assembly_ID', 3, null, 1, null, 1, 0, 1, 1),
  (17, 'Welroren.MDA.Base.ClassTypeDefine', 'mdClassType', 'ClassType_ID', 3, 'ClassType_Name', 1, null, 1, 0, 1, 1),
  (18, 'Welroren.MDA.Base.ControlTypeDefine', 'mdControlType', 'ControlType_ID', 3, 'ControlType_Name', 1, null, 1, 0, 1, 1),
  (19, 'Welroren.MDA.Base.CommandTypeDefine', 'mdCommandType', 'CommandType_ID', 3, 'CommandType_Name', 1, null, 1, 0, 1, 1),
  (20, 'Welroren.MDA.Base.PluginTypeDefine', 'mdPluginType', 'PluginType_ID', 3, 'PluginType_Name', 1, null, 1, 0, 1, 1),
  (21, 'Welroren.MDA.Base.EnumDefine', 'mdEnum', 'Enum_ID', 3, 'Enum_No', 1,
   'select * from mdEnum where Enum_ID in (@ID); select * from mdEnumItem where Enum_ID in (@ID) order by Enum_ID, EnumItem_Code', 1, 0, 1, 1),
  (22, 'Welroren.MDA.Base.PathDefine', 'mdPath', 'Path_ID', 3, 'Path_Name', 1, null, 1, 0, 1, 1),
  (23, 'Welroren.MDA.Base.StringDefine', 'mdString', 'String_ID', 3, 'String_Name', 1, null, 1, 0, 1, 1),
  (24, 'Welroren.MDA.Base.RegExprDefine', 'mdRegExpr', 'RegExpr_ID', 3, 'RegExpr_Name', 1, null, 1, 0, 1, 1),
  (25, 'Welroren.MDA.Base.FieldRightDefine', 'mdFieldRight', 'FieldRight_ID', 3, 'FieldRight_Name', 1, null, 1, 0, 1, 1),
  (26, 'Welroren.MDA.Base.FieldFormatterDefine', 'mdFieldFormatter', 'FieldFormatter_ID', 3, 'FieldFormatter_Name', 1, null, 1, 0, 1, 1),
  (27, 'Welroren.MDA.Base.PluginParamTypeDefine', 'mdPluginParamType', 'PluginParamType_ID', 3, 'PluginParamType_Name', 1, null, 1, 0, 1, 1);
-- the model tables: first-level tables are copied whole into the SQLite caches (they stand in Templates/Cache.db3)
insert into mdTableCore (Table_ID, Table_Name, KeyField_Name) values
  (1, 'mdApp', 'App_ID'), (2, 'mdProvider', 'Provider_ID'), (3, 'mdTableCore', 'Table_ID'), (4, 'mdTableCache', 'Table_ID'), (5, 'mdTable', 'Table_ID'),
  (6, 'mdField', 'Field_ID'), (7, 'mdAtom', 'Atom_ID'), (8, 'mdAtomControl', 'AtomControl_ID'), (9, 'mdIndex', 'Index_ID'), (10, 'mdIndexField', 'IndexField_ID'),
  (11, 'mdTableInterface', 'TableInterface_ID'), (12, 'mdTableInterfaceField', 'TableInterfaceField_ID'), (13, 'mdEntity', 'Entity_ID'),
  (14, 'mdETable', 'ETable_ID'), (15, 'mdFunction', 'Function_ID'), (16, 'mdEntityInterface', 'EntityInterface_ID'),
  (17, 'mdEntityInterfaceTable', 'EntityInterfaceTable_ID'), (18, 'mdEntityInterfaceFunc', 'EntityInterfaceFunc_ID'), (19, 'mdFunctionType', 'FuncType_ID'),
  (20, 'mdForm', 'Form_ID'), (21, 'mdControl', 'Control_ID'), (22, 'mdCommand', 'Command_ID'), (23, 'mdAssembly', 'Assembly_ID'), (24, 'mdClass', 'Class_ID'),
  (25, 'mdAssemblyVersion', 'Assembly_ID'), (26, 'mdClassType', 'ClassType_ID'), (27, 'mdControlType', 'ControlType_ID'), (28, 'mdCommandType', 'CommandType_ID'),
  (29, 'mdPluginType', 'PluginType_ID'), (30, 'mdEnum', 'Enum_ID'), (31, 'mdEnumItem', 'EnumItem_ID'), (32, 'mdPath', 'Path_ID'), (33, 'mdString', 'String_ID'),
  (34, 'mdRegExpr', 'RegExpr_ID'), (35, 'mdFieldRight', 'FieldRight_ID'), (36, 'mdFieldFormatter', 'FieldFormatter_ID'), (37, 'mdPluginHost', 'Obj_ID'),
  (38, 'mdPlugin', 'Plugin_ID'), (39, 'mdPluginParam', 'PluginParam_ID'), (40, 'mdMenu', 'Menu_ID'), (41, 'mdFieldRef', 'AutoRec_ID'), (42, 'mdEField', 'EField_ID'),
  (43, 'mdAssemblyRef', 'AssemblyRef_ID'), (44, 'mdPluginParamType', 'PluginParamType_ID'),
  (45, 'mdPartialCode', 'PartialCode_ID'), (46, 'mdObject', 'MDObj_ID'), (47, 'mdUser', 'User_ID');
insert into mdTableCache (Table_ID, Table_Name, TableType_Code, DB_ID, App_ID, CacheType_Code) select Table_ID, Table_Name, 0, 1, 2, 1 from mdTableCore;
-- atoms: 17 the base id atom, 263 the timestamp atom
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID) values
  (17, 'ID', 'ID', 1, 4, 0, 0, 1, 2), (18, 'Name', 'Name', 2, 100, 0, 0, 1, 2), (19, 'Title', 'Title', 2, 200, 0, 0, 1, 2),
  (20, 'DateTime', 'DateTime', 11, 8, 0, 0, 1, 2), (21, 'Flag', 'Flag', 8, 1, 0, 0, 1, 2), (22, 'Guid', 'Guid', 41, 16, 0, 0, 1, 2),
  (263, 'Timestamp', 'Timestamp', 42, 8, 0, 0, 1, 2);
-- the engine's own libraries MDA.Utils and MDA.Base (AssemblyDefine.MDABaseAssemblyID 3), static, in the server folder, and the runtime
-- classes of the entities
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace) values
  (1, 'MDA.Utils', 'MDA Utils', 1, 2, 0, 8, 'Welroren.MDA.Utils'), (3, 'MDA.Base', 'MDA Base', 2, 2, 0, 8, 'Welroren.MDA.Base');
-- the server libraries of MDABase (app 2) and MDASupport (app 3): built on the server from the model (SocketProvider and socket classes)
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace, UsingNameSpaces) values
  (21, 'MDA.Base.Server', 'MDA Base server', 2, 3, 1, 16, 'MDA.Base.Server', 'System;Welroren.MDA.Utils;Welroren.MDA.Base'),
  (31, 'MDA.Support.Server', 'MDA Support server', 3, 3, 1, 16, 'MDA.Support', 'System;Welroren.MDA.Utils;Welroren.MDA.Base');
insert into mdAssemblyVersion (Assembly_ID, DeployVersion, RecVersion) values (21, 1, 1), (31, 1, 1);
-- System (2) from the GAC: the socket classes derive from types that implement its interfaces
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace) values
  (2, 'System', 'System', 1, 2, 0, 1, 'System');
insert into mdAssemblyRef (AssemblyRef_ID, Assembly_ID, RefAssembly_ID) values (1, 21, 1), (2, 21, 3), (3, 31, 1), (4, 31, 3), (5, 21, 2), (6, 31, 2);
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (301, 3, 2, 'MDEntityServer', 'Entity server'), (302, 3, 3, 'MDEntityClient', 'Entity client'),
  (303, 3, 11, 'DataFetcherFromDB', 'Fetches the rows of a table adapter from its database');
-- the abstract base table (61 BaseAbstractTable, the host of the socket registered as 61/29439) that the system tables inherit:
-- its plugin DataFetcherFromDB reads the rows of every table adapter on the server
insert into mdPluginType (PluginType_ID, PluginType_Name, PluginType_Title, MDClass_Code, Interface_ID, ClientClass_ID, ServerClass_ID, EditorEntity_ID) values
  (1, 'DataFetcherFromDB', 'Data fetcher from the database', 7, 0, 0, 303, 0);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (61, 7, 'BaseAbstractTable', 0, 0, 2, 29439);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (61, 61, 'BaseAbstractTable', 'BaseAbstractTable', 0, 2, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (1, 61, 'Rows from the database', 7, 100, 1, 0, 0, 1, 1, 0, 1);
-- the system entities that the server builds: mymda_Session_Manager (Login, Logout) and mymda_AppEnv, with their tables in the user database
insert into mdFunctionType (FuncType_ID, FuncType_Name, FuncType_Title, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, Ancestor_ID, App_ID) values
  (1, 'ServerFunction', 'Server function', 0, 0, 0, 1, 0, 0, 0, 0, 2);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (61, 'BaseAbstractTable', 'Base table', null, 0, 0, 2, 0, 0, 1, 1, 0, 0, 29439);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (278851, 'mymda_Session', 'Sessions', 'mymda_Session', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (16277, 'mymda_AppEnv', 'Application environment', 'mymda_AppEnv', 0, 10, 3, 0, 61, 0, 1, 0, 0),
  (278870, 'mymda_Section', 'Sections', 'mymda_Section', 0, 10, 3, 0, 61, 0, 1, 0, 0);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (278852, 278851, 1, 'Session_ID', 'Session', 0, 22, 16, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Session_ID'),
  (278853, 278851, 2, 'User_ID', 'User', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'User_ID'),
  (278854, 278851, 3, 'Section_ID', 'Section', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Section_ID'),
  (278855, 278851, 4, 'ComputerName', 'Computer', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'ComputerName'),
  (278856, 278851, 5, 'Login_Time', 'Login time', 0, 20, 8, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Login_Time'),
  (278857, 278851, 6, 'Logout_Time', 'Logout time', 0, 20, 8, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Logout_Time'),
  (278858, 278851, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp'),
  (16278, 16277, 1, 'AppEnv_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'AppEnv_ID'),
  (16279, 16277, 2, 'AppEnv_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'AppEnv_Name'),
  (16280, 16277, 3, 'AppEnv_Value', 'Value', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'AppEnv_Value'),
  (16281, 16277, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp'),
  (278871, 278870, 1, 'Section_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (278872, 278870, 2, 'Section_Name', 'Name', 0, 18, 50, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Section_Name'),
  (278873, 278870, 3, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp');
-- the user-database tables that the caches keep (LoginServer.GetSections reads mymda_Section through DBCacheService)
insert into mdTableCache (Table_ID, Table_Name, TableType_Code, DB_ID, App_ID, CacheType_Code) values (278870, 'mymda_Section', 0, 10, 3, 1);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (278850, 'mymda_Session_Manager', 'Session manager', 278859, 0, 3, 0, 0, 302, 301, 0, 0, 45858),
  (16276, 'mymda_AppEnv', 'Application environment', 16282, 0, 3, 0, 0, 302, 301, 0, 0, 44301);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, Refresh_Code) values
  (278859, 278850, 278851, 'mymda_Session', 'Sessions', 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (16282, 16276, 16277, 'mymda_AppEnv', 'Application environment', 0, 1, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (278860, 278850, 1, 'Login', 'Login', 1, 278859, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (278861, 278850, 2, 'Logout', 'Logout', 1, 278859, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1);
-- the report formats of the forms (mdReportFmt, model database) and each user's preferred format of a form
-- (mymda_ReportFmtPrefer, user database), read and written by MDA.Report; a form over mymda_AppEnv to print
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID) values
  (264, 'Binary', 'Binary', 40, 0, 0, 0, 1, 2), (265, 'Memo', 'Memo', 3, 0, 0, 0, 1, 2), (267, 'Integer', 'Integer', 5, 4, 0, 0, 1, 2);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (293280, 'mdReportFmt', 'Report formats', 'mdReportFmt', 0, 1, 3, 0, 61, 0, 1, 0, 1),
  (278880, 'mymda_ReportFmtPrefer', 'Preferred report formats', 'mymda_ReportFmtPrefer', 0, 10, 3, 0, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (293281, 293280, 1, 'ReportFmt_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ReportFmt_ID'),
  (293282, 293280, 2, 'Form_ID', 'Form', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Form_ID'),
  (293283, 293280, 3, 'ReportFmt_Title', 'Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'ReportFmt_Title'),
  (293284, 293280, 4, 'ReportFmt', 'Format', 0, 264, 0, 0, 0, 0, 1, 1, 0, 1, 1, 1, 'ReportFmt'),
  (293285, 293280, 5, 'ReportKind_Code', 'Kind', 0, 267, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'ReportKind_Code'),
  (293286, 293280, 6, 'PrintFilter', 'Print filter', 0, 265, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'PrintFilter'),
  (293287, 293280, 7, 'RowPerPage', 'Rows a page', 0, 267, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'RowPerPage'),
  (293288, 293280, 8, 'PrintCurrentRow', 'Current row only', 0, 21, 1, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'PrintCurrentRow'),
  (293289, 293280, 9, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp'),
  (278881, 278880, 1, 'User_ID', 'User', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (278882, 278880, 2, 'Form_ID', 'Form', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID'),
  (278883, 278880, 3, 'ReportFmt_ID', 'Report format', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'ReportFmt_ID'),
  (278884, 278880, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp');
-- the base entity (EntityDefine.BASE_Entity_ID 115, socket 115/29743) of the entities built from a table
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (115, 'BaseAbstractEntity', 'Base entity', 0, 0, 2, 0, 1, 302, 301, 0, 0, 29743);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (16283, 'mymda_AppEnv', 'Application environment', 16276, 3, 0, 0, 0, 0, 0, 0, 0, 0, 0);
-- the developer account of the administrator
insert into mdUser (User_ID, User_No, User_Name, Password, IsActive) values (1, 'admin', 'Administrator', 'admin', 1);
-- new ids start above the ids that the seed and the socket registrations use
insert into mymda_ID (Section_ID, NextID) values (1, 3000000), (2, 3000000), (3, 3000000), (9, 3000000), (10, 3000000);
-- MyApp (app 10, folders 019+020, issue 13): the model of the sample application. The tables and entities keep the host ids
-- and timestamps that MyApp's SocketProvider registers; the other rows take ids 10900001-10900999.
-- its server library, built on the server from the model (SocketProvider of the hosts of app 10)
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace, UsingNameSpaces) values
  (10900001, 'MyApp.Server', 'MyApp server', 10, 3, 1, 16, 'MyApp.Server', 'System;Welroren.MDA.Utils;Welroren.MDA.Base');
insert into mdAssemblyVersion (Assembly_ID, DeployVersion, RecVersion) values (10900001, 1, 1);
insert into mdAssemblyRef (AssemblyRef_ID, Assembly_ID, RefAssembly_ID) values (10900002, 10900001, 1), (10900003, 10900001, 3), (10900004, 10900001, 2);
update mdApp set ServerDll_ID = 10900001 where App_ID = 10;
-- the designer's new ids of app 10 start above MyApp's own ids
update mymda_ID set NextID = 11000000 where Section_ID = 10;
-- the rows of every table adapter reach the database through the plugin DataUpdatorEx_ToDB on the abstract base table
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (10900011, 3, 11, 'DataUpdatorEx_ToDB', 'Writes the rows of a table adapter to its database');
insert into mdPluginType (PluginType_ID, PluginType_Name, PluginType_Title, MDClass_Code, Interface_ID, ClientClass_ID, ServerClass_ID, EditorEntity_ID) values
  (10900012, 'DataUpdatorEx_ToDB', 'Data updater to the database', 7, 0, 0, 10900011, 0);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (10900013, 61, 'Rows to the database', 7, 110, 10900012, 0, 0, 1, 1, 0, 1);
-- atoms of the amounts and quantities
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID) values
  (10900021, 'Money', 'Money', 20, 18, 2, 0, 1, 10), (10900022, 'Quantity', 'Quantity', 32, 18, 2, 0, 1, 10);
-- the tables that the entities edit, over the business tables of MDA_Data (DB 11), inheriting the abstract base table
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (10000271, 'OrderBills_Edit', 'Order bills', 'OrderBills', 0, 11, 10, 0, 61, 0, 1, 0, 1, 46127),
  (10000273, 'OrderDetails_Edit', 'Order details', 'OrderDetails', 0, 11, 10, 0, 61, 0, 1, 0, 1, 90017),
  (10000144, 'ProductGroups_Edit', 'Product groups', 'ProductGroups', 0, 11, 10, 0, 61, 0, 1, 0, 1, 86002),
  (10000062, 'Products_Edit', 'Products', 'Products', 0, 11, 10, 0, 61, 0, 1, 0, 1, 86012),
  (3000022, 'Sample1', 'Sample 1', 'Sample1', 0, 11, 10, 0, 61, 0, 1, 0, 1, 46118);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (10900101, 10000271, 1, 'ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ID'),
  (10900102, 10000271, 2, 'BillNo', 'Bill no', 0, 18, 50, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'BillNo'),
  (10900103, 10000271, 3, 'Amount', 'Amount', 0, 10900021, 18, 2, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Amount'),
  (10900104, 10000271, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (10900111, 10000273, 1, 'ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ID'),
  (10900112, 10000273, 2, 'OrderBillID', 'Order bill', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderBillID'),
  (10900113, 10000273, 3, 'ProductID', 'Product', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ProductID'),
  (10900114, 10000273, 4, 'Price', 'Price', 0, 10900021, 18, 2, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Price'),
  (10900115, 10000273, 5, 'Quatity', 'Quantity', 0, 10900022, 18, 2, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Quatity'),
  (10900116, 10000273, 6, 'SubTotal', 'Subtotal', 0, 10900021, 18, 2, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SubTotal'),
  (10900117, 10000273, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (10900121, 10000144, 1, 'ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ID'),
  (10900122, 10000144, 2, 'Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Name'),
  (10900123, 10000144, 3, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (10900131, 10000062, 1, 'ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ID'),
  (10900132, 10000062, 2, 'ProductGroupID', 'Product group', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ProductGroupID'),
  (10900133, 10000062, 3, 'Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Name'),
  (10900134, 10000062, 4, 'Price', 'Price', 0, 10900021, 18, 2, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Price'),
  (10900135, 10000062, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (10900141, 3000022, 1, 'ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ID'),
  (10900142, 3000022, 2, 'Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Name'),
  (10900143, 3000022, 3, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
-- the entities: an order bill with its details (detail under master by OrderBillID), product groups with their products (the
-- socket's TableRelatedControlorPlugin keeps the products under the current group), and Sample1
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (10000274, 'OrderBills_Edit', 'Order bills', 10900201, 0, 10, 0, 0, 302, 301, 0, 0, 46044),
  (10000064, 'Products_Edit', 'Products', 10900203, 0, 10, 0, 0, 302, 301, 0, 0, 46042),
  (3000111, 'Sample1', 'Sample 1', 10900205, 0, 10, 0, 0, 302, 301, 0, 0, 46041);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (10900201, 10000274, 10000271, 'OrderBills_Edit', 'Order bills', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0),
  (10900202, 10000274, 10000273, 'OrderDetails_Edit', 'Order details', 10900201, 'ID=OrderBillID', 2, 0, 1, 1, 1, 1, 1, 1, 0),
  (10900203, 10000064, 10000144, 'ProductGroups_Edit', 'Product groups', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0),
  (10900204, 10000064, 10000062, 'Products_Edit', 'Products', 0, null, 2, 0, 1, 1, 1, 1, 1, 1, 0),
  (10900205, 3000111, 3000022, 'Sample1', 'Sample 1', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0);
-- the socket hosts of these tables and entities (MyApp.SocketProvider: Register(id, timestamp, factory))
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (10000271, 7, 'OrderBills_Edit', 0, 0, 10, 46127), (10000273, 7, 'OrderDetails_Edit', 0, 0, 10, 90017),
  (10000144, 7, 'ProductGroups_Edit', 0, 0, 10, 86002), (10000062, 7, 'Products_Edit', 0, 0, 10, 86012), (3000022, 7, 'Sample1', 0, 0, 10, 46118),
  (10000274, 12, 'OrderBills_Edit', 0, 0, 10, 46044), (10000064, 12, 'Products_Edit', 0, 0, 10, 46042), (3000111, 12, 'Sample1', 0, 0, 10, 46041);
-- The workbench (issue 12): the client's main window and its main menu, rows 2900001-2900999 besides the forms that the code
-- names (FormDefine: 55 WorkbenchBase, 82 the default workbench, 83 the main menu; their timestamps are the ones that the
-- socket registrations of Welroren.MDA.Codes name) and the command types it names (CommandTypeDefine: 42 link, 43 link to
-- the children of a command, 44 tool bar). The workbench's menu bar takes the children of the main menu form's root command.
-- The forms are app 2's: their sockets come from its client library (mdApp.ClientDll_ID), which the workbench needs to open.
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace) values
  (2900001, 'MDA.Forms', 'MDA Forms', 2, 5, 0, 4, 'Welroren.MDA.Forms');
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (2900011, 2900001, 1, 'BaseWorkbench', 'Workbench'), (2900012, 2900001, 3, 'MenuBarBuilder', 'Menu bar'),
  (2900013, 2900001, 3, 'ToolBarBuilder', 'Tool bar'), (2900014, 2900001, 3, 'SubItemBuilder', 'Menu item'),
  (2900015, 2900001, 3, 'PopupBarBuilder', 'Pop-up bar'), (2900016, 2900001, 1, 'MDPopupForm', 'Pop-up form');
insert into mdCommandType (CommandType_ID, CommandType_Name, App_ID, BuilderClass_ID, PluginLoader_ID, Icon_ID, IsContainer) values
  (42, 'LinkItem', 2, 0, 0, 0, 0), (43, 'LinkBarItem', 2, 0, 0, 0, 0), (44, 'BaseToolBar', 2, 2900013, 0, 0, 1),
  (2900021, 'MenuBar', 2, 2900012, 0, 0, 1), (2900022, 'SubItem', 2, 2900014, 0, 0, 1), (2900023, 'PopupBar', 2, 2900015, 0, 0, 1);
-- the entity of the workbench forms: the apps (mdApp)
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (2900082, 'mdApp', 'Applications', 'mdApp', 0, 1, 2, 0, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2900083, 2900082, 1, 'App_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'App_ID'),
  (2900084, 2900082, 2, 'App_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_Name'),
  (2900085, 2900082, 3, 'App_Title', 'Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'App_Title'),
  (2900086, 2900082, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (2900081, 'Workbench', 'Workbench', 2900087, 0, 2, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, Refresh_Code) values
  (2900087, 2900081, 2900082, 'mdApp', 'Applications', 0, 1, 1, 1, 0, 0, 0, 1, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (55, 'WorkbenchBase', 'Workbench', 2900081, 2, 0, 0, 1, 2900011, 0, 0, 0, 0, 2, 29431),
  (82, 'DefaultWorkbench', 'Workbench', 2900081, 2, 0, 55, 0, 0, 0, 0, 0, 0, 2, 62006),
  (83, 'MainMenu', 'Main menu', 2900081, 2, 0, 0, 1, 0, 0, 0, 0, 0, 2, 29435);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (2900101, 55, 0, 1, 'MainMenubar', 'Menu', 2900021, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900102, 55, 2900101, 1, 'MainMenuItems', 'Main menu', 43, 0, 2900301, 83, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900111, 55, 0, 2, 'ToolBar', 'Tool bar', 44, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900112, 55, 2900111, 1, 'ToolSample1', 'Sample 1', 42, 0, 2900311, 83, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900301, 83, 0, 1, 'MainMenu', 'Main menu', 2900021, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900302, 83, 2900301, 1, 'SystemMenu', 'System', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900303, 83, 2900302, 9, 'AppExit', 'Exit', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2900310, 83, 2900301, 2, 'MyAppMenu', 'MyApp', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900311, 83, 2900310, 1, 'Sample1', 'Sample 1', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900113, 55, 2900111, 2, 'ToolAbout', 'About', 42, 0, 2900333, 83, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2900114, 55, 2900111, 3, 'ToolExit', 'Exit', 42, 0, 2900303, 83, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900320, 83, 2900301, 3, 'WindowMenu', 'Window', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900330, 83, 2900301, 9, 'HelpMenu', 'Help', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0);
-- the bar items that the sockets of the workbench forms (Welroren.MDA.Codes: WorkbenchBase 55, DefaultWorkbench 82) attach their
-- plugins to by name; the hint says what the socket makes each do. The menu entries stand in the main menu (83), the context
-- menu items of the active form in the workbench's pop-up bar (55)
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar, HintText) values
  (2900304, 83, 2900302, 1, 'MyAccountInformation', 'My account', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Opens the form mymda_User_Self on the user logged in'),
  (2900305, 83, 2900302, 2, 'TestLink', 'Test the connection', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Checks the connection to the server'),
  (2900306, 83, 2900302, 3, 'SystemParameter ', 'Parameters', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 'Opens the form mdOption.Setting'),
  (2900307, 83, 2900302, 4, 'SystemSensory ', 'Sensory', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Does nothing yet'),
  (2900308, 83, 2900302, 5, 'Calculator', 'Calculator', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 'Starts Calc.exe of the system folder'),
  (2900321, 83, 2900320, 1, 'AllMinimize', 'Minimize all', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Minimizes the open forms'),
  (2900322, 83, 2900320, 2, 'ChildWindows', 'Child windows', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Runs the function of the active form that the command names'),
  (2900331, 83, 2900330, 1, 'OpenHelpDoc', 'Help', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Opens help/Help.chm of the install folder'),
  (2900332, 83, 2900330, 2, 'OpenHelpOnline', 'Online help', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Opens the help pages on the web'),
  (2900333, 83, 2900330, 3, 'AboutSystem', 'About', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 'Shows the form mdApp_About'),
  (2900121, 55, 0, 3, 'ContextMenu', 'Context menu', 2900023, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'The context menu of the active form'),
  (2900122, 55, 2900121, 1, 'ContextMenu_Default_Help', 'Look up', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Looks up the value of the current field'),
  (2900123, 55, 2900121, 2, 'ContextMenu_Default_Relation', 'Related records', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Opens the records related to the current field'),
  (2900124, 55, 2900121, 3, 'ContextMenu_CopyRecord', 'Copy the record', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 'Copies the current record'),
  (2900125, 55, 2900121, 4, 'ContextMenu_PastRecord', 'Paste the record', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Pastes the copied record'),
  (2900126, 55, 2900121, 5, 'ContextMenu_Grid_Update', 'Edit the rows', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 'Edits a field of the selected grid rows at once'),
  (2900127, 55, 2900121, 6, 'ContextMenu_Grid_MoveRecord', 'Move the record', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Moves the current grid row'),
  (2900128, 55, 2900121, 7, 'ContextMenu_Tree_AddSible', 'Add a sibling', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 'Adds a node beside the current tree node'),
  (2900129, 55, 2900121, 8, 'ContextMenu_Tree_AddChild', 'Add a child', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Adds a node under the current tree node'),
  (2900130, 55, 2900121, 9, 'ContextMenu_Tree_SetAsRoot', 'Set as root', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Shows the current tree node as the root'),
  (2900131, 55, 2900121, 10, 'ContextMenu_Tree_Delete', 'Delete the node', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Deletes the current tree node'),
  (2900132, 55, 2900121, 11, 'ContextMenu_Default_FieldDefine', 'Field definition', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0, 'Locates the current field in the designer'),
  (2900133, 55, 2900121, 12, 'ContextMenu_Default_ControlDefine', 'Form definition', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0, 'Locates the active form in the designer');
-- the about box that AboutSystem opens (modal): a pop-up form over the apps
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (2900091, 'mdApp_About', 'About', 2900081, 2, 0, 0, 0, 2900016, 0, 0, 0, 0, 4);
update mdApp set WorkbenchForm_ID = 82, MainMenuForm_ID = 83 where App_ID = 10;
-- the icon table that the client's icon lists read (TIconList, through the entity that EntityDefine builds from a table over
-- the base entity 115); it holds no icons yet
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID) values
  (2900041, 'Image', 'Image', 40, 0, 0, 0, 1, 2);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (2900031, 'mdIcon', 'Icons', 'mdIcon', 0, 1, 2, 0, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2900032, 2900031, 1, 'Icon_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID'),
  (2900033, 2900031, 2, 'Icon_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Icon_Name'),
  (2900034, 2900031, 3, 'ImageBin', 'Image', 0, 2900041, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'ImageBin'),
  (2900035, 2900031, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp');
-- the form views (FormviewManager): the format of a form that a user prefers or that his role is assigned, none yet
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (2900051, 'mdFormView', 'Form views', 'mdFormView', 0, 1, 2, 0, 61, 0, 1, 0, 1),
  (2900061, 'mymda_FormViewPrefer', 'Preferred form views', 'mymda_FormViewPrefer', 0, 10, 2, 0, 61, 0, 1, 0, 1),
  (2900071, 'mymda_FormViewAssign', 'Form views of the roles', 'mymda_FormViewAssign', 0, 10, 2, 0, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2900052, 2900051, 1, 'FormView_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FormView_ID'),
  (2900053, 2900051, 2, 'Form_ID', 'Form', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Form_ID'),
  (2900054, 2900051, 3, 'Format', 'Format', 0, 2900041, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Format'),
  (2900055, 2900051, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp'),
  (2900062, 2900061, 1, 'Form_ID', 'Form', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID'),
  (2900063, 2900061, 2, 'User_ID', 'User', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (2900064, 2900061, 3, 'FormView_ID', 'Form view', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'FormView_ID'),
  (2900065, 2900061, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp'),
  (2900072, 2900071, 1, 'Form_ID', 'Form', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID'),
  (2900073, 2900071, 2, 'Role_ID', 'Role', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Role_ID'),
  (2900074, 2900071, 3, 'FormView_ID', 'Form view', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'FormView_ID'),
  (2900075, 2900071, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp');
-- ==== the client libraries of the apps (issue 11, step 8: folders 003, 004, 019+020; 005 adds its own row) ====
-- Each is a static library (DllType_Code 4 Client) in the client folder (Location_Code 4 ClientPath: PathService.ClientDllPath,
-- the programs' Bin, which the client-file manifest packs), loaded by name; it holds the SocketProvider (in its NameSpace) of the
-- app (mdApp.ClientDll_ID) whose host ids its sockets use. Their rows take ids 22 and 32 (apps 2 and 3, beside the server
-- libraries 21 and 31), 10900005 (MyApp), and 2901001-2901999 for the other rows of app 3.
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace) values
  (22, 'Welroren.MDA.Codes', 'MDA Base client', 2, 4, 0, 4, 'Welroren.MDA.Codes'),
  (32, 'MDA.Support', 'MDA Support client', 3, 4, 0, 4, 'MDA.Support'),
  (10900005, 'MyApp', 'MyApp client', 10, 4, 0, 4, 'MyApp');
update mdApp set ClientDll_ID = 22 where App_ID = 2;
update mdApp set ClientDll_ID = 32 where App_ID = 3;
update mdApp set ClientDll_ID = 10900005 where App_ID = 10;
-- the client reads the databases of the model (mdDB: the section of each) from its model cache, as the server reads them at start
insert into mdTableCore (Table_ID, Table_Name, KeyField_Name) values (48, 'mdDB', 'DB_ID');
insert into mdTableCache (Table_ID, Table_Name, TableType_Code, DB_ID, App_ID, CacheType_Code) values (48, 'mdDB', 0, 1, 2, 1);
-- the session manager's functions that MDA.Support's socket (278850/45858) attaches its plugins to, and the socket hosts of the
-- session manager and of the base entity of table entities (115/29743, Welroren.MDA.Codes)
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (2901001, 278850, 3, 'DeleteLog', 'Delete the log', 1, 278859, 1, 1, 0, 1, 0, 0, 9, 0, 0, 0, 1),
  (2901002, 278850, 4, 'HistoryLog', 'Session history', 1, 278859, 0, 0, 1, 0, 0, 0, 9, 0, 0, 0, 1);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (115, 12, 'BaseAbstractEntity', 0, 0, 2, 29743), (278850, 12, 'mymda_Session_Manager', 0, 0, 3, 45858);
-- Welroren.MDA.Tools (005), the client library of the designer (app 9, MDAStudio), and one host of it: the cache manager entity
-- mdCacheManage_Client (the socket registered as 281061/44390) over the memory table of the cache items that MemCacheService lists, with its client functions;
-- the other rows of app 9 take ids 9900001-9900999
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace) values
  (92, 'Welroren.MDA.Tools', 'MDA Studio client', 9, 4, 0, 4, 'Welroren.MDA.Tools');
update mdApp set ClientDll_ID = 92 where App_ID = 9;
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9900001, 'mdCacheManage_Item', 'Cache items', null, 3, 1, 9, 0, 0, 0, 1, 0, 0);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9900002, 9900001, 1, 'CacheName', 'Cache', 0, 19, 200, 0, 1, 1, 0, 0, 0, 0, 1, 1, 'CacheName'),
  (9900003, 9900001, 2, 'CacheType', 'Type', 0, 19, 200, 0, 0, 1, 1, 0, 0, 0, 1, 1, 'CacheType'),
  (9900004, 9900001, 3, 'CacheSize', 'Size', 0, 267, 4, 0, 0, 1, 1, 0, 0, 0, 1, 1, 'CacheSize'),
  (9900005, 9900001, 4, 'LastUpdateTime', 'Updated', 0, 20, 8, 0, 0, 1, 1, 0, 0, 0, 1, 1, 'LastUpdateTime'),
  (9900006, 9900001, 5, 'LastAccessTime', 'Accessed', 0, 20, 8, 0, 0, 1, 1, 0, 0, 0, 1, 1, 'LastAccessTime'),
  (9900007, 9900001, 6, 'KeepSeconds', 'Kept seconds', 0, 267, 4, 0, 0, 1, 1, 0, 0, 0, 1, 1, 'KeepSeconds'),
  (9900008, 9900001, 7, 'StorageType', 'Storage', 0, 267, 4, 0, 0, 1, 1, 0, 0, 0, 1, 1, 'StorageType');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (281061, 'mdCacheManage_Client', 'Cache manager', 9900009, 0, 9, 0, 0, 302, 301, 0, 0, 44390);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9900009, 281061, 9900001, 'mdCacheManage_Item', 'Cache items', 0, null, 1, 1, 1, 1, 0, 1, 0, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9900010, 281061, 1, 'GetCacheInfo', 'Client caches', 1, 9900009, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9900011, 281061, 2, 'RemoveAllCache', 'Clear the caches', 1, 9900009, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9900012, 281061, 3, 'RemoveSelected', 'Remove the cache', 1, 9900009, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (281061, 12, 'mdCacheManage_Client', 0, 0, 9, 44390);
-- ==== end of the client libraries ====
-- ==== metadata forms (issue 13): the base forms of app 2 and MyApp's forms, rows 2910001-2910999 (app 2) besides the ids that the
-- code and the socket registrations name, and 10900301-10900499 (app 10) ====
-- form classes and control builders of MDA.Forms; the control types (Grid 14701/29865 and Tree 14702/29866 as Welroren.MDA.Codes
-- registers them); a form's top control is the layout on its designer (IsNative, by name), the others sit under it
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (2910001, 2900001, 1, 'MDCommForm', 'Form'), (2910002, 2900001, 1, 'MDGridSeekForm', 'Grid seek form'),
  (2910003, 2900001, 1, 'MDTreeSeekForm', 'Tree seek form'), (2910004, 2900001, 1, 'MDEnumSeekForm', 'Enumeration seek form'),
  (2910011, 2900001, 3, 'MDLayoutControlBuilder', 'Layout'), (2910012, 2900001, 3, 'MDTextBoxBuilder', 'Text box'),
  (2910013, 2900001, 3, 'MDGridViewBuilder', 'Grid'), (2910014, 2900001, 3, 'MDTreeListBuilder', 'Tree');
insert into mdControlType (ControlType_ID, ControlType_Name, Ancestor_ID, App_ID, BuilderClass_ID, PluginLoader_ID, Icon_ID, IsContainer, CanShowField, CanShowFunction, CanShowTable, Command_ID, CommandForm_ID, DefaultSubControlType_ID, Timestamp) values
  (2910021, 'Layout', 0, 2, 2910011, 0, 0, 1, 0, 0, 0, 0, 0, 0, null), (2910022, 'TextBox', 0, 2, 2910012, 0, 0, 0, 1, 0, 0, 0, 0, 0, null),
  (14701, 'Grid', 0, 2, 2910013, 0, 0, 1, 0, 0, 1, 0, 0, 2910022, 29865), (14702, 'Tree', 0, 2, 2910014, 0, 0, 1, 0, 0, 1, 0, 0, 2910022, 29866);
-- the base forms whose sockets Welroren.MDA.Codes registers: 49 AbstractFormBase (form commands), 51 ChildFormBase (record
-- commands, tool bar) and 52 HelpFormBase (grid seek forms: the quick search box); every bar item their sockets name
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (49, 'AbstractFormBase', 'Form', 0, 2, 0, 0, 1, 2910001, 0, 0, 0, 0, 1, 29425),
  (51, 'ChildFormBase', 'Child form', 0, 2, 0, 49, 1, 0, 0, 0, 0, 0, 1, 29427),
  (52, 'HelpFormBase', 'Seek form', 0, 2, 0, 0, 1, 2910002, 0, 0, 0, 0, 4, 29428);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2910101, 49, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (2910102, 52, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (2910103, 52, 2910102, 1, 'txtQryBox', 'Search', 2910022, 0, 0, 0, 0, 0, 1, 1);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (2910401, 49, 0, 1, 'MainMenubar', 'Menu', 2900021, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910402, 49, 2910401, 9, 'FormMenu', 'Form', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910411, 49, 2910402, 1, 'Reopen', 'Reopen', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910412, 49, 2910402, 2, 'ShowData', 'Show data', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910413, 49, 2910402, 3, 'SaveFormView', 'Save the view', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910414, 49, 2910402, 4, 'SaveFormViewAs', 'Save the view as', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910415, 49, 2910402, 5, 'FormViewManager', 'Views', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910416, 49, 2910402, 6, 'FormDefine', 'Form definition', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910417, 49, 2910402, 7, 'FormPlugin', 'Form plugins', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910418, 49, 2910402, 8, 'EntityDefine', 'Entity definition', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910419, 49, 2910402, 9, 'EntityPlugin', 'Entity plugins', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910420, 49, 2910402, 10, 'TableDefine', 'Table definition', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910421, 49, 2910402, 11, 'TablePlugin', 'Table plugins', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910422, 49, 2910402, 12, 'RefreshModel', 'Refresh the model', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910431, 51, 2910401, 1, 'RecordMenu', 'Record', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910432, 51, 2910431, 1, 'RecordInsert', 'Add', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910433, 51, 2910431, 2, 'RecordCopy', 'Copy', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910434, 51, 2910431, 3, 'RecordDelete', 'Delete', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910435, 51, 2910431, 4, 'RecordSave', 'Save', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910436, 51, 2910431, 5, 'CancelRecord', 'Cancel the record', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910437, 51, 2910431, 6, 'Cancels', 'Cancel', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910438, 51, 2910431, 7, 'CancelAll', 'Cancel all', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910439, 51, 2910431, 8, 'RecordFirst', 'First', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910440, 51, 2910431, 9, 'RecordPrevious', 'Previous', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910441, 51, 2910431, 10, 'RecordNext', 'Next', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910442, 51, 2910431, 11, 'RecordLast', 'Last', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910443, 51, 2910431, 12, 'RecordPageDown', 'Page down', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910444, 51, 2910431, 13, 'RecordNextPage', 'Next page', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910445, 51, 2910431, 14, 'RecordFetchAll', 'Fetch all', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910451, 51, 2910401, 2, 'DataMenu', 'Data', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910452, 51, 2910451, 1, 'Queries', 'Query', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910453, 51, 2910451, 2, 'RequeryData', 'Query again', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910454, 51, 2910451, 3, 'Refreshes', 'Refresh', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910455, 51, 2910451, 4, 'Refresh', 'Reload', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910456, 51, 2910451, 5, 'RefreshCurrentRecord', 'Refresh the record', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910457, 51, 2910451, 6, 'Export', 'Export', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910458, 51, 2910451, 7, 'ReportPreview', 'Preview', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910459, 51, 2910451, 8, 'ReportPrint', 'Print', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910460, 51, 2910451, 9, 'ReportDesign', 'Report formats', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910461, 51, 2910451, 10, 'ReportManager', 'Report manager', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910462, 51, 2910451, 11, 'FormClose', 'Close', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910471, 51, 0, 2, 'ToolBar', 'Tool bar', 44, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910472, 51, 2910471, 1, 'ToolInsert', 'Add', 42, 0, 2910432, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910473, 51, 2910471, 2, 'ToolDelete', 'Delete', 42, 0, 2910434, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910474, 51, 2910471, 3, 'ToolSave', 'Save', 42, 0, 2910435, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910475, 51, 2910471, 4, 'ToolCancel', 'Cancel', 42, 0, 2910437, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910476, 51, 2910471, 5, 'ToolQuery', 'Query', 42, 0, 2910452, 51, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910477, 51, 2910471, 6, 'ToolRefresh', 'Refresh', 42, 0, 2910454, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910478, 51, 2910471, 7, 'ToolFirst', 'First', 42, 0, 2910439, 51, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910479, 51, 2910471, 8, 'ToolPrevious', 'Previous', 42, 0, 2910440, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910480, 51, 2910471, 9, 'ToolNext', 'Next', 42, 0, 2910441, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910481, 51, 2910471, 10, 'ToolLast', 'Last', 42, 0, 2910442, 51, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2910482, 51, 2910471, 11, 'ToolPreview', 'Preview', 42, 0, 2910458, 51, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (2910483, 51, 2910471, 12, 'ToolClose', 'Close', 42, 0, 2910462, 51, 0, 1, 1, 1, 0, 0, 0, 0, 0);
-- the field plugins of the base atom (17, the socket 17/27962 of Welroren.MDA.Codes): reference and enumeration lookups, checks
update mdAtom set Timestamp = 27962 where Atom_ID = 17;
-- the enumeration seek form that the code opens by name (MDEnumSeekForm: mdEnumItem.Help) over the table whose socket the
-- designer's library registers (127869/43080, app 9)
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (127869, 'mdEnumItem_Help', 'Enumeration items', 'mdEnumItem', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43080);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2910312, 127869, 1, 'EnumItem_ID', 'ID', 0, 17, 4, 0, 1, 0, 0, 0, 0, 1, 1, 1, 1, 'EnumItem_ID'),
  (2910313, 127869, 2, 'Enum_ID', 'Enumeration', 0, 17, 4, 0, 0, 0, 1, 0, 0, 1, 1, 1, 1, 'Enum_ID'),
  (2910314, 127869, 3, 'EnumItem_Code', 'Code', 0, 267, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'EnumItem_Code'),
  (2910315, 127869, 4, 'EnumItem_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'EnumItem_Name'),
  (2910316, 127869, 5, 'EnumItem_Title', 'Title', 0, 19, 200, 0, 0, 1, 1, 1, 0, 1, 1, 1, 1, 'EnumItem_Title'),
  (2910317, 127869, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (2910301, 'mdEnumItem_Help', 'Enumeration items', 2910302, 0, 2, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, Refresh_Code) values
  (2910302, 2910301, 127869, 'mdEnumItem_Help', 'Enumeration items', 0, 1, 1, 1, 0, 0, 0, 1, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (2910201, 'mdEnumItem.Help', 'Enumeration items', 2910301, 2, 0, 52, 0, 2910004, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2910211, 2910201, 2910102, 2, 'MainGridControl', 'Items', 14701, 2910302, 0, 0, 0, 0, 1, 1),
  (2910212, 2910201, 2910211, 1, null, null, 2910022, 2910302, 2910314, 0, 0, 0, 1, 0),
  (2910213, 2910201, 2910211, 2, null, null, 2910022, 2910302, 2910316, 0, 0, 0, 1, 0);
-- MyApp: a group tree above the products, a unit (enumeration) of each product, groups and products looked up from the forms
-- through their seek forms; the order bill's number is required
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID) values
  (10900023, 'Unit', 'Unit', 5, 4, 0, 17, 1, 10);
insert into mdEnum (Enum_ID, EnumGroup_ID, Enum_No, Enum_Title, EnumClass_ID, IsFlags, IsDynamic, IsAppend) values (10900031, 0, 'Unit', 'Unit', 0, 0, 0, 0);
insert into mdEnumItem (EnumItem_ID, Enum_ID, EnumItem_Code, EnumItem_Name, EnumItem_Title, IsActive, Icon_ID) values
  (10900032, 10900031, 1, 'Piece', 'Piece', 1, 0), (10900033, 10900031, 2, 'Kilogram', 'Kilogram', 1, 0), (10900034, 10900031, 3, 'Bottle', 'Bottle', 1, 0);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, Enum_ID) values
  (10900124, 10000144, 4, 'Parent_ID', 'Parent group', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', 0),
  (10900136, 10000062, 6, 'Unit', 'Unit', 0, 10900023, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Unit', 10900031);
update mdField set RefTable_Code = 3, RefTable_ID = 10000062, RefField_ID = 10900131 where Field_ID = 10900113;
update mdField set Parent_ID = 10900113, LookupField_ID = 10900134, LookupType_Code = 3 where Field_ID = 10900114;
update mdField set RefTable_Code = 3, RefTable_ID = 10000144, RefField_ID = 10900121 where Field_ID = 10900132;
update mdField set IsNullable = 0 where Field_ID = 10900102;
update mdTable set SelectForm_ID = 10900401, RefForm_ID = 10000071 where Table_ID = 10000062;
update mdTable set SelectForm_ID = 10900402, RefForm_ID = 10000071 where Table_ID = 10000144;
update mdTable set RefForm_ID = 10000408 where Table_ID = 10000271;
-- the seek forms of products (grid) and groups (tree), each over an entity of its table
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (10900411, 'Products_Help', 'Products', 10900412, 0, 10, 0, 0, 302, 301, 0, 0),
  (10900413, 'ProductGroups_Help', 'Product groups', 10900414, 0, 10, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, Refresh_Code) values
  (10900412, 10900411, 10000062, 'Products_Help', 'Products', 0, 1, 1, 1, 0, 0, 0, 1, 0),
  (10900414, 10900413, 10000144, 'ProductGroups_Help', 'Product groups', 0, 1, 1, 1, 0, 0, 0, 1, 0);
-- the forms of MyApp, as its SocketProvider registers them (ids and timestamps), under the child form base (51)
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (10000408, 'OrderBills_Edit', 'Order bills', 10000274, 10, 0, 51, 0, 0, 0, 0, 0, 0, 1, 46147),
  (10000071, 'Products_Edit', 'Products', 10000064, 10, 0, 51, 0, 0, 0, 0, 0, 0, 1, 46145),
  (3000112, 'Sample1', 'Sample 1', 3000111, 10, 0, 51, 0, 0, 0, 0, 0, 0, 1, 46144),
  (10900401, 'Products_Help', 'Products', 10900411, 10, 0, 52, 0, 0, 0, 0, 0, 0, 4, null),
  (10900402, 'ProductGroups_Help', 'Product groups', 10900413, 10, 0, 0, 0, 2910003, 0, 0, 0, 0, 4, null);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (10900301, 10000408, 2910101, 1, 'BillsGrid', 'Bills', 14701, 10900201, 0, 0, 0, 0, 1, 0),
  (10900302, 10000408, 10900301, 1, null, null, 2910022, 10900201, 10900102, 0, 0, 0, 1, 0),
  (10900303, 10000408, 10900301, 2, null, null, 2910022, 10900201, 10900103, 0, 0, 0, 1, 0),
  (10900304, 10000408, 2910101, 2, 'BillNo', null, 2910022, 10900201, 10900102, 0, 0, 0, 1, 0),
  (10900305, 10000408, 2910101, 3, 'Amount', null, 2910022, 10900201, 10900103, 0, 0, 0, 1, 0),
  (10900306, 10000408, 2910101, 4, 'DetailsGrid', 'Details', 14701, 10900202, 0, 0, 0, 0, 1, 0),
  (10900307, 10000408, 10900306, 1, null, null, 2910022, 10900202, 10900113, 0, 0, 0, 1, 0),
  (10900308, 10000408, 10900306, 2, null, null, 2910022, 10900202, 10900114, 0, 0, 0, 1, 0),
  (10900309, 10000408, 10900306, 3, null, null, 2910022, 10900202, 10900115, 0, 0, 0, 1, 0),
  (10900310, 10000408, 10900306, 4, null, null, 2910022, 10900202, 10900116, 0, 0, 0, 1, 0),
  (10900311, 10000071, 2910101, 1, 'GroupTree', 'Groups', 14702, 10900203, 0, 0, 0, 0, 1, 0),
  (10900312, 10000071, 10900311, 1, null, null, 2910022, 10900203, 10900122, 0, 0, 0, 1, 0),
  (10900313, 10000071, 2910101, 2, 'ProductsGrid', 'Products', 14701, 10900204, 0, 0, 0, 0, 1, 0),
  (10900314, 10000071, 10900313, 1, null, null, 2910022, 10900204, 10900133, 0, 0, 0, 1, 0),
  (10900315, 10000071, 10900313, 2, null, null, 2910022, 10900204, 10900134, 0, 0, 0, 1, 0),
  (10900316, 10000071, 10900313, 3, null, null, 2910022, 10900204, 10900136, 0, 0, 0, 1, 0),
  (10900317, 10000071, 10900313, 4, null, null, 2910022, 10900204, 10900132, 0, 0, 0, 1, 0),
  (3000225, 3000112, 2910101, 1, null, 'Samples', 14701, 10900205, 0, 0, 0, 0, 1, 0),
  (10900321, 3000112, 3000225, 1, null, null, 2910022, 10900205, 10900141, 0, 0, 0, 1, 0),
  (10900322, 3000112, 3000225, 2, null, null, 2910022, 10900205, 10900142, 0, 0, 0, 1, 0),
  (10900331, 10900401, 2910102, 2, 'MainGridControl', 'Products', 14701, 10900412, 0, 0, 0, 0, 1, 1),
  (10900332, 10900401, 10900331, 1, null, null, 2910022, 10900412, 10900133, 0, 0, 0, 1, 0),
  (10900333, 10900401, 10900331, 2, null, null, 2910022, 10900412, 10900134, 0, 0, 0, 1, 0),
  (10900341, 10900402, 0, 1, 'mainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (10900342, 10900402, 10900341, 1, 'QryTree', 'Groups', 14702, 10900414, 0, 0, 0, 0, 1, 1),
  (10900343, 10900402, 10900342, 1, null, null, 2910022, 10900414, 10900122, 0, 0, 0, 1, 0);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (10000408, 16, 'OrderBills_Edit', 0, 0, 10, 46147), (10000071, 16, 'Products_Edit', 0, 0, 10, 46145), (3000112, 16, 'Sample1', 0, 0, 10, 46144);
-- MyApp's entries in the main menu (83) open their forms: the socket of MyApp's workbench (10900381/170002 in MyApp's
-- SocketProvider, a form over the default workbench) attaches OpenFormForCommand to the entries' items
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (10900381, 'MyAppWorkbench', 'MyApp', 2900081, 10, 0, 82, 0, 0, 0, 0, 0, 0, 2, 170002);
update mdApp set WorkbenchForm_ID = 10900381 where App_ID = 10;
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (10900381, 16, 'MyAppWorkbench', 0, 0, 10, 170002);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (10900351, 83, 2900310, 2, 'OrderBills', 'Order bills', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (10900352, 83, 2900310, 3, 'Products', 'Products', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0);
-- ==== end of the metadata forms ====
-- ==== MDA.Support (issue 14): the screens of the support app (004, app 3) ====
-- The entities keep the host ids and timestamps that MDA.Support's SocketProvider registers (Welroren.MDA.Tools' for
-- mymda_RolePermission_Edit 273189 and the option tables 107300/107549, which are therefore app 9's); the other rows take
-- ids 2902001-2903999. FuncType 16 (BaseAbstractFunc, socket 16/26124 of Welroren.MDA.Codes) collects a function's record
-- and saves the entity first when the function says so; 2902201 is the type of the client functions.
insert into mdFunctionType (FuncType_ID, FuncType_Name, FuncType_Title, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, Ancestor_ID, App_ID, Timestamp) values
  (16, 'BaseAbstractFunc', 'Function', 0, 0, 1, 0, 0, 0, 9, 0, 2, 26124);
insert into mdFunctionType (FuncType_ID, FuncType_Name, FuncType_Title, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, Ancestor_ID, App_ID) values
  (2902201, 'ClientFunction', 'Client function', 0, 0, 1, 0, 0, 0, 9, 16, 3);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (16, 113, 'BaseAbstractFunc', 0, 0, 2, 26124);
-- the user-database tables (DB 10); ConfirmPassword is the client's own column (FieldSrc 5), IsAssign/IsPrefer come empty from the
-- server (FieldSrc 1, no expression) and are filled by the sockets
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (2902010, 'mymda_User', 'Users', 'mymda_User', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902020, 'mymda_UserPassWord', 'Password', 'mymda_UserLogin', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902030, 'mymda_Role', 'Roles', 'mymda_Role', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902040, 'mymda_UserRole', 'Roles of the users', 'mymda_UserRole', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902050, 'mymda_Permission', 'Permissions', 'mymda_Permission', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902060, 'mymda_RolePermission', 'Permissions of the roles', 'mymda_RolePermission', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902070, 'mymda_UserLogin', 'Logins', 'mymda_UserLogin', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902080, 'mymda_Section_Edit', 'Sections', 'mymda_Section', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902090, 'mymda_Section_Add', 'New section', 'mymda_Section', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902100, 'mymda_ReportFmtAssign', 'Report formats of the roles', 'mymda_ReportFmtAssign', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902110, 'mdReportFmt_List', 'Report formats', 'mdReportFmt', 0, 1, 3, 0, 61, 0, 1, 0, 1),
  (2902120, 'mymda_PreferFieldValue', 'Option values', 'mymda_PreferFieldValue', 0, 10, 3, 0, 61, 0, 1, 0, 1),
  (2902130, 'mdForm_List', 'Forms', 'mdForm', 0, 1, 3, 0, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2902011, 2902010, 1, 'User_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (2902012, 2902010, 2, 'Section_ID', 'Section', 0, 267, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902013, 2902010, 3, 'User_No', 'User no', 0, 18, 50, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'User_No'),
  (2902014, 2902010, 4, 'User_Name', 'User name', 0, 19, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'User_Name'),
  (2902015, 2902010, 5, 'IsActive', 'Active', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive'),
  (2902016, 2902010, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902021, 2902020, 1, 'User_ID', 'User', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (2902022, 2902020, 2, 'Section_ID', 'Section', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902023, 2902020, 3, 'NewPassword', 'New password', 0, 18, 100, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, 'Password'),
  (2902024, 2902020, 4, 'ConfirmPassword', 'Confirm password', 5, 18, 100, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null),
  (2902025, 2902020, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902031, 2902030, 1, 'Role_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Role_ID'),
  (2902032, 2902030, 2, 'Section_ID', 'Section', 0, 267, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902033, 2902030, 3, 'Role_No', 'Role no', 0, 18, 50, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'Role_No'),
  (2902034, 2902030, 4, 'Role_Title', 'Role', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Role_Title'),
  (2902035, 2902030, 5, 'IsActive', 'Active', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive'),
  (2902036, 2902030, 6, 'IsAssign', 'Assigned', 1, 21, 1, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null),
  (2902037, 2902030, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902041, 2902040, 1, 'User_ID', 'User', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (2902042, 2902040, 2, 'Role_ID', 'Role', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Role_ID'),
  (2902043, 2902040, 3, 'Section_ID', 'Section', 0, 267, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902044, 2902040, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902051, 2902050, 1, 'Permission_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Permission_ID'),
  (2902052, 2902050, 2, 'Parent_ID', 'Parent', 0, 17, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID'),
  (2902053, 2902050, 3, 'Permission_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Permission_Name'),
  (2902054, 2902050, 4, 'Permission_Title', 'Permission', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Permission_Title'),
  (2902055, 2902050, 5, 'IsAssign', 'Assigned', 1, 21, 1, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null),
  (2902056, 2902050, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902061, 2902060, 1, 'Role_ID', 'Role', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Role_ID'),
  (2902062, 2902060, 2, 'Permission_ID', 'Permission', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Permission_ID'),
  (2902063, 2902060, 3, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902071, 2902070, 1, 'User_ID', 'User', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (2902072, 2902070, 2, 'Section_ID', 'Section', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902073, 2902070, 3, 'DefaultRole_ID', 'Role', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DefaultRole_ID'),
  (2902074, 2902070, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902081, 2902080, 1, 'Section_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902082, 2902080, 2, 'Section_Name', 'Name', 0, 18, 50, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'Section_Name'),
  (2902083, 2902080, 3, 'Section_Title', 'Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Section_Title'),
  (2902084, 2902080, 4, 'DB_Name', 'Database', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_Name'),
  (2902085, 2902080, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902091, 2902090, 1, 'Section_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902092, 2902090, 2, 'Section_Name', 'Name', 0, 18, 50, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'Section_Name'),
  (2902093, 2902090, 3, 'Section_Title', 'Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Section_Title'),
  (2902094, 2902090, 4, 'DB_Name', 'Database', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_Name'),
  (2902095, 2902090, 5, 'DesignOn', 'Design', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DesignOn'),
  (2902096, 2902090, 6, 'FromSection_ID', 'Copied from', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromSection_ID'),
  (2902097, 2902090, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902101, 2902100, 1, 'Role_ID', 'Role', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Role_ID'),
  (2902102, 2902100, 2, 'ReportFmt_ID', 'Report format', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ReportFmt_ID'),
  (2902103, 2902100, 3, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902111, 2902110, 1, 'ReportFmt_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ReportFmt_ID'),
  (2902112, 2902110, 2, 'Form_ID', 'Form', 0, 17, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Form_ID'),
  (2902113, 2902110, 3, 'ReportFmt_Title', 'Report format', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ReportFmt_Title'),
  (2902114, 2902110, 4, 'IsPrefer', 'Preferred', 1, 21, 1, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null),
  (2902115, 2902110, 5, 'IsAssign', 'Assigned', 1, 21, 1, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null),
  (2902116, 2902110, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902121, 2902120, 1, 'PreferFieldValue_ID', 'ID', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'PreferFieldValue_ID'),
  (2902122, 2902120, 2, 'Table_ID', 'Table', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID'),
  (2902123, 2902120, 3, 'Field_ID', 'Field', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_ID'),
  (2902124, 2902120, 4, 'Role_ID', 'Role', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Role_ID'),
  (2902125, 2902120, 5, 'User_ID', 'User', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (2902126, 2902120, 6, 'Section_ID', 'Section', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (2902127, 2902120, 7, 'RecSrc_Code', 'Source', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RecSrc_Code'),
  (2902128, 2902120, 8, 'ValueStr', 'Value', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ValueStr'),
  (2902129, 2902120, 9, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (2902131, 2902130, 1, 'Form_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Form_ID'),
  (2902132, 2902130, 2, 'Form_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_Name'),
  (2902133, 2902130, 3, 'Form_Title', 'Form', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Form_Title'),
  (2902134, 2902130, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
-- the entities and their tables
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16131, 'mymda_User_Edit', 'Users', 2902301, 0, 3, 0, 0, 302, 301, 0, 0, 45848),
  (2500143, 'mymda_User_Self', 'My account', 2902302, 0, 3, 0, 0, 302, 301, 0, 0, 45869),
  (283646, 'mymda_UserPassWord', 'Password', 2902303, 0, 3, 0, 0, 302, 301, 0, 0, 45860),
  (276902, 'mymda_UserRole_Assign', 'Roles of the users', 2902304, 0, 3, 0, 0, 302, 301, 0, 0, 45857),
  (215393, 'mymda_UserRole_Change', 'Change role', 2902307, 0, 3, 0, 0, 302, 301, 0, 0, 45855),
  (273189, 'mymda_RolePermission_Edit', 'Permissions of the roles', 2902308, 0, 9, 0, 0, 302, 301, 0, 0, 44389),
  (336369, 'mymda_Section_Edit', 'Sections', 2902311, 0, 3, 0, 0, 302, 301, 0, 0, 45864),
  (350405, 'mymda_Section_Add', 'New section', 2902312, 0, 3, 0, 0, 302, 301, 0, 0, 45865),
  (158104, 'mdReportFmt_Prefer', 'Preferred report format', 2902313, 0, 3, 0, 0, 302, 301, 0, 0, 45853),
  (293294, 'mdReportFmt_Edit', 'Report formats', 2902315, 0, 3, 0, 0, 302, 301, 0, 0, 45862),
  (293751, 'mymdaRoleReportAssign', 'Roles of a report format', 2902317, 0, 3, 0, 0, 302, 301, 0, 0, 45863);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (2902301, 16131, 2902010, 'mymda_User', 'Users', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0),
  (2902302, 2500143, 2902010, 'mymda_User', 'My account', 0, null, 1, 1, 1, 0, 0, 1, 1, 1, 0),
  (2902303, 283646, 2902020, 'mymda_UserPassWord', 'Password', 0, null, 1, 1, 1, 0, 0, 1, 1, 1, 0),
  (2902304, 276902, 2902010, 'UserList', 'Users', 0, null, 1, 1, 1, 0, 0, 0, 1, 1, 0),
  (2902305, 276902, 2902030, 'RoleListEx', 'Roles', 0, null, 2, 0, 1, 0, 0, 1, 1, 0, 0),
  (2902306, 276902, 2902040, 'UserRole', 'Roles of the users', 0, null, 3, 0, 1, 1, 1, 1, 1, 0, 0),
  (2902307, 215393, 2902070, 'mymda_UserLogin', 'Role', 0, null, 1, 1, 1, 0, 0, 1, 1, 1, 0),
  (2902308, 273189, 2902030, 'RoleList', 'Roles', 0, null, 1, 1, 1, 0, 0, 0, 1, 1, 0),
  (2902309, 273189, 2902050, 'PermissionList', 'Permissions', 0, null, 2, 0, 1, 0, 0, 1, 1, 0, 0),
  (2902310, 273189, 2902060, 'RolePermission', 'Permissions of the roles', 0, null, 3, 0, 1, 1, 1, 1, 1, 0, 0),
  (2902311, 336369, 2902080, 'mymda_Section', 'Sections', 0, null, 1, 1, 1, 0, 0, 1, 1, 1, 0),
  (2902312, 350405, 2902090, 'mymda_Section_Add', 'New section', 0, null, 1, 1, 1, 0, 1, 1, 1, 1, 0),
  (2902313, 158104, 2902110, 'mdReportFmt_List', 'Report formats', 0, null, 1, 1, 1, 0, 0, 1, 1, 1, 0),
  (2902314, 158104, 278880, 'mymda_ReportFmtPrefer', 'Preferred report formats', 0, null, 2, 0, 1, 1, 1, 1, 1, 0, 0),
  (2902315, 293294, 2902130, 'mdForm_List', 'Forms', 0, null, 1, 1, 1, 0, 0, 0, 1, 1, 0),
  (2902316, 293294, 293280, 'mdReportFmt_Edit', 'Report formats', 2902315, 'Form_ID=Form_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0),
  (2902317, 293751, 2902030, 'MTable', 'Roles', 0, null, 1, 1, 1, 0, 0, 1, 1, 1, 0),
  (2902318, 293751, 2902100, 'DTable', 'Report formats of the roles', 0, null, 2, 0, 1, 1, 1, 1, 1, 0, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (2902401, 16131, 1, 'Password', 'Set password', 2902201, 2902301, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1),
  (2902402, 2500143, 1, 'SetPassWord', 'Change my password', 2902201, 2902302, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1),
  (2902403, 283646, 1, 'Confirm', 'Confirm', 2902201, 2902303, 0, 0, 1, 0, 0, 0, 9, 0, 0, 0, 1),
  (2902404, 336369, 1, 'Insert', 'Add a section', 2902201, 2902311, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1),
  (2902405, 350405, 1, 'Confirm', 'Confirm', 2902201, 2902312, 0, 0, 1, 0, 1, 0, 1, 0, 0, 0, 1),
  (2902406, 293294, 1, 'DesignNew', 'New format', 2902201, 2902316, 0, 0, 1, 0, 0, 0, 9, 0, 0, 0, 1),
  (2902407, 293294, 2, 'Design', 'Design', 2902201, 2902316, 0, 0, 1, 0, 0, 0, 9, 0, 0, 0, 1),
  (2902408, 293294, 3, 'Assign', 'Assign to roles', 2902201, 2902316, 0, 0, 1, 0, 0, 0, 9, 0, 0, 0, 1);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (16131, 12, 'mymda_User_Edit', 0, 0, 3, 45848), (2500143, 12, 'mymda_User_Self', 0, 0, 3, 45869), (283646, 12, 'mymda_UserPassWord', 0, 0, 3, 45860),
  (276902, 12, 'mymda_UserRole_Assign', 0, 0, 3, 45857), (215393, 12, 'mymda_UserRole_Change', 0, 0, 3, 45855),
  (273189, 12, 'mymda_RolePermission_Edit', 0, 0, 9, 44389), (336369, 12, 'mymda_Section_Edit', 0, 0, 3, 45864),
  (350405, 12, 'mymda_Section_Add', 0, 0, 3, 45865), (158104, 12, 'mdReportFmt_Prefer', 0, 0, 3, 45853),
  (293294, 12, 'mdReportFmt_Edit', 0, 0, 3, 45862), (293751, 12, 'mymdaRoleReportAssign', 0, 0, 3, 45863);
-- a new user, role or user-role row takes the section of the session (CurrentSectionIDExpr, MDA.Base, as the fields' default)
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values (2902501, 3, 0, 'CurrentSectionIDExpr', 'The section of the session');
update mdField set DefaultExpr_ID = 2902501 where Field_ID in (2902012, 2902032, 2902043);
-- the session manager's DeleteLog runs on the server: FuncSQLExecutor2 (MDA.PlugIn) deletes the sessions logged in before the
-- date that the client's parameter plugin asks for (Start_Date); the server builds it into its library of app 3 from these rows
-- (class 201 is the text type that PluginHelper quotes constants of)
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace) values
  (2902601, 'MDA.PlugIn', 'MDA PlugIn', 2, 2, 0, 8, 'Welroren.MDA.PlugIn');
insert into mdAssemblyRef (AssemblyRef_ID, Assembly_ID, RefAssembly_ID) values (2902602, 31, 2902601);
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (2902603, 2902601, 11, 'FuncSQLExecutor2', 'Runs an SQL statement for a function on the server'),
  (201, 2, 0, 'string', 'Text'), (2902605, 3, 0, 'FunctionContext', 'Function context'),
  (2902606, 2902601, 0, 'FuncExecutorOption', 'Stage of a function executor'), (2902607, 3, 0, 'DBOpenType', 'How an SQL statement is run');
insert into mdPluginParamType (PluginParamType_ID, PluginParamType_Name, Class_ID, ContextType_ID, ResultType_ID, Expr_Code, RefTable_ID, RefField_ID, RefWhere_ID) values
  (2902608, 'FunctionSQL', 0, 2902605, 201, 1, 0, 0, 0), (2902609, 'FuncExecutorOption', 0, 2902605, 2902606, 0, 0, 0, 0),
  (2902610, 'DBOpenType', 0, 2902605, 2902607, 0, 0, 0, 0);
insert into mdPluginType (PluginType_ID, PluginType_Name, PluginType_Title, MDClass_Code, Interface_ID, ClientClass_ID, ServerClass_ID, EditorEntity_ID) values
  (2902611, 'FuncSQLExecutor2', 'SQL of a function', 13, 0, 0, 2902603, 0);
insert into mdPluginTypeParam (PluginTypeParam_ID, PluginType_ID, Param_No, Param_Name, PluginParamType_ID, Enum_ID, IsArray, IsNullable, IsForClient, IsForServer) values
  (2902612, 2902611, 1, 'SQLExpr', 2902608, 0, 0, 0, 0, 1), (2902613, 2902611, 2, 'SQLOpenType', 2902610, 0, 0, 0, 0, 1),
  (2902614, 2902611, 3, 'Options', 2902609, 0, 0, 0, 0, 1);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (2901001, 278850, 'DeleteLog', 'mymda_Session_Manager', 3, 3, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (2902615, 2901001, 'Delete the sessions before the date', 13, 1, 2902611, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (2902616, 2902615, 2902612, 'delete from mymda_Session where Login_Time < @Start_Date', 0, 1, 0, 0, 0),
  (2902617, 2902615, 2902613, 'DBOpenType.OpenNonQuery', 0, 1, 0, 0, 0),
  (2902618, 2902615, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0);
-- the parameters of the plugin types reach the caches with their types (PluginTypeDefine reads them as its second result)
insert into mdTableCore (Table_ID, Table_Name, KeyField_Name) values (2902619, 'mdPluginTypeParam', 'PluginTypeParam_ID');
insert into mdTableCache (Table_ID, Table_Name, TableType_Code, DB_ID, App_ID, CacheType_Code) values (2902619, 'mdPluginTypeParam', 0, 1, 2, 1);
update mdProvider set LoadSQL = 'select * from mdPluginType where PluginType_ID in (@ID); select * from mdPluginTypeParam where PluginType_ID in (@ID) order by PluginType_ID, Param_No' where Provider_ID = 20;
-- a section added from the current one (mymda_Section_Add) gets its users, logins, roles, role permissions and id counter copied
-- on the server once its row is inserted (TableSQLExecutor2 on the entity's table, after the update, for the added records), so that one can
-- log in to it
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (2902620, 2902601, 11, 'TableSQLExecutor2', 'Runs an SQL statement for the records of a table on the server'),
  (2902621, 3, 0, 'IRecContext', 'Record'), (2902622, 2902601, 0, 'EntityTableExecutorOption', 'Stage of a table executor'),
  (2902623, 3, 0, 'UpdateFilter', 'Kinds of records');
insert into mdPluginParamType (PluginParamType_ID, PluginParamType_Name, Class_ID, ContextType_ID, ResultType_ID, Expr_Code, RefTable_ID, RefField_ID, RefWhere_ID) values
  (2902624, 'RecordSQL', 0, 2902621, 201, 1, 0, 0, 0), (2902625, 'EntityTableExecutorOption', 0, 2902621, 2902622, 0, 0, 0, 0),
  (2902626, 'UpdateFilter', 0, 2902621, 2902623, 0, 0, 0, 0), (2902627, 'RecordDBOpenType', 0, 2902621, 2902607, 0, 0, 0, 0);
insert into mdPluginType (PluginType_ID, PluginType_Name, PluginType_Title, MDClass_Code, Interface_ID, ClientClass_ID, ServerClass_ID, EditorEntity_ID) values
  (2902628, 'TableSQLExecutor2', 'SQL of the records of a table', 11, 0, 0, 2902620, 0);
insert into mdPluginTypeParam (PluginTypeParam_ID, PluginType_ID, Param_No, Param_Name, PluginParamType_ID, Enum_ID, IsArray, IsNullable, IsForClient, IsForServer) values
  (2902629, 2902628, 1, 'SQLExpr', 2902624, 0, 0, 0, 0, 1), (2902630, 2902628, 2, 'SQLOpenType', 2902627, 0, 0, 0, 0, 1),
  (2902631, 2902628, 3, 'Options', 2902625, 0, 0, 0, 0, 1), (2902632, 2902628, 4, 'UpdateKind', 2902626, 0, 0, 0, 0, 1);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (2902312, 350405, 'mymda_Section_Add', 'mymda_Section_Add', 1, 3, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (2902634, 2902312, 'Copy the accounts of the section it comes from', 11, 1, 2902628, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (2902635, 2902634, 2902629, 'insert into mymda_User (User_ID, Section_ID, User_No, User_Name, IsActive) select User_ID, @Section_ID, User_No, User_Name, IsActive from mymda_User where Section_ID = @FromSection_ID;
insert into mymda_UserLogin (User_ID, Section_ID, Password, DefaultRole_ID) select User_ID, @Section_ID, Password, DefaultRole_ID from mymda_UserLogin where Section_ID = @FromSection_ID;
insert into mymda_Role (Role_ID, Section_ID, Role_No, Role_Title, IsActive) select Role_ID, @Section_ID, Role_No, Role_Title, IsActive from mymda_Role where Section_ID = @FromSection_ID;
insert into mymda_UserRole (User_ID, Role_ID, Section_ID) select User_ID, Role_ID, @Section_ID from mymda_UserRole where Section_ID = @FromSection_ID;
insert into mymda_ID (Section_ID, NextID) select @Section_ID, NextID from mymda_ID where Section_ID = @FromSection_ID', 0, 1, 0, 0, 0),
  (2902636, 2902634, 2902630, 'DBOpenType.OpenNonQuery', 0, 1, 0, 0, 0),
  (2902637, 2902634, 2902631, 'Welroren.MDA.PlugIn.EntityTableExecutorOption.Executed', 0, 1, 0, 0, 0),
  (2902638, 2902634, 2902632, 'UpdateFilter.Added', 0, 1, 0, 0, 0);
-- the accounts are kept a section each: the server fetches the users, logins, roles and user roles of the session's section
-- (RecordSectionServer on their Section_ID)
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (2902640, 2902601, 11, 'RecordSectionServer', 'Fetches the records of one value of a field'), (2902641, 2, 0, 'object', 'Value'),
  (2902642, 3, 0, 'FieldDefine', 'Field');
insert into mdPluginParamType (PluginParamType_ID, PluginParamType_Name, Class_ID, ContextType_ID, ResultType_ID, Expr_Code, RefTable_ID, RefField_ID, RefWhere_ID) values
  (2902643, 'FieldValue', 0, 2902642, 2902641, 1, 0, 0, 0);
insert into mdPluginType (PluginType_ID, PluginType_Name, PluginType_Title, MDClass_Code, Interface_ID, ClientClass_ID, ServerClass_ID, EditorEntity_ID) values
  (2902644, 'RecordSectionServer', 'Records of a value', 6, 0, 0, 2902640, 0);
insert into mdPluginTypeParam (PluginTypeParam_ID, PluginType_ID, Param_No, Param_Name, PluginParamType_ID, Enum_ID, IsArray, IsNullable, IsForClient, IsForServer) values
  (2902645, 2902644, 1, 'Value', 2902643, 0, 0, 0, 0, 1);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (2902010, 7, 'mymda_User', 0, 0, 3, 1),
  (2902020, 7, 'mymda_UserPassWord', 0, 0, 3, 1),
  (2902030, 7, 'mymda_Role', 0, 0, 3, 1),
  (2902040, 7, 'mymda_UserRole', 0, 0, 3, 1),
  (2902070, 7, 'mymda_UserLogin', 0, 0, 3, 1);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (2902012, 2902010, 'Section_ID', 'mymda_User', 2, 3, 1),
  (2902022, 2902020, 'Section_ID', 'mymda_UserPassWord', 2, 3, 1),
  (2902032, 2902030, 'Section_ID', 'mymda_Role', 2, 3, 1),
  (2902043, 2902040, 'Section_ID', 'mymda_UserRole', 2, 3, 1),
  (2902072, 2902070, 'Section_ID', 'mymda_UserLogin', 2, 3, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (2902650, 2902012, 'Rows of the section of the session', 6, 1, 2902644, 0, 0, 0, 1, 0, 1),
  (2902651, 2902022, 'Rows of the section of the session', 6, 1, 2902644, 0, 0, 0, 1, 0, 1),
  (2902652, 2902032, 'Rows of the section of the session', 6, 1, 2902644, 0, 0, 0, 1, 0, 1),
  (2902653, 2902043, 'Rows of the section of the session', 6, 1, 2902644, 0, 0, 0, 1, 0, 1),
  (2902654, 2902072, 'Rows of the section of the session', 6, 1, 2902644, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (2902660, 2902650, 2902645, 'AppEnv.Current.Section.ID', 0, 0, 0, 0, 0),
  (2902661, 2902651, 2902645, 'AppEnv.Current.Section.ID', 0, 0, 0, 0, 0),
  (2902662, 2902652, 2902645, 'AppEnv.Current.Section.ID', 0, 0, 0, 0, 0),
  (2902663, 2902653, 2902645, 'AppEnv.Current.Section.ID', 0, 0, 0, 0, 0),
  (2902664, 2902654, 2902645, 'AppEnv.Current.Section.ID', 0, 0, 0, 0, 0);
-- the option screens: company and system information are memory tables (TableType 3) whose one row is built from the option
-- values (TOption, kept in mymda_PreferFieldValue); their table sockets are Welroren.MDA.Tools' (107300/43073, 107549/43074)
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (107300, 'Option_CompanyInfo', 'Company information', null, 3, 10, 9, 0, 0, 0, 1, 0, 0, 43073),
  (107549, 'Option_SystemInfo', 'System information', null, 3, 10, 9, 0, 0, 0, 1, 0, 0, 43074);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2902701, 107300, 1, 'CompanyName', 'Company', 0, 19, 200, 0, 0, 1, 0, 1, 1, 0, 1, 1, 1, null),
  (2902702, 107300, 2, 'Address', 'Address', 0, 19, 200, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, null),
  (2902703, 107300, 3, 'Phone', 'Phone', 0, 18, 50, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, null),
  (2902704, 107300, 4, 'LOGO1', 'Logo', 0, 264, 0, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, null),
  (2902705, 107300, 5, 'LOGO2', 'Small logo', 0, 264, 0, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, null),
  (2902711, 107549, 1, 'SYS_Title', 'System title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 0, 1, 1, 1, null),
  (2902712, 107549, 2, 'SYS_DateType', 'Date format', 0, 267, 4, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, null),
  (2902713, 107549, 3, 'IconMaintain', 'Icons', 0, 19, 200, 0, 0, 1, 1, 0, 0, 0, 0, 1, 1, null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (107206, 'Option_CompanyInfo', 'Company information', 2902721, 0, 3, 0, 0, 302, 301, 0, 0, 45850),
  (107517, 'Option_SystemInfo', 'System information', 2902722, 0, 3, 0, 0, 302, 301, 0, 0, 45851);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (2902721, 107206, 107300, 'Option_CompanyInfo', 'Company information', 0, null, 1, 1, 1, 0, 0, 1, 0, 1, 0),
  (2902722, 107517, 107549, 'Option_SystemInfo', 'System information', 0, null, 1, 1, 1, 0, 0, 1, 0, 1, 0);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (107300, 7, 'Option_CompanyInfo', 0, 0, 9, 43073), (107549, 7, 'Option_SystemInfo', 0, 0, 9, 43074),
  (107206, 12, 'Option_CompanyInfo', 0, 0, 3, 45850), (107517, 12, 'Option_SystemInfo', 0, 0, 3, 45851);
-- two report formats of the form over mymda_AppEnv (16283), to prefer and to assign to roles
insert into mdReportFmt (ReportFmt_ID, Form_ID, ReportFmt_Title, ReportKind_Code, RowPerPage, PrintCurrentRow) values
  (2902801, 16283, 'Settings list', 0, 0, 0), (2902802, 16283, 'Settings card', 0, 0, 0);
-- the support screens' forms, under the child form base (51): a grid or editors under its layout (2910101), the functions of
-- the entity as items of a menu of their own in the form's menu bar (2910401; items of type 2902901 run their function on a
-- click, MDA.Forms' PopupMenuItemBuilder); the forms whose sockets MDA.Support registers keep their ids and timestamps
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values (2902902, 2900001, 3, 'PopupMenuItemBuilder', 'Function item');
insert into mdCommandType (CommandType_ID, CommandType_Name, App_ID, BuilderClass_ID, PluginLoader_ID, Icon_ID, IsContainer) values
  (2902901, 'FunctionItem', 3, 2902902, 0, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (2902911, 'mymda_User_Edit', 'Users', 16131, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2902912, 'mymda_UserPassWord', 'Password', 283646, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2902913, 'mymda_User_Self', 'My account', 2500143, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2902914, 'mymda_Session_Manager', 'Sessions', 278850, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2902915, 'mymda_Session_His', 'Session history', 278850, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2902916, 'mymda_Section_Edit', 'Sections', 336369, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2902917, 'mymda_Section_Add', 'New section', 350405, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (276908, 'mymda_UserRole_Assign', 'Roles of the users', 276902, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, 45605),
  (2902918, 'mymda_UserRole_Change', 'Change role', 215393, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (164685, 'mdReportFmt_Prefer', 'Preferred report format', 158104, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, 45599);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (276908, 16, 'mymda_UserRole_Assign', 0, 0, 3, 45605), (164685, 16, 'mdReportFmt_Prefer', 0, 0, 3, 45599);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2902921, 2902911, 2910101, 1, 'UsersGrid', 'Users', 14701, 2902301, 0, 0, 0, 0, 1, 0),
  (2902922, 2902911, 2902921, 1, null, null, 2910022, 2902301, 2902013, 0, 0, 0, 1, 0),
  (2902923, 2902911, 2902921, 2, null, null, 2910022, 2902301, 2902014, 0, 0, 0, 1, 0),
  (2902924, 2902911, 2902921, 3, null, null, 2910022, 2902301, 2902015, 0, 0, 0, 1, 0),
  (2902925, 2902912, 2910101, 1, 'NewPassword', null, 2910022, 2902303, 2902023, 0, 0, 0, 1, 0),
  (2902926, 2902912, 2910101, 2, 'ConfirmPassword', null, 2910022, 2902303, 2902024, 0, 0, 0, 1, 0),
  (2902927, 2902913, 2910101, 1, 'User_No', null, 2910022, 2902302, 2902013, 0, 0, 0, 1, 0),
  (2902928, 2902913, 2910101, 2, 'User_Name', null, 2910022, 2902302, 2902014, 0, 0, 0, 1, 0),
  (2902929, 2902914, 2910101, 1, 'SessionsGrid', 'Sessions', 14701, 278859, 0, 0, 0, 0, 1, 0),
  (2902930, 2902914, 2902929, 1, null, null, 2910022, 278859, 278853, 0, 0, 0, 1, 0),
  (2902931, 2902914, 2902929, 2, null, null, 2910022, 278859, 278855, 0, 0, 0, 1, 0),
  (2902932, 2902914, 2902929, 3, null, null, 2910022, 278859, 278856, 0, 0, 0, 1, 0),
  (2902933, 2902914, 2902929, 4, null, null, 2910022, 278859, 278857, 0, 0, 0, 1, 0),
  (2902934, 2902915, 2910101, 1, 'HistoryGrid', 'Sessions', 14701, 278859, 0, 0, 0, 0, 1, 0),
  (2902935, 2902915, 2902934, 1, null, null, 2910022, 278859, 278853, 0, 0, 0, 1, 0),
  (2902936, 2902915, 2902934, 2, null, null, 2910022, 278859, 278856, 0, 0, 0, 1, 0),
  (2902937, 2902915, 2902934, 3, null, null, 2910022, 278859, 278857, 0, 0, 0, 1, 0),
  (2902938, 2902916, 2910101, 1, 'SectionsGrid', 'Sections', 14701, 2902311, 0, 0, 0, 0, 1, 0),
  (2902939, 2902916, 2902938, 1, null, null, 2910022, 2902311, 2902082, 0, 0, 0, 1, 0),
  (2902940, 2902916, 2902938, 2, null, null, 2910022, 2902311, 2902083, 0, 0, 0, 1, 0),
  (2902941, 2902916, 2902938, 3, null, null, 2910022, 2902311, 2902084, 0, 0, 0, 1, 0),
  (2902942, 2902917, 2910101, 1, 'Section_Name', null, 2910022, 2902312, 2902092, 0, 0, 0, 1, 0),
  (2902943, 2902917, 2910101, 2, 'Section_Title', null, 2910022, 2902312, 2902093, 0, 0, 0, 1, 0),
  (2902944, 2902917, 2910101, 3, 'DB_Name', null, 2910022, 2902312, 2902094, 0, 0, 0, 1, 0),
  (2902945, 276908, 2910101, 1, 'UsersGrid', 'Users', 14701, 2902304, 0, 0, 0, 0, 1, 0),
  (2902946, 276908, 2902945, 1, null, null, 2910022, 2902304, 2902013, 0, 0, 0, 1, 0),
  (2902947, 276908, 2902945, 2, null, null, 2910022, 2902304, 2902014, 0, 0, 0, 1, 0),
  (2902948, 276908, 2910101, 2, 'RoleListEx', 'Roles', 14701, 2902305, 0, 0, 0, 0, 1, 0),
  (2902949, 276908, 2902948, 1, null, null, 2910022, 2902305, 2902036, 0, 0, 0, 1, 0),
  (2902950, 276908, 2902948, 2, null, null, 2910022, 2902305, 2902034, 0, 0, 0, 1, 0),
  (2902951, 2902918, 2910101, 1, 'DefaultRole_ID', null, 2910022, 2902307, 2902073, 0, 0, 0, 1, 0),
  (2902952, 164685, 2910101, 1, 'GridmdReportFmt', 'Report formats', 14701, 2902313, 0, 0, 0, 0, 1, 0),
  (2902953, 164685, 2902952, 1, null, null, 2910022, 2902313, 2902114, 0, 0, 0, 1, 0),
  (2902954, 164685, 2902952, 2, null, null, 2910022, 2902313, 2902113, 0, 0, 0, 1, 0);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (2902971, 2902911, 2910401, 2, 'UserFuncs', 'User', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902972, 2902911, 2902971, 1, 'Password', 'Set password', 2902901, 2902401, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902973, 2902912, 2910401, 2, 'PasswordFuncs', 'Password', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902974, 2902912, 2902973, 1, 'Confirm', 'Confirm', 2902901, 2902403, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902975, 2902913, 2910401, 2, 'SelfFuncs', 'Account', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902976, 2902913, 2902975, 1, 'SetPassWord', 'Change my password', 2902901, 2902402, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902977, 2902914, 2910401, 2, 'SessionFuncs', 'Sessions', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902978, 2902914, 2902977, 1, 'DeleteLog', 'Delete the log', 2902901, 2901001, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902979, 2902914, 2902977, 2, 'HistoryLog', 'History', 2902901, 2901002, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902980, 2902916, 2910401, 2, 'SectionFuncs', 'Section', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902981, 2902916, 2902980, 1, 'Insert', 'Add a section', 2902901, 2902404, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902982, 2902917, 2910401, 2, 'SectionAddFuncs', 'Section', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2902983, 2902917, 2902982, 1, 'Confirm', 'Confirm', 2902901, 2902405, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0);
-- the entries of the main menu (mdMenu) of the seeded user's app (10) that open these forms
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (2902990, 0, 10, 90, 'SupportMenu', 'System management', 0, 0, 0, 1),
  (2902991, 2902990, 10, 1, 'Users', 'Users', 2902911, 0, 0, 1), (2902992, 2902990, 10, 2, 'MyAccount', 'My account', 2902913, 0, 0, 1),
  (2902993, 2902990, 10, 3, 'UserRoles', 'Roles of the users', 276908, 0, 0, 1), (2902994, 2902990, 10, 4, 'ChangeRole', 'Change role', 2902918, 0, 0, 1),
  (2902995, 2902990, 10, 5, 'Sessions', 'Sessions', 2902914, 0, 0, 1), (2902996, 2902990, 10, 6, 'Sections', 'Sections', 2902916, 0, 0, 1),
  (2902997, 2902990, 10, 7, 'ReportFormats', 'Preferred report format', 164685, 0, 0, 1);
-- ==== end of MDA.Support ====
