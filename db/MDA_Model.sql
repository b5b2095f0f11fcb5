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
-- MyApp (app 10, client library MyApp): the model of the sample application. The tables and entities keep the host ids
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
-- The workbench: the client's main window and its main menu, rows 2900001-2900999 besides the forms that the code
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
  (2900301, 83, 0, 1, 'MainMenu', 'Main menu', 2900021, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900302, 83, 2900301, 1, 'SystemMenu', 'System', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2900303, 83, 2900302, 9, 'AppExit', 'Exit', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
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
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp, SelectForm_ID) values
  (77625, 'mdIcon', 'Icons', 'mdIcon', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43041, 9929003);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2900032, 77625, 1, 'Icon_ID', 'ID', 0, 17, 4, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID'),
  (2900033, 77625, 2, 'Icon_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'Icon_Name'),
  (2900034, 77625, 3, 'ImageBin', 'Image', 0, 2900041, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'ImageBin'),
  (2900035, 77625, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 1, 1, 'Timestamp');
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
-- ==== the client libraries of the apps (Welroren.MDA.Codes, MDA.Support, MyApp; Welroren.MDA.Tools adds its own row) ====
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
-- Welroren.MDA.Tools, the client library of the designer (app 9, MDAStudio), and one host of it: the cache manager entity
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
-- ==== metadata forms: the base forms of app 2 and MyApp's forms, rows 2910001-2910999 (app 2) besides the ids that the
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
-- the enumeration items as the engine reads them (EnumHelper, DataService.GetTitle: the table named mdEnumItem)
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (2910321, 'mdEnumItem', 'Enumeration items', 'mdEnumItem', 0, 1, 2, 0, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (2910322, 2910321, 1, 'EnumItem_ID', 'ID', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'EnumItem_ID'),
  (2910323, 2910321, 2, 'Enum_ID', 'Enumeration', 0, 17, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Enum_ID'),
  (2910324, 2910321, 3, 'EnumItem_Code', 'Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EnumItem_Code'),
  (2910325, 2910321, 4, 'EnumItem_Name', 'Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EnumItem_Name'),
  (2910326, 2910321, 5, 'EnumItem_Title', 'Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'EnumItem_Title'),
  (2910327, 2910321, 6, 'IsActive', 'Active', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive'),
  (2910328, 2910321, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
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
-- a referenced id shows the title of its row, an enumeration value the title of its item (the formatters of MDA.Base)
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (2910032, 3, 3, 'EnumFormatterBuilder', 'Enumeration formatter'), (2910034, 3, 3, 'ID2TitleFormatterBuilder', 'Id to title formatter');
insert into mdFieldFormatter (FieldFormatter_ID, FieldFormatter_Name, FieldFormatter_Title, Class_ID, DisplayFormat, EditFormat) values
  (2910031, 'Enum', 'Enumeration title', 2910032, null, null), (2910033, 'ID2Title', 'Title of the referenced row', 2910034, null, null);
update mdField set FieldFormatter_ID = 2910031 where Field_ID = 10900136;
update mdField set FieldFormatter_ID = 2910033, ShowField_ID = 10900133 where Field_ID = 10900113;
update mdField set FieldFormatter_ID = 2910033, ShowField_ID = 10900122 where Field_ID = 10900132;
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
-- MyApp's main menu: the designer's main menu form (over mdMainMenu) in MyApp's workbench, with MyApp's menu entries; picking an
-- entry opens its form
update mdApp set MainMenuForm_ID = 9908064 where App_ID = 10;
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (10900391, 0, 10, 1, 'MyApp', 'MyApp', 0, 0, 0, 1),
  (10900392, 10900391, 10, 101, 'Sample1', 'Sample 1', 3000112, 0, 0, 1),
  (10900393, 10900391, 10, 102, 'OrderBills_Edit', 'Order bills', 10000408, 0, 0, 1),
  (10900394, 10900391, 10, 103, 'Products_Edit', 'Products', 10000071, 0, 0, 1);
-- ==== end of the metadata forms ====
-- ==== MDA.Support: the screens of the support app (app 3) ====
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
insert into mdTableCore (Table_ID, Table_Name, KeyField_Name) values (2902619, 'mdPluginTypeParam', 'PluginTypeParam_ID');
insert into mdTableCache (Table_ID, Table_Name, TableType_Code, DB_ID, App_ID, CacheType_Code) values (2902619, 'mdPluginTypeParam', 0, 1, 2, 1);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (2901001, 278850, 'DeleteLog', 'mymda_Session_Manager', 3, 3, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (2902615, 2901001, 'Delete the sessions before the date', 13, 1, 2902611, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (2902616, 2902615, 2902612, 'delete from mymda_Session where Login_Time < @Start_Date', 0, 1, 0, 0, 0),
  (2902617, 2902615, 2902613, 'DBOpenType.OpenNonQuery', 0, 1, 0, 0, 0),
  (2902618, 2902615, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0);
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
-- the entries of the main menu (mdMenu) of the support app (3) that open these forms (the main menu form, mdMainMenu, lists them)
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (2902990, 0, 3, 90, 'SupportMenu', 'System management', 0, 0, 0, 1),
  (2902991, 2902990, 3, 9001, 'Users', 'Users', 2902911, 0, 0, 1), (2902992, 2902990, 3, 9002, 'MyAccount', 'My account', 2902913, 0, 0, 1),
  (2902993, 2902990, 3, 9003, 'UserRoles', 'Roles of the users', 276908, 0, 0, 1), (2902994, 2902990, 3, 9004, 'ChangeRole', 'Change role', 2902918, 0, 0, 1),
  (2902995, 2902990, 3, 9005, 'Sessions', 'Sessions', 2902914, 0, 0, 1), (2902996, 2902990, 3, 9006, 'Sections', 'Sections', 2902916, 0, 0, 1),
  (2902997, 2902990, 3, 9007, 'ReportFormats', 'Preferred report format', 164685, 0, 0, 1);
-- ==== end of MDA.Support ====
-- ==== the designer (app 9 MDAStudio, client library Welroren.MDA.Tools): its workbench and main menu, and the model of
-- the md* tables that its forms edit; rows 9901001-9904999 besides the host ids and timestamps that Welroren.MDA.Tools' SocketProvider registers ====
-- A session works in the app that its server runs (CloudAppEnv: -AppID, 10 by default): a server started with -AppID=9 opens the
-- designer's workbench (9901001, over the default workbench 82) after login. Its menu bar shows the children of the designer's menu
-- bar form (9901002, over the main menu 83: the System menu and its items are inherited, MyApp's menu is hidden); the designer's
-- entries are mdMenu rows of app 9, shown by its main menu form (mdMainMenu, part 2).
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9901001, 'StudioWorkbench', 'MDA Studio', 2900081, 9, 0, 82, 0, 0, 0, 0, 0, 0, 2),
  (9901002, 'StudioMainMenu', 'MDA Studio menu', 2900081, 9, 0, 83, 1, 0, 0, 0, 0, 0, 2);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (9901011, 9901001, 2900101, 1, 'MainMenuItems', 'Main menu', 43, 0, 2900301, 9901002, 0, 1, 1, 0, 0, 0, 0, 0, 0);
update mdApp set WorkbenchForm_ID = 9901001, MainMenuForm_ID = 9901002 where App_ID = 9;
-- the designer's new ids (section 9 of the model database) start above the ids of the seed
update mymda_ID set NextID = 12000000 where Section_ID = 9;
-- the tables and columns of the model that the designer's code names beyond those above
create table mdAtomGroup (AtomGroup_ID int primary key, Parent_ID int, AtomGroup_Name nvarchar(100), AtomGroup_Title nvarchar(200), Timestamp rowversion);
create table mdEnumGroup (EnumGroup_ID int primary key, Parent_ID int, EnumGroup_Name nvarchar(100), EnumGroup_Title nvarchar(200), Timestamp rowversion);
create table MDTableDiffStruct (Table_ID int, Field_Name nvarchar(100), Field_ID int, Field_No int, ModelType nvarchar(100), DBColumn nvarchar(100), Diff_Code int, Timestamp rowversion, primary key (Table_ID, Field_Name));
create table Repository_Table (Table_UID uniqueidentifier primary key, Software_UID uniqueidentifier, Table_Name nvarchar(100), Table_Title nvarchar(200), Define nvarchar(max), MD5HashCode nvarchar(100), Timestamp rowversion);
alter table mdTableCache add KeepSeconds int;
alter table mdDB add DBCreateUser_View nvarchar(max);
alter table mdDB add DBCreateRole_View nvarchar(max);
-- the atoms whose field sockets Welroren.MDA.Tools registers: the app of a record (App_ID and its variants), a locked record, the source of a record
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID, Timestamp) values
  (351572, 'App_ID', 'App', 1, 4, 0, 17, 1, 9, 38781),
  (2003715, 'App_ID_Edit', 'App (edit)', 1, 4, 0, 17, 1, 9, 38782),
  (2003726, 'App_ID_Select', 'App (select)', 1, 4, 0, 17, 1, 9, 38783),
  (2016977, 'App_ID_Use', 'App (use)', 1, 4, 0, 17, 1, 9, 38784),
  (2017050, 'App_ID_Self', 'App (self)', 1, 4, 0, 17, 1, 9, 38785),
  (158265, 'IsLocked', 'Locked', 8, 1, 0, 21, 1, 9, 38778),
  (110, 'ObjectSource', 'Source', 2, 100, 0, 18, 1, 9, 38775);
-- the tables of the designer: the model tables (and a view of them) that its forms edit
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (155274, 'mdTable_List', 'Tables', 'mdTable', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43084),
  (149064, 'mdTable_Edit', 'Table', 'mdTable', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43082),
  (167916, 'mdTable_Add', 'New table', 'mdTable', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43106),
  (9901101, 'mdTable_Dup', 'Duplicate a table', 'mdTable', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (155861, 'mdField_List', 'Fields', 'mdField', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43085),
  (149151, 'mdField_Edit', 'Fields', 'mdField', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43083),
  (157599, 'mdField_ParentField', 'Reference of a field', 'mdField_ParentField', 3, 1, 9, 0, 61, 0, 1, 0, 1, 43087),
  (77593, 'mdField', 'Lookup fields', 'mdField', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43029),
  (310320, 'mdTableInterface_Edit', 'Table interfaces', 'mdTableInterface', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43187),
  (313511, 'mdTableInterface_Add', 'New table interface', 'mdTableInterface', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43188),
  (9901102, 'mdTableInterfaceField_Edit', 'Fields of a table interface', 'mdTableInterfaceField', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (281991, 'mdTableCache_Edit', 'Cached tables', 'mdTableCache', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43169),
  (77684, 'MDTableDiffStruct', 'Structure against the database', 'MDTableDiffStruct', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43067),
  (95218, 'mdPath_List', 'Paths', 'mdPath', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43071),
  (2017222, 'mdPath', 'Paths', 'mdPath', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43224),
  (170403, 'mdPath_Edit', 'Path', 'mdPath', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43107),
  (2017223, 'mdPath_Help', 'Paths', 'mdPath', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43225),
  (318821, 'mdPath_TreeHelps', 'Paths', 'mdPath', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43195),
  (77579, 'mdEntity_Edit', 'Entity', 'mdEntity', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43022),
  (160842, 'mdEntity_Add', 'New entity', 'mdEntity', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43100),
  (9901103, 'mdEntity_Dup', 'Duplicate an entity', 'mdEntity', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (77583, 'mdETable_Edit', 'Entity tables', 'mdETable', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43024),
  (206700, 'mdETable_List', 'Entity tables', 'mdETable', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43153),
  (77616, 'mdFunction_Edit', 'Functions', 'mdFunction', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43037),
  (77617, 'mdFunction_List', 'Functions', 'mdFunction', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43038),
  (9901104, 'mdFunction_Tree', 'Function tree', 'mdFunction', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9901105, 'mdFunction_SearchHelps', 'Functions', 'mdFunction', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9901106, 'mdFunction_SearchEntity', 'Entities', 'mdEntity', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (77620, 'mdFuncType_Edit', 'Function types', 'mdFunctionType', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43040),
  (192239, 'mdExpress_Edit', 'Expressions', 'mdClass', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43148),
  (9901107, 'mdAtomGroup_Edit', 'Atom groups', 'mdAtomGroup', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (77545, 'mdAtom_Edit', 'Atoms', 'mdAtom', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43012),
  (9901108, 'mdEnumGroup_Edit', 'Enumeration groups', 'mdEnumGroup', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9901109, 'mdEnum_Edit', 'Enumerations', 'mdEnum', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9901110, 'mdEnumItem_Edit', 'Enumeration items', 'mdEnumItem', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (91056, 'mdProvider', 'Providers', 'mdProvider', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43070),
  (77539, 'mdAdditionalDatabase', 'Additional databases', 'mdDB', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43007),
  (9901111, 'mdSoftware_Edit', 'Software versions', 'mdSoftware', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (188514, 'Repository_Table_Edit', 'Tables of the software', 'Repository_Table', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43134),
  (1000094, 'ISupportVersion2', 'Created and changed by', 'ISupportVersion2', 3, 1, 9, 0, 61, 0, 1, 0, 1, 43218),
  (9901112, 'mymda_AppDB', 'Databases', 'mymda_AppDB', 0, 10, 2, 0, 61, 0, 1, 0, 1, null),
  (9901113, 'mdEntityInterface_Edit', 'Entity interfaces', 'mdEntityInterface', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9901115, 'mdEntityInterface_Add', 'New entity interface', 'mdEntityInterface', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9901116, 'mdEntityInterfaceTable_Edit', 'Tables of an entity interface', 'mdEntityInterfaceTable', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9901117, 'mdEntityInterfaceFunc_Edit', 'Functions of an entity interface', 'mdEntityInterfaceFunc', 0, 1, 9, 0, 61, 0, 1, 0, 1, null);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, SelectExpr, DefaultValue, RefTable_Code, RefTable_ID, RefField_ID, Parent_ID, LookupField_ID, LookupType_Code) values
  (9901126, 155274, 1, 'Table_ID', 'Table ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901127, 155274, 2, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null, null),
  (9901128, 155274, 3, 'Table_Title', 'Table Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Table_Title', null, null, null, null, null, null, null, null),
  (9901129, 155274, 4, 'SourceName', 'SourceName', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SourceName', null, null, null, null, null, null, null, null),
  (9901130, 155274, 5, 'TableType_Code', 'TableType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TableType_Code', null, null, null, null, null, null, null, null),
  (9901131, 155274, 6, 'DB_ID', 'DB ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_ID', null, null, null, null, null, null, null, null),
  (9901132, 155274, 7, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901133, 155274, 8, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901134, 155274, 9, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null, null, null),
  (9901135, 155274, 10, 'IsAbstract', 'IsAbstract', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAbstract', null, null, null, null, null, null, null, null),
  (9901136, 155274, 11, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null, null),
  (9901137, 155274, 12, 'IsHighVolumn', 'IsHighVolumn', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsHighVolumn', null, null, null, null, null, null, null, null),
  (9901138, 155274, 13, 'IsQueriable', 'IsQueriable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsQueriable', null, null, null, null, null, null, null, null),
  (9901139, 155274, 14, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901140, 155274, 15, 'Fields', 'Fields', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdField x where x.Table_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901141, 155274, 16, 'Plugin', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x join mdObject o on o.MDObj_ID = x.Owner_ID where o.Container_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901142, 155274, 17, 'PartialCode', 'Partial code', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPartialCode x where x.Owner_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901143, 155274, 18, 'Entitys', 'Entities', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdETable x where x.Table_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901144, 155274, 19, 'Documents', 'Documents', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, '0', null, null, null, null, null, null, null),
  (9901145, 149064, 1, 'Table_ID', 'Table ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901146, 149064, 2, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null, null),
  (9901147, 149064, 3, 'Table_Title', 'Table Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Table_Title', null, null, null, null, null, null, null, null),
  (9901148, 149064, 4, 'SourceName', 'SourceName', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SourceName', null, null, null, null, null, null, null, null),
  (9901149, 149064, 5, 'TableType_Code', 'TableType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TableType_Code', null, null, null, null, null, null, null, null),
  (9901150, 149064, 6, 'DB_ID', 'DB ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_ID', null, null, null, null, null, null, null, null),
  (9901151, 149064, 7, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901152, 149064, 8, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901153, 149064, 9, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null, null, null),
  (9901154, 149064, 10, 'IsAbstract', 'IsAbstract', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAbstract', null, null, null, null, null, null, null, null),
  (9901155, 149064, 11, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null, null),
  (9901156, 149064, 12, 'IsHighVolumn', 'IsHighVolumn', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsHighVolumn', null, null, null, null, null, null, null, null),
  (9901157, 149064, 13, 'IsQueriable', 'IsQueriable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsQueriable', null, null, null, null, null, null, null, null),
  (9901158, 149064, 14, 'RefForm_ID', 'RefForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefForm_ID', null, null, null, null, null, null, null, null),
  (9901159, 149064, 15, 'SelectForm_ID', 'SelectForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SelectForm_ID', null, null, null, null, null, null, null, null),
  (9901160, 149064, 16, 'SqlWhere', 'SqlWhere', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SqlWhere', null, null, null, null, null, null, null, null),
  (9901161, 149064, 17, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901162, 149064, 18, 'Fields', 'Fields', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdField x where x.Table_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901163, 149064, 19, 'Plugin', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x join mdObject o on o.MDObj_ID = x.Owner_ID where o.Container_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901164, 149064, 20, 'PartialCode', 'Partial code', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPartialCode x where x.Owner_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901165, 149064, 21, 'Entitys', 'Entities', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdETable x where x.Table_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901166, 149064, 22, 'Documents', 'Documents', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, '0', null, null, null, null, null, null, null),
  (9901167, 167916, 1, 'Table_ID', 'Table ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901168, 167916, 2, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null, null),
  (9901169, 167916, 3, 'Table_Title', 'Table Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Table_Title', null, null, null, null, null, null, null, null),
  (9901170, 167916, 4, 'SourceName', 'SourceName', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SourceName', null, null, null, null, null, null, null, null),
  (9901171, 167916, 5, 'TableType_Code', 'TableType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TableType_Code', null, '0', null, null, null, null, null, null),
  (9901172, 167916, 6, 'DB_ID', 'DB ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_ID', null, '11', null, null, null, null, null, null),
  (9901173, 167916, 7, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901174, 167916, 8, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, '0', null, null, null, null, null, null),
  (9901175, 167916, 9, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null, null, null),
  (9901176, 167916, 10, 'IsAbstract', 'IsAbstract', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAbstract', null, '0', null, null, null, null, null, null),
  (9901177, 167916, 11, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901178, 167916, 12, 'IsHighVolumn', 'IsHighVolumn', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsHighVolumn', null, '0', null, null, null, null, null, null),
  (9901179, 167916, 13, 'IsQueriable', 'IsQueriable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsQueriable', null, '1', null, null, null, null, null, null),
  (9901180, 167916, 14, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901181, 9901101, 1, 'Table_ID', 'Table ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901182, 9901101, 2, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null, null),
  (9901183, 9901101, 3, 'Table_Title', 'Table Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Table_Title', null, null, null, null, null, null, null, null),
  (9901184, 9901101, 4, 'SourceName', 'SourceName', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SourceName', null, null, null, null, null, null, null, null),
  (9901185, 9901101, 5, 'DB_ID', 'DB ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_ID', null, null, null, null, null, null, null, null),
  (9901186, 9901101, 6, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901187, 9901101, 7, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901188, 9901101, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901189, 9901101, 9, 'FromTable_ID', 'From table', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901190, 155861, 1, 'Field_ID', 'Field ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null, null),
  (9901191, 155861, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901192, 155861, 3, 'Field_No', 'Field No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_No', null, null, null, null, null, null, null, null),
  (9901193, 155861, 4, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_Name', null, null, null, null, null, null, null, null),
  (9901194, 155861, 5, 'Field_Title', 'Field Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Field_Title', null, null, null, null, null, null, null, null),
  (9901195, 155861, 6, 'Category', 'Category', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Category', null, null, null, null, null, null, null, null),
  (9901196, 155861, 7, 'FieldSrc_Code', 'FieldSrc Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FieldSrc_Code', null, '0', null, null, null, null, null, null),
  (9901197, 155861, 8, 'Atom_ID', 'Atom ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Atom_ID', null, '18', null, null, null, null, null, null),
  (9901198, 155861, 9, 'StoreLen', 'StoreLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'StoreLen', null, '0', null, null, null, null, null, null),
  (9901199, 155861, 10, 'DecLen', 'DecLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DecLen', null, '0', null, null, null, null, null, null),
  (9901200, 155861, 11, 'Enum_ID', 'Enum ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Enum_ID', null, null, null, null, null, null, null, null),
  (9901201, 155861, 12, 'IsKeyFlag', 'IsKeyFlag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsKeyFlag', null, '0', null, null, null, null, null, null),
  (9901202, 155861, 13, 'IsVisible', 'IsVisible', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsVisible', null, '1', null, null, null, null, null, null),
  (9901203, 155861, 14, 'IsNullable', 'IsNullable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNullable', null, '1', null, null, null, null, null, null),
  (9901204, 155861, 15, 'IsUnique', 'IsUnique', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUnique', null, null, null, null, null, null, null, null),
  (9901205, 155861, 16, 'IsSearchField', 'IsSearchField', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSearchField', null, null, null, null, null, null, null, null),
  (9901206, 155861, 17, 'IsTitleField', 'IsTitleField', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsTitleField', null, '0', null, null, null, null, null, null),
  (9901207, 155861, 18, 'IsUpdatable', 'IsUpdatable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdatable', null, '1', null, null, null, null, null, null),
  (9901208, 155861, 19, 'IsQueriable', 'IsQueriable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsQueriable', null, '1', null, null, null, null, null, null),
  (9901209, 155861, 20, 'IsNeedSave', 'IsNeedSave', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNeedSave', null, '1', null, null, null, null, null, null),
  (9901210, 155861, 21, 'IsNeedLoad', 'IsNeedLoad', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNeedLoad', null, '1', null, null, null, null, null, null),
  (9901211, 155861, 22, 'IsDisplayZero', 'IsDisplayZero', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDisplayZero', null, null, null, null, null, null, null, null),
  (9901212, 155861, 23, 'IsExport', 'IsExport', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsExport', null, '1', null, null, null, null, null, null),
  (9901213, 155861, 24, 'IsImport', 'IsImport', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsImport', null, '1', null, null, null, null, null, null),
  (9901214, 155861, 25, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901215, 155861, 26, 'MaxValue', 'MaxValue', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MaxValue', null, null, null, null, null, null, null, null),
  (9901216, 155861, 27, 'MinValue', 'MinValue', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MinValue', null, null, null, null, null, null, null, null),
  (9901217, 155861, 28, 'DefaultExpr_ID', 'DefaultExpr ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DefaultExpr_ID', null, null, null, null, null, null, null, null),
  (9901218, 155861, 29, 'DefaultValue', 'DefaultValue', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DefaultValue', null, null, null, null, null, null, null, null),
  (9901219, 155861, 30, 'SelectFieldName', 'SelectFieldName', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SelectFieldName', null, null, null, null, null, null, null, null),
  (9901220, 155861, 31, 'SelectExpr', 'SelectExpr', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SelectExpr', null, null, null, null, null, null, null, null),
  (9901221, 155861, 32, 'RefTable_Code', 'RefTable Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_Code', null, null, null, null, null, null, null, null),
  (9901222, 155861, 33, 'RefTable_ID', 'RefTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_ID', null, null, null, null, null, null, null, null),
  (9901223, 155861, 34, 'RefField_ID', 'RefField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefField_ID', null, null, null, null, null, null, null, null),
  (9901224, 155861, 35, 'ShowField_ID', 'ShowField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ShowField_ID', null, null, null, null, null, null, null, null),
  (9901225, 155861, 36, 'RefWhere', 'RefWhere', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefWhere', null, null, null, null, null, null, null, null),
  (9901226, 155861, 37, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901227, 155861, 38, 'LookupField_ID', 'LookupField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LookupField_ID', null, null, null, null, null, null, null, null),
  (9901228, 155861, 39, 'LookupType_Code', 'LookupType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LookupType_Code', null, null, null, null, null, null, null, null),
  (9901229, 155861, 40, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901230, 155861, 41, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901231, 155861, 42, 'Table_Name', 'Table', 1, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.Table_Name from mdTable x where x.Table_ID = <Table_ID>', null, null, null, null, null, null, null),
  (9901232, 155861, 43, 'Plugin', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x join mdObject o on o.MDObj_ID = x.Owner_ID where o.Container_ID = <Field_ID>', null, null, null, null, null, null, null),
  (9901233, 149151, 1, 'Field_ID', 'Field ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null, null),
  (9901234, 149151, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901235, 149151, 3, 'Field_No', 'Field No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_No', null, null, null, null, null, null, null, null),
  (9901236, 149151, 4, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_Name', null, null, null, null, null, null, null, null),
  (9901237, 149151, 5, 'Field_Title', 'Field Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Field_Title', null, null, null, null, null, null, null, null),
  (9901238, 149151, 6, 'Category', 'Category', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Category', null, null, null, null, null, null, null, null),
  (9901239, 149151, 7, 'FieldSrc_Code', 'FieldSrc Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FieldSrc_Code', null, '0', null, null, null, null, null, null),
  (9901240, 149151, 8, 'Atom_ID', 'Atom ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Atom_ID', null, '18', null, null, null, null, null, null),
  (9901241, 149151, 9, 'StoreLen', 'StoreLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'StoreLen', null, '0', null, null, null, null, null, null),
  (9901242, 149151, 10, 'DecLen', 'DecLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DecLen', null, '0', null, null, null, null, null, null),
  (9901243, 149151, 11, 'Enum_ID', 'Enum ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Enum_ID', null, null, null, null, null, null, null, null),
  (9901244, 149151, 12, 'IsKeyFlag', 'IsKeyFlag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsKeyFlag', null, '0', null, null, null, null, null, null),
  (9901245, 149151, 13, 'IsVisible', 'IsVisible', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsVisible', null, '1', null, null, null, null, null, null),
  (9901246, 149151, 14, 'IsNullable', 'IsNullable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNullable', null, '1', null, null, null, null, null, null),
  (9901247, 149151, 15, 'IsUnique', 'IsUnique', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUnique', null, null, null, null, null, null, null, null),
  (9901248, 149151, 16, 'IsSearchField', 'IsSearchField', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSearchField', null, null, null, null, null, null, null, null),
  (9901249, 149151, 17, 'IsTitleField', 'IsTitleField', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsTitleField', null, '0', null, null, null, null, null, null),
  (9901250, 149151, 18, 'IsUpdatable', 'IsUpdatable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdatable', null, '1', null, null, null, null, null, null),
  (9901251, 149151, 19, 'IsQueriable', 'IsQueriable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsQueriable', null, '1', null, null, null, null, null, null),
  (9901252, 149151, 20, 'IsNeedSave', 'IsNeedSave', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNeedSave', null, '1', null, null, null, null, null, null),
  (9901253, 149151, 21, 'IsNeedLoad', 'IsNeedLoad', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNeedLoad', null, '1', null, null, null, null, null, null),
  (9901254, 149151, 22, 'IsDisplayZero', 'IsDisplayZero', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDisplayZero', null, null, null, null, null, null, null, null),
  (9901255, 149151, 23, 'IsExport', 'IsExport', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsExport', null, '1', null, null, null, null, null, null),
  (9901256, 149151, 24, 'IsImport', 'IsImport', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsImport', null, '1', null, null, null, null, null, null),
  (9901257, 149151, 25, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901258, 149151, 26, 'MaxValue', 'MaxValue', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MaxValue', null, null, null, null, null, null, null, null),
  (9901259, 149151, 27, 'MinValue', 'MinValue', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MinValue', null, null, null, null, null, null, null, null),
  (9901260, 149151, 28, 'DefaultExpr_ID', 'DefaultExpr ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DefaultExpr_ID', null, null, null, null, null, null, null, null),
  (9901261, 149151, 29, 'DefaultValue', 'DefaultValue', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DefaultValue', null, null, null, null, null, null, null, null),
  (9901262, 149151, 30, 'SelectFieldName', 'SelectFieldName', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SelectFieldName', null, null, null, null, null, null, null, null),
  (9901263, 149151, 31, 'SelectExpr', 'SelectExpr', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SelectExpr', null, null, null, null, null, null, null, null),
  (9901264, 149151, 32, 'RefTable_Code', 'RefTable Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_Code', null, null, null, null, null, null, null, null),
  (9901265, 149151, 33, 'RefTable_ID', 'RefTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_ID', null, null, null, null, null, null, null, null),
  (9901266, 149151, 34, 'RefField_ID', 'RefField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefField_ID', null, null, null, null, null, null, null, null),
  (9901267, 149151, 35, 'ShowField_ID', 'ShowField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ShowField_ID', null, null, null, null, null, null, null, null),
  (9901268, 149151, 36, 'RefWhere', 'RefWhere', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefWhere', null, null, null, null, null, null, null, null),
  (9901269, 149151, 37, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901270, 149151, 38, 'LookupField_ID', 'LookupField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LookupField_ID', null, null, null, null, null, null, null, null),
  (9901271, 149151, 39, 'LookupType_Code', 'LookupType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LookupType_Code', null, null, null, null, null, null, null, null),
  (9901272, 149151, 40, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901273, 149151, 41, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901274, 149151, 42, 'Plugin', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x join mdObject o on o.MDObj_ID = x.Owner_ID where o.Container_ID = <Field_ID>', null, null, null, null, null, null, null),
  (9901275, 157599, 1, 'Field_ID', 'Field ID', 0, 17, 4, 0, 1, 1, 0, 0, 0, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null, null),
  (9901276, 157599, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901277, 157599, 3, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Field_Name', null, null, null, null, null, null, null, null),
  (9901278, 157599, 4, 'Field_Title', 'Field Title', 0, 19, 100, 0, 0, 1, 1, 1, 0, 1, 1, 1, 1, 'Field_Title', null, null, null, null, null, null, null, null),
  (9901279, 157599, 5, 'RefTable_ID', 'RefTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_ID', null, null, 3, 155274, 9901126, null, null, null),
  (9901280, 157599, 6, 'RefField_ID', 'RefField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefField_ID', null, null, null, null, null, null, null, null),
  (9901281, 157599, 7, 'ShowField_ID', 'ShowField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ShowField_ID', null, null, null, null, null, null, null, null),
  (9901282, 77593, 1, 'Field_ID', 'Field ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null, null),
  (9901283, 77593, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901284, 77593, 3, 'Field_No', 'Field No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_No', null, null, null, null, null, null, null, null),
  (9901285, 77593, 4, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_Name', null, null, null, null, null, null, null, null),
  (9901286, 77593, 5, 'Field_Title', 'Field Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Field_Title', null, null, null, null, null, null, null, null),
  (9901287, 77593, 6, 'FieldSrc_Code', 'FieldSrc Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FieldSrc_Code', null, '2', null, null, null, null, null, null),
  (9901288, 77593, 7, 'Atom_ID', 'Atom ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Atom_ID', null, null, null, null, null, null, null, null),
  (9901289, 77593, 8, 'StoreLen', 'StoreLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'StoreLen', null, null, null, null, null, null, null, null),
  (9901290, 77593, 9, 'DecLen', 'DecLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DecLen', null, null, null, null, null, null, null, null),
  (9901291, 77593, 10, 'IsVisible', 'IsVisible', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsVisible', null, '1', null, null, null, null, null, null),
  (9901292, 77593, 11, 'IsUpdatable', 'IsUpdatable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdatable', null, '0', null, null, null, null, null, null),
  (9901293, 77593, 12, 'IsNeedSave', 'IsNeedSave', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNeedSave', null, '0', null, null, null, null, null, null),
  (9901294, 77593, 13, 'IsNeedLoad', 'IsNeedLoad', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNeedLoad', null, '1', null, null, null, null, null, null),
  (9901295, 77593, 14, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901296, 77593, 15, 'SelectFieldName', 'SelectFieldName', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SelectFieldName', null, null, null, null, null, null, null, null),
  (9901297, 77593, 16, 'RefTable_ID', 'RefTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_ID', null, null, null, null, null, null, null, null),
  (9901298, 77593, 17, 'RefField_ID', 'RefField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefField_ID', null, null, null, null, null, null, null, null),
  (9901299, 77593, 18, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901300, 77593, 19, 'LookupField_ID', 'LookupField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LookupField_ID', null, null, 3, 155861, 9901190, null, null, null),
  (9901301, 77593, 20, 'LookupType_Code', 'LookupType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LookupType_Code', null, '2', null, null, null, null, null, null),
  (9901302, 77593, 21, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901303, 310320, 1, 'TableInterface_ID', 'TableInterface ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'TableInterface_ID', null, null, null, null, null, null, null, null),
  (9901304, 310320, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901305, 310320, 3, 'FromTable_ID', 'FromTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromTable_ID', null, null, null, null, null, null, null, null),
  (9901306, 310320, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901307, 313511, 1, 'TableInterface_ID', 'TableInterface ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'TableInterface_ID', null, null, null, null, null, null, null, null),
  (9901308, 313511, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901309, 313511, 3, 'FromTable_ID', 'FromTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromTable_ID', null, null, null, null, null, null, null, null),
  (9901310, 313511, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901311, 9901102, 1, 'TableInterfaceField_ID', 'TableInterfaceField ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'TableInterfaceField_ID', null, null, null, null, null, null, null, null),
  (9901312, 9901102, 2, 'TableInterface_ID', 'TableInterface ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TableInterface_ID', null, null, null, null, null, null, null, null),
  (9901313, 9901102, 3, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901314, 9901102, 4, 'Field_ID', 'Field ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null, null),
  (9901315, 9901102, 5, 'FromField_ID', 'FromField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromField_ID', null, null, null, null, null, null, null, null),
  (9901316, 9901102, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901317, 9901102, 7, 'FromTable_ID', 'From table', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901318, 9901102, 8, 'FromField_No', 'No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901319, 281991, 1, 'Table_ID', 'Table ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901320, 281991, 2, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null, null),
  (9901321, 281991, 3, 'TableType_Code', 'TableType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TableType_Code', null, null, null, null, null, null, null, null),
  (9901322, 281991, 4, 'DB_ID', 'DB ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_ID', null, null, null, null, null, null, null, null),
  (9901323, 281991, 5, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901324, 281991, 6, 'CacheType_Code', 'CacheType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CacheType_Code', null, null, null, null, null, null, null, null),
  (9901325, 281991, 7, 'KeepSeconds', 'KeepSeconds', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'KeepSeconds', null, null, null, null, null, null, null, null),
  (9901326, 281991, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901327, 281991, 9, 'Remark', 'Remark', 0, 19, 100, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901328, 281991, 10, 'NextRefreshTime', 'Next refresh', 0, 19, 100, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901329, 281991, 11, 'ExpiryTime', 'Expires', 0, 19, 100, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901330, 77684, 1, 'Field_Name', 'Field Name', 0, 18, 100, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Field_Name', null, null, null, null, null, null, null, null),
  (9901331, 77684, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, null, null, null, null, null, null),
  (9901332, 77684, 3, 'Field_ID', 'Field ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null, null),
  (9901333, 77684, 4, 'Field_No', 'Field No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_No', null, null, null, null, null, null, null, null),
  (9901334, 77684, 5, 'ModelType', 'Type in the model', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ModelType', null, null, null, null, null, null, null, null),
  (9901335, 77684, 6, 'DBColumn', 'Column in the database', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DBColumn', null, null, null, null, null, null, null, null),
  (9901336, 77684, 7, 'Diff_Code', 'Difference', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Diff_Code', null, null, null, null, null, null, null, null),
  (9901337, 77684, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901338, 95218, 1, 'Path_ID', 'Path ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901339, 95218, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901340, 95218, 3, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901341, 95218, 4, 'Path_Name', 'Path Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_Name', null, null, null, null, null, null, null, null),
  (9901342, 95218, 5, 'Path_Title', 'Path Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Path_Title', null, null, null, null, null, null, null, null),
  (9901343, 95218, 6, 'Short_Name', 'Short Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Short_Name', null, null, null, null, null, null, null, null),
  (9901344, 95218, 7, 'Full_Name', 'Full Name', 0, 19, 400, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Full_Name', null, null, null, null, null, null, null, null),
  (9901345, 95218, 8, 'Tree_No', 'Tree No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Tree_No', null, null, null, null, null, null, null, null),
  (9901346, 95218, 9, 'TreeLevel', 'TreeLevel', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TreeLevel', null, null, null, null, null, null, null, null),
  (9901347, 95218, 10, 'Leaf_Flag', 'Leaf Flag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Leaf_Flag', null, null, null, null, null, null, null, null),
  (9901348, 95218, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901349, 2017222, 1, 'Path_ID', 'Path ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901350, 2017222, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901351, 2017222, 3, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901352, 2017222, 4, 'Path_Name', 'Path Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_Name', null, null, null, null, null, null, null, null),
  (9901353, 2017222, 5, 'Path_Title', 'Path Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Path_Title', null, null, null, null, null, null, null, null),
  (9901354, 2017222, 6, 'Short_Name', 'Short Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Short_Name', null, null, null, null, null, null, null, null),
  (9901355, 2017222, 7, 'Full_Name', 'Full Name', 0, 19, 400, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Full_Name', null, null, null, null, null, null, null, null),
  (9901356, 2017222, 8, 'Tree_No', 'Tree No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Tree_No', null, null, null, null, null, null, null, null),
  (9901357, 2017222, 9, 'TreeLevel', 'TreeLevel', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TreeLevel', null, null, null, null, null, null, null, null),
  (9901358, 2017222, 10, 'Leaf_Flag', 'Leaf Flag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Leaf_Flag', null, null, null, null, null, null, null, null),
  (9901359, 2017222, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901360, 170403, 1, 'Path_ID', 'Path ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901361, 170403, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901362, 170403, 3, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901363, 170403, 4, 'Path_Name', 'Path Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_Name', null, null, null, null, null, null, null, null),
  (9901364, 170403, 5, 'Path_Title', 'Path Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Path_Title', null, null, null, null, null, null, null, null),
  (9901365, 170403, 6, 'Short_Name', 'Short Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Short_Name', null, null, null, null, null, null, null, null),
  (9901366, 170403, 7, 'Full_Name', 'Full Name', 0, 19, 400, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Full_Name', null, null, null, null, null, null, null, null),
  (9901367, 170403, 8, 'Tree_No', 'Tree No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Tree_No', null, null, null, null, null, null, null, null),
  (9901368, 170403, 9, 'TreeLevel', 'TreeLevel', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TreeLevel', null, null, null, null, null, null, null, null),
  (9901369, 170403, 10, 'Leaf_Flag', 'Leaf Flag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Leaf_Flag', null, null, null, null, null, null, null, null),
  (9901370, 170403, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901371, 170403, 12, 'Tables', 'Tables', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdTable x where x.Path_ID = <Path_ID>', null, null, null, null, null, null, null),
  (9901372, 170403, 13, 'Entities', 'Entities', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdEntity x where x.Path_ID = <Path_ID>', null, null, null, null, null, null, null),
  (9901373, 170403, 14, 'Forms', 'Forms', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdForm x where x.Path_ID = <Path_ID>', null, null, null, null, null, null, null),
  (9901374, 2017223, 1, 'Path_ID', 'Path ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901375, 2017223, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901376, 2017223, 3, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901377, 2017223, 4, 'Path_Name', 'Path Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_Name', null, null, null, null, null, null, null, null),
  (9901378, 2017223, 5, 'Path_Title', 'Path Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Path_Title', null, null, null, null, null, null, null, null),
  (9901379, 2017223, 6, 'Short_Name', 'Short Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Short_Name', null, null, null, null, null, null, null, null),
  (9901380, 2017223, 7, 'Full_Name', 'Full Name', 0, 19, 400, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Full_Name', null, null, null, null, null, null, null, null),
  (9901381, 2017223, 8, 'Tree_No', 'Tree No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Tree_No', null, null, null, null, null, null, null, null),
  (9901382, 2017223, 9, 'TreeLevel', 'TreeLevel', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TreeLevel', null, null, null, null, null, null, null, null),
  (9901383, 2017223, 10, 'Leaf_Flag', 'Leaf Flag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Leaf_Flag', null, null, null, null, null, null, null, null),
  (9901384, 2017223, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901385, 318821, 1, 'Path_ID', 'Path ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901386, 318821, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901387, 318821, 3, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901388, 318821, 4, 'Path_Name', 'Path Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_Name', null, null, null, null, null, null, null, null),
  (9901389, 318821, 5, 'Path_Title', 'Path Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Path_Title', null, null, null, null, null, null, null, null),
  (9901390, 318821, 6, 'Short_Name', 'Short Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Short_Name', null, null, null, null, null, null, null, null),
  (9901391, 318821, 7, 'Full_Name', 'Full Name', 0, 19, 400, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Full_Name', null, null, null, null, null, null, null, null),
  (9901392, 318821, 8, 'Tree_No', 'Tree No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Tree_No', null, null, null, null, null, null, null, null),
  (9901393, 318821, 9, 'TreeLevel', 'TreeLevel', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TreeLevel', null, null, null, null, null, null, null, null),
  (9901394, 318821, 10, 'Leaf_Flag', 'Leaf Flag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Leaf_Flag', null, null, null, null, null, null, null, null),
  (9901395, 318821, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901396, 77579, 1, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901397, 77579, 2, 'Entity_Name', 'Entity Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Name', null, null, null, null, null, null, null, null),
  (9901398, 77579, 3, 'Entity_Title', 'Entity Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Entity_Title', null, null, null, null, null, null, null, null),
  (9901399, 77579, 4, 'METable_ID', 'METable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'METable_ID', null, null, null, null, null, null, null, null),
  (9901400, 77579, 5, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901401, 77579, 6, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901402, 77579, 7, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null, null, null),
  (9901403, 77579, 8, 'IsAbstract', 'IsAbstract', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAbstract', null, null, null, null, null, null, null, null),
  (9901404, 77579, 9, 'ClientClass_ID', 'ClientClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClientClass_ID', null, null, null, null, null, null, null, null),
  (9901405, 77579, 10, 'ServerClass_ID', 'ServerClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ServerClass_ID', null, null, null, null, null, null, null, null),
  (9901406, 77579, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901407, 77579, 12, 'PlugIn', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x join mdObject o on o.MDObj_ID = x.Owner_ID where o.Container_ID = <Entity_ID>', null, null, null, null, null, null, null),
  (9901408, 77579, 13, 'PartialCode', 'Partial code', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPartialCode x where x.Owner_ID = <Entity_ID>', null, null, null, null, null, null, null),
  (9901409, 77579, 14, 'Forms', 'Forms', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdForm x where x.Entity_ID = <Entity_ID>', null, null, null, null, null, null, null),
  (9901410, 77579, 15, 'Documents', 'Documents', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, '0', null, null, null, null, null, null, null),
  (9901411, 77579, 16, 'MainTable_ID', 'Main table', 1, 17, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.Table_ID from mdETable x where x.ETable_ID = <METable_ID>', null, null, null, null, null, null, null),
  (9901412, 160842, 1, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901413, 160842, 2, 'Entity_Name', 'Entity Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Name', null, null, null, null, null, null, null, null),
  (9901414, 160842, 3, 'Entity_Title', 'Entity Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Entity_Title', null, null, null, null, null, null, null, null),
  (9901415, 160842, 4, 'METable_ID', 'METable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'METable_ID', null, '0', null, null, null, null, null, null),
  (9901416, 160842, 5, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, '0', null, null, null, null, null, null),
  (9901417, 160842, 6, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901418, 160842, 7, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, '115', null, null, null, null, null, null),
  (9901419, 160842, 8, 'IsAbstract', 'IsAbstract', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAbstract', null, '0', null, null, null, null, null, null),
  (9901420, 160842, 9, 'ClientClass_ID', 'ClientClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClientClass_ID', null, '302', null, null, null, null, null, null),
  (9901421, 160842, 10, 'ServerClass_ID', 'ServerClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ServerClass_ID', null, '301', null, null, null, null, null, null),
  (9901422, 160842, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901423, 160842, 12, 'Table_ID', 'Table', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, 3, 155274, 9901126, null, null, null),
  (9901424, 160842, 13, 'Table_Name', 'Table name', 0, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, null, null, null, null, null, 9901423, 9901127, 3),
  (9901425, 160842, 14, 'Table_Title', 'Table title', 0, 19, 200, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, null, null, null, null, null, 9901423, 9901128, 3),
  (9901426, 9901103, 1, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901427, 9901103, 2, 'Entity_Name', 'Entity Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Name', null, null, null, null, null, null, null, null),
  (9901428, 9901103, 3, 'Entity_Title', 'Entity Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Entity_Title', null, null, null, null, null, null, null, null),
  (9901429, 9901103, 4, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null, null),
  (9901430, 9901103, 5, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901431, 9901103, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901432, 9901103, 7, 'FromEntity_ID', 'From entity', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901433, 77583, 1, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ETable_ID', null, null, null, null, null, null, null, null),
  (9901434, 77583, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901435, 77583, 3, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, 3, 155274, 9901126, null, null, null),
  (9901436, 77583, 4, 'ETable_Name', 'ETable Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_Name', null, null, null, null, null, null, null, null),
  (9901437, 77583, 5, 'ETable_Title', 'ETable Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ETable_Title', null, null, null, null, null, null, null, null),
  (9901438, 77583, 6, 'MasterETable_ID', 'MasterETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MasterETable_ID', null, null, null, null, null, null, null, null),
  (9901439, 77583, 7, 'MasterFieldMap', 'MasterFieldMap', 0, 19, 400, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MasterFieldMap', null, null, null, null, null, null, null, null),
  (9901440, 77583, 8, 'Seq_No', 'Seq No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Seq_No', null, null, null, null, null, null, null, null),
  (9901441, 77583, 9, 'IsMainTable', 'IsMainTable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsMainTable', null, '0', null, null, null, null, null, null),
  (9901442, 77583, 10, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901443, 77583, 11, 'IsDeleteable', 'IsDeleteable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDeleteable', null, '1', null, null, null, null, null, null),
  (9901444, 77583, 12, 'IsInsertable', 'IsInsertable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsInsertable', null, '1', null, null, null, null, null, null),
  (9901445, 77583, 13, 'IsUpdateable', 'IsUpdateable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdateable', null, '1', null, null, null, null, null, null),
  (9901446, 77583, 14, 'IsQueriable', 'IsQueriable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsQueriable', null, '1', null, null, null, null, null, null),
  (9901447, 77583, 15, 'IsStrongRelation', 'IsStrongRelation', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsStrongRelation', null, null, null, null, null, null, null, null),
  (9901448, 77583, 16, 'Refresh_Code', 'Refresh Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Refresh_Code', null, null, null, null, null, null, null, null),
  (9901449, 77583, 17, 'SqlWhere', 'SqlWhere', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SqlWhere', null, null, null, null, null, null, null, null),
  (9901450, 77583, 18, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901451, 77583, 19, 'Table_Name', 'Table name', 2, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, 'Table_Name', null, null, null, null, null, 9901435, 9901127, 2),
  (9901452, 77583, 20, 'Table_Title', 'Table title', 2, 19, 200, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, 'Table_Title', null, null, null, null, null, 9901435, 9901128, 2),
  (9901453, 77583, 21, 'PlugIn', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x where x.Owner_ID = <ETable_ID>', null, null, null, null, null, null, null),
  (9901454, 206700, 1, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ETable_ID', null, null, null, null, null, null, null, null),
  (9901455, 206700, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901456, 206700, 3, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID', null, null, 3, 155274, 9901126, null, null, null),
  (9901457, 206700, 4, 'ETable_Name', 'ETable Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_Name', null, null, null, null, null, null, null, null),
  (9901458, 206700, 5, 'ETable_Title', 'ETable Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ETable_Title', null, null, null, null, null, null, null, null),
  (9901459, 206700, 6, 'MasterETable_ID', 'MasterETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MasterETable_ID', null, null, null, null, null, null, null, null),
  (9901460, 206700, 7, 'MasterFieldMap', 'MasterFieldMap', 0, 19, 400, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MasterFieldMap', null, null, null, null, null, null, null, null),
  (9901461, 206700, 8, 'Seq_No', 'Seq No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Seq_No', null, null, null, null, null, null, null, null),
  (9901462, 206700, 9, 'IsMainTable', 'IsMainTable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsMainTable', null, '0', null, null, null, null, null, null),
  (9901463, 206700, 10, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901464, 206700, 11, 'IsDeleteable', 'IsDeleteable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDeleteable', null, '1', null, null, null, null, null, null),
  (9901465, 206700, 12, 'IsInsertable', 'IsInsertable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsInsertable', null, '1', null, null, null, null, null, null),
  (9901466, 206700, 13, 'IsUpdateable', 'IsUpdateable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdateable', null, '1', null, null, null, null, null, null),
  (9901467, 206700, 14, 'IsQueriable', 'IsQueriable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsQueriable', null, '1', null, null, null, null, null, null),
  (9901468, 206700, 15, 'IsStrongRelation', 'IsStrongRelation', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsStrongRelation', null, null, null, null, null, null, null, null),
  (9901469, 206700, 16, 'Refresh_Code', 'Refresh Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Refresh_Code', null, null, null, null, null, null, null, null),
  (9901470, 206700, 17, 'SqlWhere', 'SqlWhere', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SqlWhere', null, null, null, null, null, null, null, null),
  (9901471, 206700, 18, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901472, 206700, 19, 'Table_Name', 'Table name', 2, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, 'Table_Name', null, null, null, null, null, 9901456, 9901127, 2),
  (9901473, 206700, 20, 'Table_Title', 'Table title', 2, 19, 200, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, 'Table_Title', null, null, null, null, null, 9901456, 9901128, 2),
  (9901474, 206700, 21, 'PlugIn', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x where x.Owner_ID = <ETable_ID>', null, null, null, null, null, null, null),
  (9901475, 77616, 1, 'Function_ID', 'Function ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null, null),
  (9901476, 77616, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901477, 77616, 3, 'Function_No', 'Function No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_No', null, null, null, null, null, null, null, null),
  (9901478, 77616, 4, 'Function_Name', 'Function Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_Name', null, null, null, null, null, null, null, null),
  (9901479, 77616, 5, 'Function_Title', 'Function Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Function_Title', null, null, null, null, null, null, null, null),
  (9901480, 77616, 6, 'FuncType_ID', 'FuncType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FuncType_ID', null, '16', null, null, null, null, null, null),
  (9901481, 77616, 7, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID', null, null, null, null, null, null, null, null),
  (9901482, 77616, 8, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901483, 77616, 9, 'IsUpdateFunc', 'IsUpdateFunc', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdateFunc', null, null, null, null, null, null, null, null),
  (9901484, 77616, 10, 'IsTransaction', 'IsTransaction', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsTransaction', null, null, null, null, null, null, null, null),
  (9901485, 77616, 11, 'IsClientSide', 'IsClientSide', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsClientSide', null, '1', null, null, null, null, null, null),
  (9901486, 77616, 12, 'IsServerSide', 'IsServerSide', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsServerSide', null, '0', null, null, null, null, null, null),
  (9901487, 77616, 13, 'IsSaveFirst', 'IsSaveFirst', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSaveFirst', null, '0', null, null, null, null, null, null),
  (9901488, 77616, 14, 'Refresh_Code', 'Refresh Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Refresh_Code', null, '0', null, null, null, null, null, null),
  (9901489, 77616, 15, 'Context_Code', 'Context Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Context_Code', null, '9', null, null, null, null, null, null),
  (9901490, 77616, 16, 'ParamSelect_Code', 'ParamSelect Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ParamSelect_Code', null, '1', null, null, null, null, null, null),
  (9901491, 77616, 17, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901492, 77616, 18, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901493, 77616, 19, 'Plugin', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x where x.Owner_ID = <Function_ID>', null, null, null, null, null, null, null),
  (9901494, 77616, 20, 'Documents', 'Documents', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, '0', null, null, null, null, null, null, null),
  (9901495, 77617, 1, 'Function_ID', 'Function ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null, null),
  (9901496, 77617, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901497, 77617, 3, 'Function_No', 'Function No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_No', null, null, null, null, null, null, null, null),
  (9901498, 77617, 4, 'Function_Name', 'Function Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_Name', null, null, null, null, null, null, null, null),
  (9901499, 77617, 5, 'Function_Title', 'Function Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Function_Title', null, null, null, null, null, null, null, null),
  (9901500, 77617, 6, 'FuncType_ID', 'FuncType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FuncType_ID', null, '16', null, null, null, null, null, null),
  (9901501, 77617, 7, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID', null, null, null, null, null, null, null, null),
  (9901502, 77617, 8, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901503, 77617, 9, 'IsUpdateFunc', 'IsUpdateFunc', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdateFunc', null, null, null, null, null, null, null, null),
  (9901504, 77617, 10, 'IsTransaction', 'IsTransaction', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsTransaction', null, null, null, null, null, null, null, null),
  (9901505, 77617, 11, 'IsClientSide', 'IsClientSide', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsClientSide', null, '1', null, null, null, null, null, null),
  (9901506, 77617, 12, 'IsServerSide', 'IsServerSide', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsServerSide', null, '0', null, null, null, null, null, null),
  (9901507, 77617, 13, 'IsSaveFirst', 'IsSaveFirst', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSaveFirst', null, '0', null, null, null, null, null, null),
  (9901508, 77617, 14, 'Refresh_Code', 'Refresh Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Refresh_Code', null, '0', null, null, null, null, null, null),
  (9901509, 77617, 15, 'Context_Code', 'Context Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Context_Code', null, '9', null, null, null, null, null, null),
  (9901510, 77617, 16, 'ParamSelect_Code', 'ParamSelect Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ParamSelect_Code', null, '1', null, null, null, null, null, null),
  (9901511, 77617, 17, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901512, 77617, 18, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901513, 77617, 19, 'Plugin', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x where x.Owner_ID = <Function_ID>', null, null, null, null, null, null, null),
  (9901514, 77617, 20, 'Documents', 'Documents', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, '0', null, null, null, null, null, null, null),
  (9901515, 77617, 21, 'Entity_Name', 'Entity', 1, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.Entity_Name from mdEntity x where x.Entity_ID = <Entity_ID>', null, null, null, null, null, null, null),
  (9901516, 9901104, 1, 'Function_ID', 'Function ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null, null),
  (9901517, 9901104, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901518, 9901104, 3, 'Function_Name', 'Function Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_Name', null, null, null, null, null, null, null, null),
  (9901519, 9901104, 4, 'Function_Title', 'Function Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Function_Title', null, null, null, null, null, null, null, null),
  (9901520, 9901104, 5, 'FuncType_ID', 'FuncType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FuncType_ID', null, null, null, null, null, null, null, null),
  (9901521, 9901104, 6, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null, null),
  (9901522, 9901104, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901523, 9901104, 8, 'Parent_ID', 'Ancestor function', 1, 17, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.Function_ID from mdFunction x join mdEntity y on y.Ancestor_ID = x.Entity_ID where y.Entity_ID = <Entity_ID> and x.Function_Name = <Function_Name>', null, null, null, null, null, null, null),
  (9901524, 9901104, 9, 'EntityAncestor_ID', 'Ancestor entity', 1, 17, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select y.Ancestor_ID from mdEntity y where y.Entity_ID = <Entity_ID>', null, null, null, null, null, null, null),
  (9901525, 9901104, 10, 'Entity_Name', 'Entity', 1, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.Entity_Name from mdEntity x where x.Entity_ID = <Entity_ID>', null, null, null, null, null, null, null),
  (9901526, 9901105, 1, 'Function_ID', 'Function ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null, null),
  (9901527, 9901105, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901528, 9901105, 3, 'Function_No', 'Function No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_No', null, null, null, null, null, null, null, null),
  (9901529, 9901105, 4, 'Function_Name', 'Function Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_Name', null, null, null, null, null, null, null, null),
  (9901530, 9901105, 5, 'Function_Title', 'Function Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Function_Title', null, null, null, null, null, null, null, null),
  (9901531, 9901105, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901532, 9901106, 1, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901533, 9901106, 2, 'Entity_Name', 'Entity Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Name', null, null, null, null, null, null, null, null),
  (9901534, 9901106, 3, 'Entity_Title', 'Entity Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Entity_Title', null, null, null, null, null, null, null, null),
  (9901535, 9901106, 4, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901536, 9901106, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901537, 77620, 1, 'FuncType_ID', 'FuncType ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'FuncType_ID', null, null, null, null, null, null, null, null),
  (9901538, 77620, 2, 'FuncType_Name', 'FuncType Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FuncType_Name', null, null, null, null, null, null, null, null),
  (9901539, 77620, 3, 'FuncType_Title', 'FuncType Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'FuncType_Title', null, null, null, null, null, null, null, null),
  (9901540, 77620, 4, 'Category', 'Category', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Category', null, null, null, null, null, null, null, null),
  (9901541, 77620, 5, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901542, 77620, 6, 'IsUpdateFunc', 'IsUpdateFunc', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsUpdateFunc', null, null, null, null, null, null, null, null),
  (9901543, 77620, 7, 'IsTransaction', 'IsTransaction', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsTransaction', null, null, null, null, null, null, null, null),
  (9901544, 77620, 8, 'IsClientSide', 'IsClientSide', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsClientSide', null, null, null, null, null, null, null, null),
  (9901545, 77620, 9, 'IsServerSide', 'IsServerSide', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsServerSide', null, null, null, null, null, null, null, null),
  (9901546, 77620, 10, 'IsSaveFirst', 'IsSaveFirst', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSaveFirst', null, null, null, null, null, null, null, null),
  (9901547, 77620, 11, 'Refresh_Code', 'Refresh Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Refresh_Code', null, null, null, null, null, null, null, null),
  (9901548, 77620, 12, 'Context_Code', 'Context Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Context_Code', null, null, null, null, null, null, null, null),
  (9901549, 77620, 13, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null, null, null),
  (9901550, 77620, 14, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901551, 77620, 15, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901552, 77620, 16, 'Plugin', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x join mdObject o on o.MDObj_ID = x.Owner_ID where o.Container_ID = <FuncType_ID>', null, null, null, null, null, null, null),
  (9901553, 77620, 17, 'Documents', 'Documents', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, '0', null, null, null, null, null, null, null),
  (9901554, 192239, 1, 'Class_ID', 'Class ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null, null),
  (9901555, 192239, 2, 'Assembly_ID', 'Assembly ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Assembly_ID', null, null, null, null, null, null, null, null),
  (9901556, 192239, 3, 'ClassType_ID', 'ClassType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClassType_ID', null, '22', null, null, null, null, null, null),
  (9901557, 192239, 4, 'ClassName', 'ClassName', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClassName', null, null, null, null, null, null, null, null),
  (9901558, 192239, 5, 'ClassTitle', 'ClassTitle', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ClassTitle', null, null, null, null, null, null, null, null),
  (9901559, 192239, 6, 'ScriptText', 'ScriptText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ScriptText', null, null, null, null, null, null, null, null),
  (9901560, 192239, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901561, 192239, 8, 'Assembly_Name', 'Assembly', 1, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.Assembly_Name from mdAssembly x where x.Assembly_ID = <Assembly_ID>', null, null, null, null, null, null, null),
  (9901562, 192239, 9, 'Reference', 'Reference', 0, 19, 100, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1, null, null, null, null, null, null, null, null, null),
  (9901563, 9901107, 1, 'AtomGroup_ID', 'AtomGroup ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'AtomGroup_ID', null, null, null, null, null, null, null, null),
  (9901564, 9901107, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901565, 9901107, 3, 'AtomGroup_Name', 'AtomGroup Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'AtomGroup_Name', null, null, null, null, null, null, null, null),
  (9901566, 9901107, 4, 'AtomGroup_Title', 'AtomGroup Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'AtomGroup_Title', null, null, null, null, null, null, null, null),
  (9901567, 9901107, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901568, 77545, 1, 'Atom_ID', 'Atom ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Atom_ID', null, null, null, null, null, null, null, null),
  (9901569, 77545, 2, 'Atom_Name', 'Atom Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Atom_Name', null, null, null, null, null, null, null, null),
  (9901570, 77545, 3, 'Atom_Title', 'Atom Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Atom_Title', null, null, null, null, null, null, null, null),
  (9901571, 77545, 4, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901572, 77545, 5, 'FieldType_Code', 'FieldType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FieldType_Code', null, null, null, null, null, null, null, null),
  (9901573, 77545, 6, 'Enum_ID', 'Enum ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Enum_ID', null, null, null, null, null, null, null, null),
  (9901574, 77545, 7, 'StoreLen', 'StoreLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'StoreLen', null, '0', null, null, null, null, null, null),
  (9901575, 77545, 8, 'DecLen', 'DecLen', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DecLen', null, '0', null, null, null, null, null, null),
  (9901576, 77545, 9, 'DefaultValue', 'DefaultValue', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DefaultValue', null, null, null, null, null, null, null, null),
  (9901577, 77545, 10, 'MaxValue', 'MaxValue', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MaxValue', null, null, null, null, null, null, null, null),
  (9901578, 77545, 11, 'MinValue', 'MinValue', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MinValue', null, null, null, null, null, null, null, null),
  (9901579, 77545, 12, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, '17', null, null, null, null, null, null),
  (9901580, 77545, 13, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901581, 77545, 14, 'AtomGroup_ID', 'AtomGroup ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'AtomGroup_ID', null, null, null, null, null, null, null, null),
  (9901582, 77545, 15, 'App_ID', 'App ID', 0, 351572, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null, null),
  (9901583, 77545, 16, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ControlType_ID', null, null, null, null, null, null, null, null),
  (9901584, 77545, 17, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901585, 77545, 18, 'PlugIn', 'Plugins', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPlugin x join mdObject o on o.MDObj_ID = x.Owner_ID where o.Container_ID = <Atom_ID>', null, null, null, null, null, null, null),
  (9901586, 77545, 19, 'PartialCode', 'Partial code', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select count(*) from mdPartialCode x where x.Owner_ID = <Atom_ID>', null, null, null, null, null, null, null),
  (9901587, 77545, 20, 'Documents', 'Documents', 1, 267, 4, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, '0', null, null, null, null, null, null, null),
  (9901588, 9901108, 1, 'EnumGroup_ID', 'EnumGroup ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'EnumGroup_ID', null, null, null, null, null, null, null, null),
  (9901589, 9901108, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null, null),
  (9901590, 9901108, 3, 'EnumGroup_Name', 'EnumGroup Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EnumGroup_Name', null, null, null, null, null, null, null, null),
  (9901591, 9901108, 4, 'EnumGroup_Title', 'EnumGroup Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'EnumGroup_Title', null, null, null, null, null, null, null, null),
  (9901592, 9901108, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901593, 9901109, 1, 'Enum_ID', 'Enum ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Enum_ID', null, null, null, null, null, null, null, null),
  (9901594, 9901109, 2, 'EnumGroup_ID', 'EnumGroup ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EnumGroup_ID', null, null, null, null, null, null, null, null),
  (9901595, 9901109, 3, 'Enum_No', 'Enum No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Enum_No', null, null, null, null, null, null, null, null),
  (9901596, 9901109, 4, 'Enum_Title', 'Enum Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Enum_Title', null, null, null, null, null, null, null, null),
  (9901597, 9901109, 5, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901598, 9901109, 6, 'EnumClass_ID', 'EnumClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EnumClass_ID', null, '0', null, null, null, null, null, null),
  (9901599, 9901109, 7, 'IsFlags', 'IsFlags', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsFlags', null, '0', null, null, null, null, null, null),
  (9901600, 9901109, 8, 'IsDynamic', 'IsDynamic', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDynamic', null, '0', null, null, null, null, null, null),
  (9901601, 9901109, 9, 'IsAppend', 'IsAppend', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAppend', null, '0', null, null, null, null, null, null),
  (9901602, 9901109, 10, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901603, 9901110, 1, 'EnumItem_ID', 'EnumItem ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'EnumItem_ID', null, null, null, null, null, null, null, null),
  (9901604, 9901110, 2, 'Enum_ID', 'Enum ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Enum_ID', null, null, null, null, null, null, null, null),
  (9901605, 9901110, 3, 'EnumItem_Code', 'EnumItem Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EnumItem_Code', null, null, null, null, null, null, null, null),
  (9901606, 9901110, 4, 'EnumItem_Name', 'EnumItem Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EnumItem_Name', null, null, null, null, null, null, null, null),
  (9901607, 9901110, 5, 'EnumItem_Title', 'EnumItem Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'EnumItem_Title', null, null, null, null, null, null, null, null),
  (9901608, 9901110, 6, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null, null),
  (9901609, 9901110, 7, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, '1', null, null, null, null, null, null),
  (9901610, 9901110, 8, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null, null, null),
  (9901611, 9901110, 9, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901612, 91056, 1, 'Provider_ID', 'Provider ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Provider_ID', null, null, null, null, null, null, null, null),
  (9901613, 91056, 2, 'Type_Name', 'Type Name', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Type_Name', null, null, null, null, null, null, null, null),
  (9901614, 91056, 3, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null, null),
  (9901615, 91056, 4, 'IDField_Name', 'IDField Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IDField_Name', null, null, null, null, null, null, null, null),
  (9901616, 91056, 5, 'IDType_Code', 'IDType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IDType_Code', null, null, null, null, null, null, null, null),
  (9901617, 91056, 6, 'NameField_Name', 'NameField Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'NameField_Name', null, null, null, null, null, null, null, null),
  (9901618, 91056, 7, 'VerField_Name', 'VerField Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'VerField_Name', null, null, null, null, null, null, null, null),
  (9901619, 91056, 8, 'GroupField_Name', 'GroupField Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'GroupField_Name', null, null, null, null, null, null, null, null),
  (9901620, 91056, 9, 'LoadSize_Code', 'LoadSize Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LoadSize_Code', null, null, null, null, null, null, null, null),
  (9901621, 91056, 10, 'LoadSQL', 'LoadSQL', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LoadSQL', null, null, null, null, null, null, null, null),
  (9901622, 91056, 11, 'DB_ID', 'DB ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DB_ID', null, null, null, null, null, null, null, null),
  (9901623, 91056, 12, 'Assembly_ID', 'Assembly ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Assembly_ID', null, null, null, null, null, null, null, null),
  (9901624, 91056, 13, 'ClientCaches', 'ClientCaches', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClientCaches', null, null, null, null, null, null, null, null),
  (9901625, 91056, 14, 'ServerCaches', 'ServerCaches', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ServerCaches', null, null, null, null, null, null, null, null),
  (9901626, 91056, 15, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901627, 77539, 1, 'DB_ID', 'DB ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'DB_ID', null, null, null, null, null, null, null, null),
  (9901628, 77539, 2, 'DB_Name', 'DB Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'DB_Name', null, null, null, null, null, null, null, null),
  (9901629, 77539, 3, 'SectionType_Code', 'SectionType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SectionType_Code', null, null, null, null, null, null, null, null),
  (9901630, 77539, 4, 'DBCreateUser_View', 'DBCreateUser View', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DBCreateUser_View', null, null, null, null, null, null, null, null),
  (9901631, 77539, 5, 'DBCreateRole_View', 'DBCreateRole View', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DBCreateRole_View', null, null, null, null, null, null, null, null),
  (9901632, 77539, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901633, 9901111, 1, 'Software_UID', 'Software UID', 0, 22, 16, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Software_UID', null, null, null, null, null, null, null, null),
  (9901634, 9901111, 2, 'Software_Name', 'Software Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Software_Name', null, null, null, null, null, null, null, null),
  (9901635, 9901111, 3, 'Vendor_UID', 'Vendor UID', 0, 22, 16, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Vendor_UID', null, null, null, null, null, null, null, null),
  (9901636, 9901111, 4, 'FromRevision', 'FromRevision', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromRevision', null, null, null, null, null, null, null, null),
  (9901637, 9901111, 5, 'ToRevision', 'ToRevision', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ToRevision', null, null, null, null, null, null, null, null),
  (9901638, 9901111, 6, 'IsLocked', 'IsLocked', 0, 158265, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsLocked', null, null, null, null, null, null, null, null),
  (9901639, 9901111, 7, 'Create_UserID', 'Create UserID', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Create_UserID', null, null, null, null, null, null, null, null),
  (9901640, 9901111, 8, 'Create_Time', 'Create Time', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Create_Time', null, null, null, null, null, null, null, null),
  (9901641, 9901111, 9, 'Modified_UserID', 'Modified UserID', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Modified_UserID', null, null, null, null, null, null, null, null),
  (9901642, 9901111, 10, 'Modified_Time', 'Modified Time', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Modified_Time', null, null, null, null, null, null, null, null),
  (9901643, 9901111, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901644, 9901111, 12, 'Create_User', 'Created by', 1, 19, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.User_Name from mdUser x where x.User_ID = <Create_UserID>', null, null, null, null, null, null, null),
  (9901645, 9901111, 13, 'Modified_User', 'Changed by', 1, 19, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, null, 'select x.User_Name from mdUser x where x.User_ID = <Modified_UserID>', null, null, null, null, null, null, null),
  (9901646, 188514, 1, 'Table_UID', 'Table UID', 0, 22, 16, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Table_UID', null, null, null, null, null, null, null, null),
  (9901647, 188514, 2, 'Software_UID', 'Software UID', 0, 22, 16, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Software_UID', null, null, null, null, null, null, null, null),
  (9901648, 188514, 3, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null, null),
  (9901649, 188514, 4, 'Table_Title', 'Table Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Table_Title', null, null, null, null, null, null, null, null),
  (9901650, 188514, 5, 'Define', 'Define', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Define', null, null, null, null, null, null, null, null),
  (9901651, 188514, 6, 'MD5HashCode', 'MD5HashCode', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MD5HashCode', null, null, null, null, null, null, null, null),
  (9901652, 188514, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901653, 1000094, 1, 'CreateUser', 'Created by', 0, 19, 100, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'CreateUser', null, null, null, null, null, null, null, null),
  (9901654, 1000094, 2, 'ModifyUser', 'Changed by', 0, 19, 100, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'ModifyUser', null, null, null, null, null, null, null, null),
  (9901655, 9901112, 1, 'DB_ID', 'DB ID', 0, 17, 4, 0, 1, 1, 0, 0, 0, 1, 1, 1, 1, 'DB_ID', null, null, null, null, null, null, null, null),
  (9901656, 9901112, 2, 'RealDB_Name', 'Database', 0, 18, 100, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'RealDB_Name', null, null, null, null, null, null, null, null),
  (9901657, 9901112, 3, 'Timestamp', 'Timestamp', 0, 263, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901658, 9901113, 1, 'EntityInterface_ID', 'EntityInterface ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'EntityInterface_ID', null, null, null, null, null, null, null, null),
  (9901659, 9901113, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901660, 9901113, 3, 'FromEntity_ID', 'FromEntity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromEntity_ID', null, null, null, null, null, null, null, null),
  (9901661, 9901113, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901662, 9901115, 1, 'EntityInterface_ID', 'EntityInterface ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'EntityInterface_ID', null, null, null, null, null, null, null, null),
  (9901663, 9901115, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901664, 9901115, 3, 'FromEntity_ID', 'FromEntity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromEntity_ID', null, null, null, null, null, null, null, null),
  (9901665, 9901115, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901666, 9901116, 1, 'EntityInterfaceTable_ID', 'EntityInterfaceTable ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'EntityInterfaceTable_ID', null, null, null, null, null, null, null, null),
  (9901667, 9901116, 2, 'EntityInterface_ID', 'EntityInterface ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EntityInterface_ID', null, null, null, null, null, null, null, null),
  (9901668, 9901116, 3, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901669, 9901116, 4, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID', null, null, null, null, null, null, null, null),
  (9901670, 9901116, 5, 'FromEntity_ID', 'FromEntity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromEntity_ID', null, null, null, null, null, null, null, null),
  (9901671, 9901116, 6, 'FromETable_ID', 'FromETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromETable_ID', null, null, null, null, null, null, null, null),
  (9901672, 9901116, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null),
  (9901673, 9901117, 1, 'EntityInterfaceFunc_ID', 'EntityInterfaceFunc ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'EntityInterfaceFunc_ID', null, null, null, null, null, null, null, null),
  (9901674, 9901117, 2, 'EntityInterface_ID', 'EntityInterface ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EntityInterface_ID', null, null, null, null, null, null, null, null),
  (9901675, 9901117, 3, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null, null),
  (9901676, 9901117, 4, 'Function_ID', 'Function ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null, null),
  (9901677, 9901117, 5, 'FromEntity_ID', 'FromEntity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromEntity_ID', null, null, null, null, null, null, null, null),
  (9901678, 9901117, 6, 'FromFunction_ID', 'FromFunction ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromFunction_ID', null, null, null, null, null, null, null, null),
  (9901679, 9901117, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 1, 0, 1, 1, 'Timestamp', null, null, null, null, null, null, null, null);
-- the tables that implement an interface table
insert into mdTableInterface (TableInterface_ID, Table_ID, FromTable_ID) values
  (9901680, 9901111, 1000094);
insert into mdTableInterfaceField (TableInterfaceField_ID, TableInterface_ID, Table_ID, Field_ID, FromField_ID) values
  (9901681, 9901680, 9901111, 9901644, 9901653),
  (9901682, 9901680, 9901111, 9901645, 9901654);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (195576, 'mdTable_Edit_Base', 'Tables', 9901683, 0, 9, 0, 1, 302, 301, 0, 0, 44378),
  (155361, 'mdTable_List', 'Tables', 9901697, 0, 9, 195576, 0, 302, 301, 0, 0, 44332),
  (149286, 'mdTable_Edit', 'Table', 9901698, 0, 9, 195576, 0, 302, 301, 0, 0, 44331),
  (167881, 'mdTable_Add', 'New table', 9901708, 0, 9, 0, 0, 302, 301, 0, 0, 44347),
  (2003306, 'mdTable_Dup', 'Duplicate a table', 9901711, 0, 9, 0, 0, 302, 301, 0, 0, 44424),
  (310299, 'mdTableInterface_Add', 'New table interface', 9901713, 0, 9, 0, 0, 302, 301, 0, 0, 44404),
  (281992, 'mdTableCache_Edit', 'Table caches', 9901717, 0, 9, 0, 0, 302, 301, 0, 0, 44392),
  (155986, 'mdField_List', 'Fields', 9901726, 0, 9, 0, 0, 302, 301, 0, 0, 44333),
  (158205, 'mdField_LookupSet', 'Lookup of a field', 9901728, 0, 9, 0, 0, 302, 301, 0, 0, 44337),
  (195899, 'mdEntity_Edit_Base', 'Entities', 9901732, 0, 9, 0, 1, 302, 301, 0, 0, 44379),
  (165665, 'mdEntity_List', 'Entities', 9901738, 0, 9, 195899, 0, 302, 301, 0, 0, 44344),
  (16267, 'mdEntity_Edit', 'Entity', 9901740, 0, 9, 195899, 0, 302, 301, 0, 0, 44299),
  (160834, 'mdEntity_Add', 'New entity', 9901753, 0, 9, 0, 0, 302, 301, 0, 0, 44342),
  (351878, 'mdEntity_Dup', 'Duplicate an entity', 9901755, 0, 9, 0, 0, 302, 301, 0, 0, 44421),
  (9901114, 'mdETable_List', 'Entity tables', 9901757, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (339437, 'mdEntityInterface_Add', 'New entity interface', 9901759, 0, 9, 0, 0, 302, 301, 0, 0, 44420),
  (16295, 'mdFunction_Edit', 'Functions', 9901764, 0, 9, 0, 0, 302, 301, 0, 0, 44306),
  (9901118, 'mdFunction_List', 'Functions', 9901766, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (9901119, 'mdFunction_Tree', 'Function tree', 9901767, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (326227, 'mdFunction_SearchHelps', 'Find functions', 9901768, 0, 9, 0, 0, 302, 301, 0, 0, 44412),
  (9901120, 'mdFuncType_Edit', 'Function types', 9901771, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (9901121, 'mdExpress_Edit', 'Expressions', 9901772, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (16247, 'mdAtom_Edit', 'Atoms', 9901774, 0, 9, 0, 0, 302, 301, 0, 0, 44294),
  (16273, 'mdEnum_List', 'Enumerations', 9901777, 0, 9, 0, 0, 302, 301, 0, 0, 44300),
  (9901122, 'mdEnum_Edit', 'Enumeration', 9901786, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (9901123, 'mdPath_List', 'Paths', 9901788, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (170404, 'mdPath_Edit', 'Path', 9901789, 0, 9, 0, 0, 302, 301, 0, 0, 44349),
  (118423, 'mdPath_Help', 'Paths', 9901790, 0, 9, 0, 0, 302, 301, 0, 0, 44325),
  (9901124, 'mdPath_TreeHelps', 'Paths', 9901791, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (91059, 'mdProvider', 'Providers', 9901792, 0, 9, 0, 0, 302, 301, 0, 0, 44319),
  (9901125, 'mdAdditionalDatabase', 'Additional databases', 9901795, 0, 9, 0, 0, 302, 301, 0, 0, null),
  (188075, 'mdSoftware_Edit', 'Software versions', 9901796, 0, 9, 0, 0, 302, 301, 0, 0, 44366),
  (188516, 'Repository_Table_Edit', 'Tables of the software', 9901801, 0, 9, 0, 0, 302, 301, 0, 0, 44367);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsChgAsChildChg, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9901683, 195576, 149064, 'Table', 'Table', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901696, 155361, 95218, 'Path', 'Paths', 0, null, 1, 0, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901697, 155361, 155274, 'Table', 'Tables', 0, null, 2, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901698, 149286, 149064, 'Table', 'Table', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901699, 149286, 149151, 'Field', 'Fields', 9901698, 'Table_ID=Table_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901700, 149286, 310320, 'mdTableInterface_Edit', 'Table interfaces', 9901698, 'Table_ID=Table_ID', 3, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901701, 149286, 77684, 'MDTableDiffStruct', 'Structure against the database', 9901698, 'Table_ID=Table_ID', 4, 0, 1, 1, 0, 0, 0, 1, 1, 0),
  (9901708, 167881, 167916, 'Table', 'New table', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901709, 167881, 149151, 'Field', 'Fields', 9901708, 'Table_ID=Table_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901711, 2003306, 9901101, 'Table', 'Duplicate a table', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901713, 310299, 313511, 'mdTableInterface_Add', 'New table interface', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901714, 310299, 9901102, 'Field', 'Fields of a table interface', 9901713, 'TableInterface_ID=TableInterface_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901717, 281992, 281991, 'mymda_TableCache', 'Cached tables', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901726, 155986, 155861, 'Field', 'Fields', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901728, 158205, 157599, 'mdField_ParentField', 'Reference of a field', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901729, 158205, 77593, 'Field', 'Lookup fields', 9901728, 'Field_ID=Parent_ID,Table_ID=Table_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901732, 195899, 77579, 'Entity', 'Entity', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901737, 165665, 95218, 'Path', 'Paths', 0, null, 1, 0, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901738, 165665, 77579, 'Entity', 'Entity', 0, null, 2, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901740, 16267, 77579, 'Entity', 'Entity', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901741, 16267, 77583, 'ETable', 'Entity tables', 9901740, 'Entity_ID=Entity_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901742, 16267, 77616, 'Function', 'Functions', 9901740, 'Entity_ID=Entity_ID', 3, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901743, 16267, 9901113, 'EntityInterface', 'Entity interfaces', 9901740, 'Entity_ID=Entity_ID', 4, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901753, 160834, 160842, 'Entity', 'New entity', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901755, 351878, 9901103, 'Entity', 'Duplicate an entity', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901757, 9901114, 77579, 'Entity', 'Entity', 0, null, 1, 1, 1, 1, 0, 0, 1, 1, 0, 0),
  (9901758, 9901114, 206700, 'ETable', 'Entity tables', 9901757, 'Entity_ID=Entity_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901759, 339437, 9901115, 'EntityInterface', 'New entity interface', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901760, 339437, 9901116, 'ETable', 'Tables of an entity interface', 9901759, 'EntityInterface_ID=EntityInterface_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901761, 339437, 9901117, 'Func', 'Functions of an entity interface', 9901759, 'EntityInterface_ID=EntityInterface_ID', 3, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901764, 16295, 77616, 'Function', 'Functions', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901766, 9901118, 77617, 'Function', 'Functions', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901767, 9901119, 9901104, 'Function', 'Function tree', 0, null, 1, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901768, 326227, 9901105, 'Function', 'Functions', 0, null, 1, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901769, 326227, 9901106, 'mdFunction_SearchEntity', 'Entities', 0, null, 2, 0, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901771, 9901120, 77620, 'FuncType', 'Function types', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901772, 9901121, 192239, 'Express', 'Expressions', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901773, 16247, 9901107, 'Group', 'Atom groups', 0, null, 1, 0, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901774, 16247, 77545, 'Atom', 'Atoms', 0, null, 2, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901776, 16273, 9901108, 'mdEnumGroup', 'Enumeration groups', 0, null, 1, 0, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901777, 16273, 9901109, 'mdEnum', 'Enumerations', 0, null, 2, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901778, 16273, 9901110, 'mdEnumItem', 'Enumeration items', 9901777, 'Enum_ID=Enum_ID', 3, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901786, 9901122, 9901109, 'Enum', 'Enumerations', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901787, 9901122, 9901110, 'EnumItem', 'Enumeration items', 9901786, 'Enum_ID=Enum_ID', 2, 0, 1, 1, 1, 1, 1, 1, 1, 0),
  (9901788, 9901123, 2017222, 'Path', 'Paths', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901789, 170404, 170403, 'Path', 'Path', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901790, 118423, 2017223, 'mdPath_Help', 'Paths', 0, null, 1, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901791, 9901124, 318821, 'Path', 'Paths', 0, null, 1, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9901792, 91059, 91056, 'mdProvider', 'Providers', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901795, 9901125, 77539, 'mdDB', 'Additional databases', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901796, 188075, 9901111, 'mdSoftware_Edit', 'Software versions', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9901800, 188516, 9901111, 'Repository_Table', 'Software versions', 0, null, 1, 0, 1, 1, 0, 0, 1, 1, 0, 0),
  (9901801, 188516, 188514, 'Repository_Table_Edit', 'Tables of the software', 9901800, 'Software_UID=Software_UID', 2, 1, 1, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9901684, 195576, 1, 'Insert', 'New table', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901685, 195576, 2, 'Duplicate', 'Duplicate', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901686, 195576, 3, 'Table_Test', 'Test', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901687, 195576, 4, 'Table_DB2Model', 'Structure from the database', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901688, 195576, 5, 'Table_Edit', 'Edit', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901689, 195576, 6, 'Table_UpdateIndex', 'Update the indexes', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901690, 195576, 7, 'Table_FieldSet', 'Fields from a table', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901691, 195576, 8, 'Table_Index', 'Indexes', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901692, 195576, 9, 'Table_FormQuery', 'Forms', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901693, 195576, 10, 'Table_CreateEntity', 'New entity', 16, 9901683, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901694, 195576, 11, 'Table_UpdateStruct', 'Create or update the database table', 16, 9901683, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 1),
  (9901695, 195576, 12, 'Table_DiffStruct', 'Compare with the database', 16, 9901683, 0, 0, 0, 1, 1, 1, 1, 1, 0, 0, 1),
  (9901702, 149286, 1, 'TableInterface_Add', 'Add an interface', 16, 9901698, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901703, 149286, 2, 'TableInterface_Query', 'Tables of the interface', 16, 9901698, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901704, 149286, 3, 'Field_AddLookup', 'Lookup', 16, 9901699, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901705, 149286, 4, 'Field_Controls', 'Controls of the field', 16, 9901699, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901706, 149286, 5, 'FieldRef_Box', 'References', 16, 9901698, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901707, 149286, 6, 'Field_Edit', 'Edit the field', 16, 9901699, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901710, 167881, 1, 'Confirm', 'OK', 16, 9901708, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9901712, 2003306, 1, 'Confirm', 'OK', 16, 9901711, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9901715, 310299, 1, 'LoadDTable', 'Fields of the interface', 16, 9901713, 0, 0, 0, 1, 0, 0, 1, 1, 0, 0, 1),
  (9901716, 310299, 2, 'Confirm', 'OK', 16, 9901713, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901718, 281992, 1, 'RemoveAllCache', 'Clear all caches', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901719, 281992, 2, 'RemoveCache', 'Clear the cache', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901720, 281992, 3, 'Refresh', 'Reload', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901721, 281992, 4, 'RefreshAll', 'Refresh all', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901722, 281992, 5, 'RefreshCurrentTable', 'Refresh the table', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901723, 281992, 6, 'RefreshCurrentNext', 'Refresh from here', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901724, 281992, 7, 'CheckCanCache', 'Check', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901725, 281992, 8, 'MakeStandardDB', 'New cache database', 16, 9901717, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901727, 155986, 1, 'Field_AddLookup', 'Lookup', 16, 9901726, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901730, 158205, 1, 'Confirm', 'OK', 16, 9901728, 0, 0, 0, 1, 0, 0, 1, 1, 0, 0, 1),
  (9901731, 158205, 2, 'LoadDTable', 'Lookup fields of the field', 16, 9901728, 0, 0, 0, 1, 0, 0, 1, 1, 0, 0, 1),
  (9901733, 195899, 1, 'Insert', 'New entity', 16, 9901732, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901734, 195899, 2, 'Duplicate', 'Duplicate', 16, 9901732, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901735, 195899, 3, 'Test', 'Test', 16, 9901732, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901736, 195899, 4, 'Entity_CreateForm', 'New form', 16, 9901732, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901739, 165665, 1, 'Table_Edit', 'Edit', 16, 9901738, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901744, 16267, 1, 'Func_Ancestor', 'Ancestor function', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901745, 16267, 2, 'Func_Inheriting', 'Inheriting functions', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901746, 16267, 3, 'Func_Compare', 'Compare', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901747, 16267, 4, 'Func_PropReset', 'Reset the properties', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901748, 16267, 5, 'Func_ResetToAncestor1', 'As the ancestor', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901749, 16267, 6, 'Func_ResetToAncestor2', 'As the ancestor (all)', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901750, 16267, 7, 'Func_ResetAllInheriter', 'Reset the inheritors', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901751, 16267, 8, 'Func_Inheriter_Set', 'Inherit functions', 16, 9901742, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901752, 16267, 9, 'Entity_AddInterface', 'Add an interface', 16, 9901740, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901754, 160834, 1, 'Confirm', 'OK', 16, 9901753, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9901756, 351878, 1, 'Confirm', 'OK', 16, 9901755, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9901762, 339437, 1, 'Confirm', 'OK', 16, 9901759, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901763, 339437, 2, 'LoadDTable', 'Tables and functions of the interface', 16, 9901759, 0, 0, 0, 1, 0, 0, 1, 1, 0, 0, 1),
  (9901765, 16295, 1, 'CopyPlugins', 'Copy the plugins', 16, 9901764, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901770, 326227, 1, 'FunctionSearch', 'Functions of the entity', 16, 9901768, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901775, 16247, 1, 'OpenEdit', 'Edit', 16, 9901774, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901779, 16273, 1, 'CreatePatch', 'Patch', 16, 9901777, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901780, 16273, 2, 'CodeGenerate', 'Code', 16, 9901777, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901781, 16273, 3, 'ExtractItem', 'Items from the code', 16, 9901777, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901782, 16273, 4, 'OpenEdit', 'Edit', 16, 9901777, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901783, 16273, 5, 'FieldRefence', 'Fields', 16, 9901777, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901784, 16273, 6, 'PluginTypeRefer', 'Plugin types', 16, 9901777, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901785, 16273, 7, 'AtomRefer', 'Atoms', 16, 9901777, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901793, 91059, 1, 'Test1', 'Load all', 16, 9901792, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901794, 91059, 2, 'Test', 'Load', 16, 9901792, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901797, 188075, 1, 'Update', 'Update', 16, 9901796, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901798, 188075, 2, 'Commit', 'Commit', 16, 9901796, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901799, 188075, 3, 'Init', 'Initialize', 16, 9901796, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901802, 188516, 1, 'Insert', 'New table', 16, 9901801, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1),
  (9901803, 188516, 2, 'SychTable', 'Synchronize', 16, 9901801, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 1);
-- the SQL of the server functions of the designer's entities (their owners, the functions as objects of the socket hosts of
-- app 9, are the mdObject rows that part 2 makes for every function of those hosts)
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9901804, 9901694, 'Create or update the database table', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901807, 9901695, 'Compare with the database', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901810, 9901710, 'OK', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901813, 9901712, 'OK', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901816, 9901715, 'Fields of the interface', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901819, 9901715, 'Fields of the interface', 13, 110, 9905021, 0, 0, 0, 1, 0, 1),
  (9901822, 9901730, 'OK', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901825, 9901731, 'Lookup fields of the field', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901828, 9901731, 'Lookup fields of the field', 13, 110, 9905021, 0, 0, 0, 1, 0, 1),
  (9901831, 9901754, 'OK', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901834, 9901756, 'OK', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901837, 9901763, 'Tables and functions of the interface', 13, 100, 2902611, 0, 0, 0, 1, 0, 1),
  (9901840, 9901763, 'Tables and functions of the interface', 13, 110, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9901805, 9901804, 2902612, 'exec mdTable_DBStruct @Table_ID, 1', 0, 1, 0, 0, 0),
  (9901806, 9901804, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901808, 9901807, 2902612, 'exec mdTable_DBStruct @Table_ID, 0', 0, 1, 0, 0, 0),
  (9901809, 9901807, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901811, 9901810, 2902612, 'exec mdTable_DBStruct @Table_ID, 1', 0, 1, 0, 0, 0),
  (9901812, 9901810, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901814, 9901813, 2902612, 'exec mdTable_Duplicate @FromTable_ID, @Table_ID', 0, 1, 0, 0, 0),
  (9901815, 9901813, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901817, 9901816, 2902612, 'select @FromTable_ID as FromTable_ID, f.Field_ID as FromField_ID, f.Field_No as FromField_No, @Table_ID as Table_ID, t.Field_ID from mdField f left join mdField t on t.Table_ID = @Table_ID and t.Field_Name = f.Field_Name where f.Table_ID = @FromTable_ID order by f.Field_No', 0, 1, 0, 0, 0),
  (9901818, 9901816, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901820, 9901819, 9905022, 'e.Add("DataSet", ParamDirection.Output, e["SQLResult"].Value); return false;', 0, 0, 0, 0, 0),
  (9901821, 9901819, 9905023, 'Welroren.MDA.PlugIn.MDFunctionAdapterEventType.Executed', 0, 1, 0, 0, 0),
  (9901823, 9901822, 2902612, 'update mdField set RefTable_Code = 3, RefTable_ID = @RefTable_ID, RefField_ID = @RefField_ID, ShowField_ID = @ShowField_ID where Field_ID = @Field_ID', 0, 1, 0, 0, 0),
  (9901824, 9901822, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901826, 9901825, 2902612, 'select Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsVisible, IsUpdatable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, RefTable_ID, RefField_ID, Parent_ID, LookupField_ID, LookupType_Code, Timestamp from mdField where Parent_ID = @Field_ID order by Field_No', 0, 1, 0, 0, 0),
  (9901827, 9901825, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901829, 9901828, 9905022, 'e.Add("DataSet", ParamDirection.Output, e["SQLResult"].Value); return false;', 0, 0, 0, 0, 0),
  (9901830, 9901828, 9905023, 'Welroren.MDA.PlugIn.MDFunctionAdapterEventType.Executed', 0, 1, 0, 0, 0),
  (9901832, 9901831, 2902612, 'exec mdEntity_FromTable @Entity_ID, @Table_ID', 0, 1, 0, 0, 0),
  (9901833, 9901831, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901835, 9901834, 2902612, 'exec mdEntity_Duplicate @FromEntity_ID, @Entity_ID', 0, 1, 0, 0, 0),
  (9901836, 9901834, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901838, 9901837, 2902612, 'select @Entity_ID as Entity_ID, t.ETable_ID, e.Entity_ID as FromEntity_ID, e.ETable_ID as FromETable_ID from mdETable e left join mdETable t on t.Entity_ID = @Entity_ID and t.ETable_Name = e.ETable_Name where e.Entity_ID = @FromEntity_ID; select @Entity_ID as Entity_ID, g.Function_ID, f.Entity_ID as FromEntity_ID, f.Function_ID as FromFunction_ID from mdFunction f left join mdFunction g on g.Entity_ID = @Entity_ID and g.Function_Name = f.Function_Name where f.Entity_ID = @FromEntity_ID', 0, 1, 0, 0, 0),
  (9901839, 9901837, 2902614, 'Welroren.MDA.PlugIn.FuncExecutorOption.Execute', 0, 1, 0, 0, 0),
  (9901841, 9901840, 9905022, 'e.Add("DataSet", ParamDirection.Output, e["SQLResult"].Value); return false;', 0, 0, 0, 0, 0),
  (9901842, 9901840, 9905023, 'Welroren.MDA.PlugIn.MDFunctionAdapterEventType.Executed', 0, 1, 0, 0, 0);
-- the forms of the designer's jobs, by the names that its code opens
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (9901843, 'mdTable.List', 'Tables', 155361, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9901869, 'mdTable.Add', 'New table', 167881, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, null),
  (9901889, 'mdTable.Edit', 'Table', 149286, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (342749, 'mdTable.Edit_Table', 'Table and fields', 149286, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42982),
  (9901963, 'mdTable.Edit_Field', 'Field', 149286, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9901975, 'mdTable_Dup', 'Duplicate a table', 2003306, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, null),
  (2007936, 'mdTable_James', 'Tables (sum)', 155361, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42994),
  (9901991, 'mdTableInterface_Add', 'New table interface', 310299, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, null),
  (9902004, 'mdTableCache.Edit', 'Table caches', 281992, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902023, 'mdTable.Help', 'Tables', 155361, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4, null),
  (9902028, 'mdField.List', 'Fields', 155986, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902052, 'mdField.LookupSet', 'Lookup of a field', 158205, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, null),
  (9902071, 'mdEntity.List', 'Entities', 165665, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902091, 'mdEntity.Add', 'New entity', 160834, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, null),
  (9902101, 'mdEntity.Edit', 'Entity', 16267, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902130, 'mdEntity_Dup', 'Duplicate an entity', 351878, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, null),
  (9902138, 'mdETable.List', 'Entity tables', 9901114, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902154, 'mdEntityInterface_Add', 'New entity interface', 339437, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, null),
  (9902169, 'mdFunction.List', 'Functions', 9901118, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902181, 'mdFunction.Edit', 'Functions', 16295, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (207948, 'mdFunction.Tree', 'Function tree', 9901119, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42937),
  (9902198, 'mdFunction_SearchHelps', 'Find functions', 326227, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902210, 'mdFuncType.Edit', 'Function types', 9901120, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902220, 'mdExpress.Edit', 'Expressions', 9901121, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902229, 'mdAtom_Edit', 'Atoms', 16247, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902245, 'mdAtom.List', 'Atoms', 16247, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902255, 'mdEnum.List', 'Enumerations', 16273, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (48236, 'mdEnum.Edit', 'Enumeration', 9901122, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42845),
  (209617, 'mdEnum.Edit_OB', 'Enumeration', 9901122, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42940),
  (9902291, 'mdPath.Edit', 'Paths', 170404, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902304, 'mdPath.List', 'Paths', 9901123, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902311, 'mdPath.TreeHelp', 'Paths', 9901124, 9, 0, 0, 0, 2910003, 0, 0, 0, 0, 4, null),
  (9902318, 'mdPath_Help', 'Paths', 118423, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4, null),
  (9902323, 'mdProvider.Edit', 'Providers', 91059, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902333, 'mdAdditionalDatabase.Edit', 'Additional databases', 9901125, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902340, 'mdSoftware.Edit', 'Software versions', 188075, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (9902348, 'Repository_Table.Edit', 'Tables of the software', 188516, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9901844, 9901843, 2910101, 1, 'PathTree', 'Paths', 14702, 9901696, 0, 0, 0, 0, 1, 0),
  (9901845, 9901843, 9901844, 1, null, null, 2910022, 9901696, 9901342, 0, 0, 0, 1, 0),
  (9901846, 9901843, 9901844, 2, null, null, 2910022, 9901696, 9901341, 0, 0, 0, 1, 0),
  (9901847, 9901843, 9901844, 3, null, null, 2910022, 9901696, 9901338, 0, 0, 0, 1, 0),
  (9901848, 9901843, 9901844, 4, null, null, 2910022, 9901696, 9901339, 0, 0, 0, 1, 0),
  (9901849, 9901843, 2910101, 2, 'TableGrid', 'Table', 14701, 9901697, 0, 0, 0, 0, 1, 0),
  (9901850, 9901843, 9901849, 1, null, null, 2910022, 9901697, 9901126, 0, 0, 0, 1, 0),
  (9901851, 9901843, 9901849, 2, null, null, 2910022, 9901697, 9901127, 0, 0, 0, 1, 0),
  (9901852, 9901843, 9901849, 3, null, null, 2910022, 9901697, 9901128, 0, 0, 0, 1, 0),
  (9901853, 9901843, 9901849, 4, null, null, 2910022, 9901697, 9901129, 0, 0, 0, 1, 0),
  (9901854, 9901843, 9901849, 5, null, null, 2910022, 9901697, 9901131, 0, 0, 0, 1, 0),
  (9901855, 9901843, 9901849, 6, null, null, 2910022, 9901697, 9901134, 0, 0, 0, 1, 0),
  (9901856, 9901843, 9901849, 7, null, null, 2910022, 9901697, 9901140, 0, 0, 0, 1, 0),
  (9901857, 9901843, 9901849, 8, null, null, 2910022, 9901697, 9901143, 0, 0, 0, 1, 0),
  (9901858, 9901843, 2910101, 3, 'btnInsert', null, 9905060, 0, 0, 9901684, 0, 0, 1, 0),
  (9901859, 9901843, 2910101, 4, 'btnTable_Edit', null, 9905060, 0, 0, 9901688, 0, 0, 1, 0),
  (9901860, 9901843, 2910101, 5, 'btnDuplicate', null, 9905060, 0, 0, 9901685, 0, 0, 1, 0),
  (9901861, 9901843, 2910101, 6, 'btnTable_CreateEntity', null, 9905060, 0, 0, 9901693, 0, 0, 1, 0),
  (9901862, 9901843, 2910101, 7, 'btnTable_UpdateStruct', null, 9905060, 0, 0, 9901694, 0, 0, 1, 0),
  (9901870, 9901869, 0, 0, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9901871, 9901869, 9901870, 1, 'Table_Name', null, 2910022, 9901708, 9901168, 0, 0, 0, 1, 0),
  (9901872, 9901869, 9901870, 2, 'Table_Title', null, 2910022, 9901708, 9901169, 0, 0, 0, 1, 0),
  (9901873, 9901869, 9901870, 3, 'SourceName', null, 2910022, 9901708, 9901170, 0, 0, 0, 1, 0),
  (9901874, 9901869, 9901870, 4, 'DB_ID', null, 2910022, 9901708, 9901172, 0, 0, 0, 1, 0),
  (9901875, 9901869, 9901870, 5, 'Path_ID', null, 2910022, 9901708, 9901174, 0, 0, 0, 1, 0),
  (9901876, 9901869, 9901870, 6, 'FieldGrid', 'Field', 14701, 9901709, 0, 0, 0, 0, 1, 0),
  (9901877, 9901869, 9901876, 1, null, null, 2910022, 9901709, 9901235, 0, 0, 0, 1, 0),
  (9901878, 9901869, 9901876, 2, null, null, 2910022, 9901709, 9901236, 0, 0, 0, 1, 0),
  (9901879, 9901869, 9901876, 3, null, null, 2910022, 9901709, 9901237, 0, 0, 0, 1, 0),
  (9901880, 9901869, 9901876, 4, null, null, 2910022, 9901709, 9901240, 0, 0, 0, 1, 0),
  (9901881, 9901869, 9901876, 5, null, null, 2910022, 9901709, 9901241, 0, 0, 0, 1, 0),
  (9901882, 9901869, 9901876, 6, null, null, 2910022, 9901709, 9901242, 0, 0, 0, 1, 0),
  (9901883, 9901869, 9901876, 7, null, null, 2910022, 9901709, 9901244, 0, 0, 0, 1, 0),
  (9901884, 9901869, 9901876, 8, null, null, 2910022, 9901709, 9901246, 0, 0, 0, 1, 0),
  (9901885, 9901869, 9901876, 9, null, null, 2910022, 9901709, 9901249, 0, 0, 0, 1, 0),
  (9901886, 9901869, 9901870, 7, 'btnConfirm', null, 9905060, 0, 0, 9901710, 0, 0, 1, 0),
  (9901890, 9901889, 2910101, 1, 'Table_ID', null, 2910022, 9901698, 9901145, 0, 0, 0, 1, 0),
  (9901891, 9901889, 2910101, 2, 'Table_Name', null, 2910022, 9901698, 9901146, 0, 0, 0, 1, 0),
  (9901892, 9901889, 2910101, 3, 'Table_Title', null, 2910022, 9901698, 9901147, 0, 0, 0, 1, 0),
  (9901893, 9901889, 2910101, 4, 'SourceName', null, 2910022, 9901698, 9901148, 0, 0, 0, 1, 0),
  (9901894, 9901889, 2910101, 5, 'DB_ID', null, 2910022, 9901698, 9901150, 0, 0, 0, 1, 0),
  (9901895, 9901889, 2910101, 6, 'Path_ID', null, 2910022, 9901698, 9901152, 0, 0, 0, 1, 0),
  (9901896, 9901889, 2910101, 7, 'Ancestor_ID', null, 2910022, 9901698, 9901153, 0, 0, 0, 1, 0),
  (9901897, 9901889, 2910101, 8, 'Entitys', null, 2910022, 9901698, 9901165, 0, 0, 0, 1, 0),
  (9901898, 9901889, 2910101, 9, 'FieldGrid', 'Field', 14701, 9901699, 0, 0, 0, 0, 1, 0),
  (9901899, 9901889, 9901898, 1, null, null, 2910022, 9901699, 9901235, 0, 0, 0, 1, 0),
  (9901900, 9901889, 9901898, 2, null, null, 2910022, 9901699, 9901236, 0, 0, 0, 1, 0),
  (9901901, 9901889, 9901898, 3, null, null, 2910022, 9901699, 9901237, 0, 0, 0, 1, 0),
  (9901902, 9901889, 9901898, 4, null, null, 2910022, 9901699, 9901240, 0, 0, 0, 1, 0),
  (9901903, 9901889, 9901898, 5, null, null, 2910022, 9901699, 9901241, 0, 0, 0, 1, 0),
  (9901904, 9901889, 9901898, 6, null, null, 2910022, 9901699, 9901242, 0, 0, 0, 1, 0),
  (9901905, 9901889, 9901898, 7, null, null, 2910022, 9901699, 9901244, 0, 0, 0, 1, 0),
  (9901906, 9901889, 9901898, 8, null, null, 2910022, 9901699, 9901246, 0, 0, 0, 1, 0),
  (9901907, 9901889, 9901898, 9, null, null, 2910022, 9901699, 9901249, 0, 0, 0, 1, 0),
  (9901908, 9901889, 9901898, 10, null, null, 2910022, 9901699, 9901239, 0, 0, 0, 1, 0),
  (9901909, 9901889, 9901898, 11, null, null, 2910022, 9901699, 9901263, 0, 0, 0, 1, 0),
  (9901910, 9901889, 9901898, 12, null, null, 2910022, 9901699, 9901265, 0, 0, 0, 1, 0),
  (9901911, 9901889, 9901898, 13, null, null, 2910022, 9901699, 9901266, 0, 0, 0, 1, 0),
  (9901912, 9901889, 9901898, 14, null, null, 2910022, 9901699, 9901269, 0, 0, 0, 1, 0),
  (9901913, 9901889, 9901898, 15, null, null, 2910022, 9901699, 9901270, 0, 0, 0, 1, 0),
  (9901914, 9901889, 9901898, 16, null, null, 2910022, 9901699, 9901271, 0, 0, 0, 1, 0),
  (9901915, 9901889, 9901898, 17, null, null, 2910022, 9901699, 9901261, 0, 0, 0, 1, 0),
  (9901916, 9901889, 9901898, 18, null, null, 2910022, 9901699, 9901233, 0, 0, 0, 1, 0),
  (9901917, 9901889, 2910101, 10, 'InterfaceGrid', 'Interfaces', 14701, 9901700, 0, 0, 0, 0, 1, 0),
  (9901918, 9901889, 9901917, 1, null, null, 2910022, 9901700, 9901303, 0, 0, 0, 1, 0),
  (9901919, 9901889, 9901917, 2, null, null, 2910022, 9901700, 9901305, 0, 0, 0, 1, 0),
  (9901920, 9901889, 2910101, 11, 'DiffGrid', 'Against the database', 14701, 9901701, 0, 0, 0, 0, 1, 0),
  (9901921, 9901889, 9901920, 1, null, null, 2910022, 9901701, 9901333, 0, 0, 0, 1, 0),
  (9901922, 9901889, 9901920, 2, null, null, 2910022, 9901701, 9901330, 0, 0, 0, 1, 0),
  (9901923, 9901889, 9901920, 3, null, null, 2910022, 9901701, 9901334, 0, 0, 0, 1, 0),
  (9901924, 9901889, 9901920, 4, null, null, 2910022, 9901701, 9901335, 0, 0, 0, 1, 0),
  (9901925, 9901889, 9901920, 5, null, null, 2910022, 9901701, 9901336, 0, 0, 0, 1, 0),
  (9901926, 9901889, 2910101, 12, 'btnTable_UpdateStruct', null, 9905060, 0, 0, 9901694, 0, 0, 1, 0),
  (9901927, 9901889, 2910101, 13, 'btnTable_DiffStruct', null, 9905060, 0, 0, 9901695, 0, 0, 1, 0),
  (9901928, 9901889, 2910101, 14, 'btnTableInterface_Add', null, 9905060, 0, 0, 9901702, 0, 0, 1, 0),
  (9901929, 9901889, 2910101, 15, 'btnField_AddLookup', null, 9905060, 0, 0, 9901704, 0, 0, 1, 0),
  (9901930, 9901889, 2910101, 16, 'btnField_Edit', null, 9905060, 0, 0, 9901707, 0, 0, 1, 0),
  (9901931, 9901889, 2910101, 17, 'btnDuplicate', null, 9905060, 0, 0, 9901685, 0, 0, 1, 0),
  (9901932, 9901889, 2910101, 18, 'btnTable_CreateEntity', null, 9905060, 0, 0, 9901693, 0, 0, 1, 0),
  (9920001, 9901889, 2910101, 19, 'btnTableInterface_Query', null, 9905060, 0, 0, 9901703, 0, 0, 1, 0),
  (9901941, 342749, 2910101, 1, 'Table_Name', null, 2910022, 9901698, 9901146, 0, 0, 0, 1, 0),
  (9901942, 342749, 2910101, 2, 'Table_Title', null, 2910022, 9901698, 9901147, 0, 0, 0, 1, 0),
  (9901943, 342749, 2910101, 3, 'FieldGrid', 'Field', 14701, 9901699, 0, 0, 0, 0, 1, 0),
  (9901944, 342749, 9901943, 1, null, null, 2910022, 9901699, 9901235, 0, 0, 0, 1, 0),
  (9901945, 342749, 9901943, 2, null, null, 2910022, 9901699, 9901236, 0, 0, 0, 1, 0),
  (9901946, 342749, 9901943, 3, null, null, 2910022, 9901699, 9901237, 0, 0, 0, 1, 0),
  (9901947, 342749, 9901943, 4, null, null, 2910022, 9901699, 9901240, 0, 0, 0, 1, 0),
  (9901948, 342749, 9901943, 5, null, null, 2910022, 9901699, 9901241, 0, 0, 0, 1, 0),
  (9901949, 342749, 9901943, 6, null, null, 2910022, 9901699, 9901242, 0, 0, 0, 1, 0),
  (9901950, 342749, 9901943, 7, null, null, 2910022, 9901699, 9901244, 0, 0, 0, 1, 0),
  (9901951, 342749, 9901943, 8, null, null, 2910022, 9901699, 9901246, 0, 0, 0, 1, 0),
  (9901952, 342749, 9901943, 9, null, null, 2910022, 9901699, 9901249, 0, 0, 0, 1, 0),
  (9901953, 342749, 9901943, 10, null, null, 2910022, 9901699, 9901239, 0, 0, 0, 1, 0),
  (9901954, 342749, 9901943, 11, null, null, 2910022, 9901699, 9901263, 0, 0, 0, 1, 0),
  (9901955, 342749, 9901943, 12, null, null, 2910022, 9901699, 9901265, 0, 0, 0, 1, 0),
  (9901956, 342749, 9901943, 13, null, null, 2910022, 9901699, 9901266, 0, 0, 0, 1, 0),
  (9901957, 342749, 9901943, 14, null, null, 2910022, 9901699, 9901269, 0, 0, 0, 1, 0),
  (9901958, 342749, 9901943, 15, null, null, 2910022, 9901699, 9901270, 0, 0, 0, 1, 0),
  (9901959, 342749, 9901943, 16, null, null, 2910022, 9901699, 9901271, 0, 0, 0, 1, 0),
  (9901960, 342749, 9901943, 17, null, null, 2910022, 9901699, 9901261, 0, 0, 0, 1, 0),
  (9901961, 342749, 9901943, 18, null, null, 2910022, 9901699, 9901233, 0, 0, 0, 1, 0),
  (9901964, 9901963, 2910101, 1, 'Field_Name', null, 2910022, 9901699, 9901236, 0, 0, 0, 1, 0),
  (9901965, 9901963, 2910101, 2, 'Field_Title', null, 2910022, 9901699, 9901237, 0, 0, 0, 1, 0),
  (9901966, 9901963, 2910101, 3, 'Atom_ID', null, 2910022, 9901699, 9901240, 0, 0, 0, 1, 0),
  (9901967, 9901963, 2910101, 4, 'StoreLen', null, 2910022, 9901699, 9901241, 0, 0, 0, 1, 0),
  (9901968, 9901963, 2910101, 5, 'DecLen', null, 2910022, 9901699, 9901242, 0, 0, 0, 1, 0),
  (9901969, 9901963, 2910101, 6, 'IsKeyFlag', null, 2910022, 9901699, 9901244, 0, 0, 0, 1, 0),
  (9901970, 9901963, 2910101, 7, 'IsNullable', null, 2910022, 9901699, 9901246, 0, 0, 0, 1, 0),
  (9901971, 9901963, 2910101, 8, 'IsTitleField', null, 2910022, 9901699, 9901249, 0, 0, 0, 1, 0),
  (9901972, 9901963, 2910101, 9, 'FieldSrc_Code', null, 2910022, 9901699, 9901239, 0, 0, 0, 1, 0),
  (9901973, 9901963, 2910101, 10, 'SelectExpr', null, 2910022, 9901699, 9901263, 0, 0, 0, 1, 0),
  (9901974, 9901963, 2910101, 11, 'DefaultValue', null, 2910022, 9901699, 9901261, 0, 0, 0, 1, 0),
  (9901976, 9901975, 0, 0, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9901977, 9901975, 9901976, 1, 'Table_Name', null, 2910022, 9901711, 9901182, 0, 0, 0, 1, 0),
  (9901978, 9901975, 9901976, 2, 'Table_Title', null, 2910022, 9901711, 9901183, 0, 0, 0, 1, 0),
  (9901979, 9901975, 9901976, 3, 'FromTable_ID', null, 2910022, 9901711, 9901189, 0, 0, 0, 1, 0),
  (9901980, 9901975, 9901976, 4, 'btnConfirm', null, 9905060, 0, 0, 9901712, 0, 0, 1, 0),
  (2008962, 2007936, 2910101, 1, null, 'Table', 14701, 9901697, 0, 0, 0, 0, 1, 0),
  (9901983, 2007936, 2008962, 1, null, null, 2910022, 9901697, 9901126, 0, 0, 0, 1, 0),
  (9901984, 2007936, 2008962, 2, null, null, 2910022, 9901697, 9901127, 0, 0, 0, 1, 0),
  (9901985, 2007936, 2008962, 3, null, null, 2910022, 9901697, 9901128, 0, 0, 0, 1, 0),
  (9901986, 2007936, 2008962, 4, null, null, 2910022, 9901697, 9901129, 0, 0, 0, 1, 0),
  (9901987, 2007936, 2008962, 5, null, null, 2910022, 9901697, 9901131, 0, 0, 0, 1, 0),
  (9901988, 2007936, 2008962, 6, null, null, 2910022, 9901697, 9901134, 0, 0, 0, 1, 0),
  (9901989, 2007936, 2008962, 7, null, null, 2910022, 9901697, 9901140, 0, 0, 0, 1, 0),
  (9901990, 2007936, 2008962, 8, null, null, 2910022, 9901697, 9901143, 0, 0, 0, 1, 0),
  (9901992, 9901991, 0, 0, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9901993, 9901991, 9901992, 1, 'Table_ID', null, 2910022, 9901713, 9901308, 0, 0, 0, 1, 0),
  (9901994, 9901991, 9901992, 2, 'FromTable_ID', null, 2910022, 9901713, 9901309, 0, 0, 0, 1, 0),
  (9901995, 9901991, 9901992, 3, 'FieldGrid', 'Field', 14701, 9901714, 0, 0, 0, 0, 1, 0),
  (9901996, 9901991, 9901995, 1, null, null, 2910022, 9901714, 9901318, 0, 0, 0, 1, 0),
  (9901997, 9901991, 9901995, 2, null, null, 2910022, 9901714, 9901315, 0, 0, 0, 1, 0),
  (9901998, 9901991, 9901995, 3, null, null, 2910022, 9901714, 9901314, 0, 0, 0, 1, 0),
  (9901999, 9901991, 9901992, 4, 'btnLoadDTable', null, 9905060, 0, 0, 9901715, 0, 0, 1, 0),
  (9902000, 9901991, 9901992, 5, 'btnConfirm', null, 9905060, 0, 0, 9901716, 0, 0, 1, 0),
  (9902005, 9902004, 2910101, 1, 'CacheGrid', 'mymda_TableCache', 14701, 9901717, 0, 0, 0, 0, 1, 0),
  (9902006, 9902004, 9902005, 1, null, null, 2910022, 9901717, 9901319, 0, 0, 0, 1, 0),
  (9902007, 9902004, 9902005, 2, null, null, 2910022, 9901717, 9901320, 0, 0, 0, 1, 0),
  (9902008, 9902004, 9902005, 3, null, null, 2910022, 9901717, 9901322, 0, 0, 0, 1, 0),
  (9902009, 9902004, 9902005, 4, null, null, 2910022, 9901717, 9901324, 0, 0, 0, 1, 0),
  (9902010, 9902004, 9902005, 5, null, null, 2910022, 9901717, 9901325, 0, 0, 0, 1, 0),
  (9902011, 9902004, 9902005, 6, null, null, 2910022, 9901717, 9901328, 0, 0, 0, 1, 0),
  (9902012, 9902004, 9902005, 7, null, null, 2910022, 9901717, 9901329, 0, 0, 0, 1, 0),
  (9902013, 9902004, 9902005, 8, null, null, 2910022, 9901717, 9901327, 0, 0, 0, 1, 0),
  (9902014, 9902004, 2910101, 2, 'btnRefreshCurrentTable', null, 9905060, 0, 0, 9901722, 0, 0, 1, 0),
  (9902015, 9902004, 2910101, 3, 'btnRemoveCache', null, 9905060, 0, 0, 9901719, 0, 0, 1, 0),
  (9902016, 9902004, 2910101, 4, 'btnRefreshAll', null, 9905060, 0, 0, 9901721, 0, 0, 1, 0),
  (9902017, 9902004, 2910101, 5, 'btnCheckCanCache', null, 9905060, 0, 0, 9901724, 0, 0, 1, 0),
  (9902024, 9902023, 2910102, 1, 'MainGridControl', 'Table', 14701, 9901697, 0, 0, 0, 0, 1, 1),
  (9902025, 9902023, 9902024, 1, null, null, 2910022, 9901697, 9901126, 0, 0, 0, 1, 0),
  (9902026, 9902023, 9902024, 2, null, null, 2910022, 9901697, 9901127, 0, 0, 0, 1, 0),
  (9902027, 9902023, 9902024, 3, null, null, 2910022, 9901697, 9901128, 0, 0, 0, 1, 0),
  (9902029, 9902028, 2910101, 1, 'FieldGrid', 'Field', 14701, 9901726, 0, 0, 0, 0, 1, 0),
  (9902030, 9902028, 9902029, 1, null, null, 2910022, 9901726, 9901231, 0, 0, 0, 1, 0),
  (9902031, 9902028, 9902029, 2, null, null, 2910022, 9901726, 9901192, 0, 0, 0, 1, 0),
  (9902032, 9902028, 9902029, 3, null, null, 2910022, 9901726, 9901193, 0, 0, 0, 1, 0),
  (9902033, 9902028, 9902029, 4, null, null, 2910022, 9901726, 9901194, 0, 0, 0, 1, 0),
  (9902034, 9902028, 9902029, 5, null, null, 2910022, 9901726, 9901197, 0, 0, 0, 1, 0),
  (9902035, 9902028, 9902029, 6, null, null, 2910022, 9901726, 9901198, 0, 0, 0, 1, 0),
  (9902036, 9902028, 9902029, 7, null, null, 2910022, 9901726, 9901199, 0, 0, 0, 1, 0),
  (9902037, 9902028, 9902029, 8, null, null, 2910022, 9901726, 9901201, 0, 0, 0, 1, 0),
  (9902038, 9902028, 9902029, 9, null, null, 2910022, 9901726, 9901203, 0, 0, 0, 1, 0),
  (9902039, 9902028, 9902029, 10, null, null, 2910022, 9901726, 9901206, 0, 0, 0, 1, 0),
  (9902040, 9902028, 9902029, 11, null, null, 2910022, 9901726, 9901196, 0, 0, 0, 1, 0),
  (9902041, 9902028, 9902029, 12, null, null, 2910022, 9901726, 9901220, 0, 0, 0, 1, 0),
  (9902042, 9902028, 9902029, 13, null, null, 2910022, 9901726, 9901222, 0, 0, 0, 1, 0),
  (9902043, 9902028, 9902029, 14, null, null, 2910022, 9901726, 9901223, 0, 0, 0, 1, 0),
  (9902044, 9902028, 9902029, 15, null, null, 2910022, 9901726, 9901226, 0, 0, 0, 1, 0),
  (9902045, 9902028, 9902029, 16, null, null, 2910022, 9901726, 9901227, 0, 0, 0, 1, 0),
  (9902046, 9902028, 9902029, 17, null, null, 2910022, 9901726, 9901228, 0, 0, 0, 1, 0),
  (9902047, 9902028, 9902029, 18, null, null, 2910022, 9901726, 9901218, 0, 0, 0, 1, 0),
  (9902048, 9902028, 9902029, 19, null, null, 2910022, 9901726, 9901190, 0, 0, 0, 1, 0),
  (9902049, 9902028, 2910101, 2, 'btnField_AddLookup', null, 9905060, 0, 0, 9901727, 0, 0, 1, 0),
  (9902053, 9902052, 0, 0, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9902054, 9902052, 9902053, 1, 'Field_Name', null, 2910022, 9901728, 9901277, 0, 0, 0, 1, 0),
  (9902055, 9902052, 9902053, 2, 'RefTable_ID', null, 2910022, 9901728, 9901279, 0, 0, 0, 1, 0),
  (9902056, 9902052, 9902053, 3, 'RefField_ID', null, 2910022, 9901728, 9901280, 0, 0, 0, 1, 0),
  (9902057, 9902052, 9902053, 4, 'ShowField_ID', null, 2910022, 9901728, 9901281, 0, 0, 0, 1, 0),
  (9902058, 9902052, 9902053, 5, 'LookupGrid', 'Field', 14701, 9901729, 0, 0, 0, 0, 1, 0),
  (9902059, 9902052, 9902058, 1, null, null, 2910022, 9901729, 9901284, 0, 0, 0, 1, 0),
  (9902060, 9902052, 9902058, 2, null, null, 2910022, 9901729, 9901285, 0, 0, 0, 1, 0),
  (9902061, 9902052, 9902058, 3, null, null, 2910022, 9901729, 9901286, 0, 0, 0, 1, 0),
  (9902062, 9902052, 9902058, 4, null, null, 2910022, 9901729, 9901288, 0, 0, 0, 1, 0),
  (9902063, 9902052, 9902058, 5, null, null, 2910022, 9901729, 9901300, 0, 0, 0, 1, 0),
  (9902064, 9902052, 9902058, 6, null, null, 2910022, 9901729, 9901296, 0, 0, 0, 1, 0),
  (9902065, 9902052, 9902058, 7, null, null, 2910022, 9901729, 9901301, 0, 0, 0, 1, 0),
  (9902066, 9902052, 9902053, 6, 'btnLoadDTable', null, 9905060, 0, 0, 9901731, 0, 0, 1, 0),
  (9902067, 9902052, 9902053, 7, 'btnConfirm', null, 9905060, 0, 0, 9901730, 0, 0, 1, 0),
  (9902072, 9902071, 2910101, 1, 'PathTree', 'Paths', 14702, 9901737, 0, 0, 0, 0, 1, 0),
  (9902073, 9902071, 9902072, 1, null, null, 2910022, 9901737, 9901342, 0, 0, 0, 1, 0),
  (9902074, 9902071, 9902072, 2, null, null, 2910022, 9901737, 9901341, 0, 0, 0, 1, 0),
  (9902075, 9902071, 9902072, 3, null, null, 2910022, 9901737, 9901338, 0, 0, 0, 1, 0),
  (9902076, 9902071, 9902072, 4, null, null, 2910022, 9901737, 9901339, 0, 0, 0, 1, 0),
  (9902077, 9902071, 2910101, 2, 'EntityGrid', 'Entity', 14701, 9901738, 0, 0, 0, 0, 1, 0),
  (9902078, 9902071, 9902077, 1, null, null, 2910022, 9901738, 9901396, 0, 0, 0, 1, 0),
  (9902079, 9902071, 9902077, 2, null, null, 2910022, 9901738, 9901397, 0, 0, 0, 1, 0),
  (9902080, 9902071, 9902077, 3, null, null, 2910022, 9901738, 9901398, 0, 0, 0, 1, 0),
  (9902081, 9902071, 9902077, 4, null, null, 2910022, 9901738, 9901402, 0, 0, 0, 1, 0),
  (9902082, 9902071, 9902077, 5, null, null, 2910022, 9901738, 9901399, 0, 0, 0, 1, 0),
  (9902083, 9902071, 9902077, 6, null, null, 2910022, 9901738, 9901409, 0, 0, 0, 1, 0),
  (9902084, 9902071, 2910101, 3, 'btnInsert', null, 9905060, 0, 0, 9901733, 0, 0, 1, 0),
  (9902085, 9902071, 2910101, 4, 'btnTable_Edit', null, 9905060, 0, 0, 9901739, 0, 0, 1, 0),
  (9902086, 9902071, 2910101, 5, 'btnDuplicate', null, 9905060, 0, 0, 9901734, 0, 0, 1, 0),
  (9902092, 9902091, 0, 0, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9902093, 9902091, 9902092, 1, 'Table_ID', null, 2910022, 9901753, 9901423, 0, 0, 0, 1, 0),
  (9902094, 9902091, 9902092, 2, 'Table_Name', null, 2910022, 9901753, 9901424, 0, 0, 0, 1, 0),
  (9902095, 9902091, 9902092, 3, 'Entity_Name', null, 2910022, 9901753, 9901413, 0, 0, 0, 1, 0),
  (9902096, 9902091, 9902092, 4, 'Entity_Title', null, 2910022, 9901753, 9901414, 0, 0, 0, 1, 0),
  (9902097, 9902091, 9902092, 5, 'Ancestor_ID', null, 2910022, 9901753, 9901418, 0, 0, 0, 1, 0),
  (9902098, 9902091, 9902092, 6, 'btnConfirm', null, 9905060, 0, 0, 9901754, 0, 0, 1, 0),
  (9902102, 9902101, 2910101, 1, 'Entity_ID', null, 2910022, 9901740, 9901396, 0, 0, 0, 1, 0),
  (9902103, 9902101, 2910101, 2, 'Entity_Name', null, 2910022, 9901740, 9901397, 0, 0, 0, 1, 0),
  (9902104, 9902101, 2910101, 3, 'Entity_Title', null, 2910022, 9901740, 9901398, 0, 0, 0, 1, 0),
  (9902105, 9902101, 2910101, 4, 'Ancestor_ID', null, 2910022, 9901740, 9901402, 0, 0, 0, 1, 0),
  (9902106, 9902101, 2910101, 5, 'ETableGrid', 'Tables', 14701, 9901741, 0, 0, 0, 0, 1, 0),
  (9902107, 9902101, 9902106, 1, null, null, 2910022, 9901741, 9901440, 0, 0, 0, 1, 0),
  (9902108, 9902101, 9902106, 2, null, null, 2910022, 9901741, 9901436, 0, 0, 0, 1, 0),
  (9902109, 9902101, 9902106, 3, null, null, 2910022, 9901741, 9901437, 0, 0, 0, 1, 0),
  (9902110, 9902101, 9902106, 4, null, null, 2910022, 9901741, 9901435, 0, 0, 0, 1, 0),
  (9902111, 9902101, 9902106, 5, null, null, 2910022, 9901741, 9901451, 0, 0, 0, 1, 0),
  (9902112, 9902101, 9902106, 6, null, null, 2910022, 9901741, 9901438, 0, 0, 0, 1, 0),
  (9902113, 9902101, 9902106, 7, null, null, 2910022, 9901741, 9901439, 0, 0, 0, 1, 0),
  (9902114, 9902101, 9902106, 8, null, null, 2910022, 9901741, 9901441, 0, 0, 0, 1, 0),
  (9902115, 9902101, 2910101, 6, 'FunctionGrid', 'Functions', 14701, 9901742, 0, 0, 0, 0, 1, 0),
  (9902116, 9902101, 9902115, 1, null, null, 2910022, 9901742, 9901477, 0, 0, 0, 1, 0),
  (9902117, 9902101, 9902115, 2, null, null, 2910022, 9901742, 9901478, 0, 0, 0, 1, 0),
  (9902118, 9902101, 9902115, 3, null, null, 2910022, 9901742, 9901479, 0, 0, 0, 1, 0),
  (9902119, 9902101, 9902115, 4, null, null, 2910022, 9901742, 9901480, 0, 0, 0, 1, 0),
  (9902120, 9902101, 9902115, 5, null, null, 2910022, 9901742, 9901486, 0, 0, 0, 1, 0),
  (9902121, 9902101, 9902115, 6, null, null, 2910022, 9901742, 9901487, 0, 0, 0, 1, 0),
  (9902122, 9902101, 9902115, 7, null, null, 2910022, 9901742, 9901489, 0, 0, 0, 1, 0),
  (9902123, 9902101, 2910101, 7, 'InterfaceGrid', 'Interfaces', 14701, 9901743, 0, 0, 0, 0, 1, 0),
  (9902124, 9902101, 9902123, 1, null, null, 2910022, 9901743, 9901660, 0, 0, 0, 1, 0),
  (9902125, 9902101, 2910101, 8, 'btnEntity_AddInterface', null, 9905060, 0, 0, 9901752, 0, 0, 1, 0),
  (9902126, 9902101, 2910101, 9, 'btnDuplicate', null, 9905060, 0, 0, 9901734, 0, 0, 1, 0),
  (9902131, 9902130, 0, 0, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9902132, 9902130, 9902131, 1, 'Entity_Name', null, 2910022, 9901755, 9901427, 0, 0, 0, 1, 0),
  (9902133, 9902130, 9902131, 2, 'Entity_Title', null, 2910022, 9901755, 9901428, 0, 0, 0, 1, 0),
  (9902134, 9902130, 9902131, 3, 'FromEntity_ID', null, 2910022, 9901755, 9901432, 0, 0, 0, 1, 0),
  (9902135, 9902130, 9902131, 4, 'btnConfirm', null, 9905060, 0, 0, 9901756, 0, 0, 1, 0),
  (9902139, 9902138, 2910101, 1, 'EntityGrid', 'Entity', 14701, 9901757, 0, 0, 0, 0, 1, 0),
  (9902140, 9902138, 9902139, 1, null, null, 2910022, 9901757, 9901396, 0, 0, 0, 1, 0),
  (9902141, 9902138, 9902139, 2, null, null, 2910022, 9901757, 9901397, 0, 0, 0, 1, 0),
  (9902142, 9902138, 9902139, 3, null, null, 2910022, 9901757, 9901398, 0, 0, 0, 1, 0),
  (9902143, 9902138, 9902139, 4, null, null, 2910022, 9901757, 9901402, 0, 0, 0, 1, 0),
  (9902144, 9902138, 9902139, 5, null, null, 2910022, 9901757, 9901399, 0, 0, 0, 1, 0),
  (9902145, 9902138, 9902139, 6, null, null, 2910022, 9901757, 9901409, 0, 0, 0, 1, 0),
  (9902146, 9902138, 2910101, 2, 'ETableGrid', 'Tables', 14701, 9901758, 0, 0, 0, 0, 1, 0),
  (9902147, 9902138, 9902146, 1, null, null, 2910022, 9901758, 9901461, 0, 0, 0, 1, 0),
  (9902148, 9902138, 9902146, 2, null, null, 2910022, 9901758, 9901457, 0, 0, 0, 1, 0),
  (9902149, 9902138, 9902146, 3, null, null, 2910022, 9901758, 9901458, 0, 0, 0, 1, 0),
  (9902150, 9902138, 9902146, 4, null, null, 2910022, 9901758, 9901456, 0, 0, 0, 1, 0),
  (9902151, 9902138, 9902146, 5, null, null, 2910022, 9901758, 9901472, 0, 0, 0, 1, 0),
  (9902152, 9902138, 9902146, 6, null, null, 2910022, 9901758, 9901459, 0, 0, 0, 1, 0),
  (9902153, 9902138, 9902146, 7, null, null, 2910022, 9901758, 9901462, 0, 0, 0, 1, 0),
  (9902155, 9902154, 0, 0, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9902156, 9902154, 9902155, 1, 'Entity_ID', null, 2910022, 9901759, 9901663, 0, 0, 0, 1, 0),
  (9902157, 9902154, 9902155, 2, 'FromEntity_ID', null, 2910022, 9901759, 9901664, 0, 0, 0, 1, 0),
  (9902158, 9902154, 9902155, 3, 'TableGrid', 'Tables', 14701, 9901760, 0, 0, 0, 0, 1, 0),
  (9902159, 9902154, 9902158, 1, null, null, 2910022, 9901760, 9901671, 0, 0, 0, 1, 0),
  (9902160, 9902154, 9902158, 2, null, null, 2910022, 9901760, 9901669, 0, 0, 0, 1, 0),
  (9902161, 9902154, 9902155, 4, 'FuncGrid', 'Functions', 14701, 9901761, 0, 0, 0, 0, 1, 0),
  (9902162, 9902154, 9902161, 1, null, null, 2910022, 9901761, 9901678, 0, 0, 0, 1, 0),
  (9902163, 9902154, 9902161, 2, null, null, 2910022, 9901761, 9901676, 0, 0, 0, 1, 0),
  (9902164, 9902154, 9902155, 5, 'btnLoadDTable', null, 9905060, 0, 0, 9901763, 0, 0, 1, 0),
  (9902165, 9902154, 9902155, 6, 'btnConfirm', null, 9905060, 0, 0, 9901762, 0, 0, 1, 0),
  (9902170, 9902169, 2910101, 1, 'FunctionGrid', 'Function', 14701, 9901766, 0, 0, 0, 0, 1, 0),
  (9902171, 9902169, 9902170, 1, null, null, 2910022, 9901766, 9901515, 0, 0, 0, 1, 0),
  (9902172, 9902169, 9902170, 2, null, null, 2910022, 9901766, 9901496, 0, 0, 0, 1, 0),
  (9902173, 9902169, 9902170, 3, null, null, 2910022, 9901766, 9901497, 0, 0, 0, 1, 0),
  (9902174, 9902169, 9902170, 4, null, null, 2910022, 9901766, 9901498, 0, 0, 0, 1, 0),
  (9902175, 9902169, 9902170, 5, null, null, 2910022, 9901766, 9901499, 0, 0, 0, 1, 0),
  (9902176, 9902169, 9902170, 6, null, null, 2910022, 9901766, 9901500, 0, 0, 0, 1, 0),
  (9902177, 9902169, 9902170, 7, null, null, 2910022, 9901766, 9901505, 0, 0, 0, 1, 0),
  (9902178, 9902169, 9902170, 8, null, null, 2910022, 9901766, 9901506, 0, 0, 0, 1, 0),
  (9902179, 9902169, 9902170, 9, null, null, 2910022, 9901766, 9901507, 0, 0, 0, 1, 0),
  (9902180, 9902169, 9902170, 10, null, null, 2910022, 9901766, 9901509, 0, 0, 0, 1, 0),
  (9902182, 9902181, 2910101, 1, 'FunctionGrid', 'Function', 14701, 9901764, 0, 0, 0, 0, 1, 0),
  (9902183, 9902181, 9902182, 1, null, null, 2910022, 9901764, 9901476, 0, 0, 0, 1, 0),
  (9902184, 9902181, 9902182, 2, null, null, 2910022, 9901764, 9901477, 0, 0, 0, 1, 0),
  (9902185, 9902181, 9902182, 3, null, null, 2910022, 9901764, 9901478, 0, 0, 0, 1, 0),
  (9902186, 9902181, 9902182, 4, null, null, 2910022, 9901764, 9901479, 0, 0, 0, 1, 0),
  (9902187, 9902181, 9902182, 5, null, null, 2910022, 9901764, 9901480, 0, 0, 0, 1, 0),
  (9902188, 9902181, 9902182, 6, null, null, 2910022, 9901764, 9901485, 0, 0, 0, 1, 0),
  (9902189, 9902181, 9902182, 7, null, null, 2910022, 9901764, 9901486, 0, 0, 0, 1, 0),
  (9902190, 9902181, 9902182, 8, null, null, 2910022, 9901764, 9901487, 0, 0, 0, 1, 0),
  (9902191, 9902181, 9902182, 9, null, null, 2910022, 9901764, 9901489, 0, 0, 0, 1, 0),
  (9902192, 207948, 2910101, 1, 'FunctionTree', 'Functions', 14702, 9901767, 0, 0, 0, 0, 1, 0),
  (9902193, 207948, 9902192, 1, null, null, 2910022, 9901767, 9901518, 0, 0, 0, 1, 0),
  (9902194, 207948, 9902192, 2, null, null, 2910022, 9901767, 9901525, 0, 0, 0, 1, 0),
  (9902195, 207948, 9902192, 3, null, null, 2910022, 9901767, 9901519, 0, 0, 0, 1, 0),
  (9902196, 207948, 9902192, 4, null, null, 2910022, 9901767, 9901516, 0, 0, 0, 1, 0),
  (9902197, 207948, 9902192, 5, null, null, 2910022, 9901767, 9901523, 0, 0, 0, 1, 0),
  (9902199, 9902198, 2910101, 1, 'EntityGrid', 'Entities', 14701, 9901769, 0, 0, 0, 0, 1, 0),
  (9902200, 9902198, 9902199, 1, null, null, 2910022, 9901769, 9901532, 0, 0, 0, 1, 0),
  (9902201, 9902198, 9902199, 2, null, null, 2910022, 9901769, 9901533, 0, 0, 0, 1, 0),
  (9902202, 9902198, 9902199, 3, null, null, 2910022, 9901769, 9901534, 0, 0, 0, 1, 0),
  (9902203, 9902198, 2910101, 2, 'FunctionGrid', 'Functions', 14701, 9901768, 0, 0, 0, 0, 1, 0),
  (9902204, 9902198, 9902203, 1, null, null, 2910022, 9901768, 9901528, 0, 0, 0, 1, 0),
  (9902205, 9902198, 9902203, 2, null, null, 2910022, 9901768, 9901529, 0, 0, 0, 1, 0),
  (9902206, 9902198, 9902203, 3, null, null, 2910022, 9901768, 9901530, 0, 0, 0, 1, 0),
  (9902207, 9902198, 2910101, 3, 'btnFunctionSearch', null, 9905060, 0, 0, 9901770, 0, 0, 1, 0),
  (9902211, 9902210, 2910101, 1, 'TypeGrid', 'FuncType', 14701, 9901771, 0, 0, 0, 0, 1, 0),
  (9902212, 9902210, 9902211, 1, null, null, 2910022, 9901771, 9901537, 0, 0, 0, 1, 0),
  (9902213, 9902210, 9902211, 2, null, null, 2910022, 9901771, 9901538, 0, 0, 0, 1, 0),
  (9902214, 9902210, 9902211, 3, null, null, 2910022, 9901771, 9901539, 0, 0, 0, 1, 0),
  (9902215, 9902210, 9902211, 4, null, null, 2910022, 9901771, 9901549, 0, 0, 0, 1, 0),
  (9902216, 9902210, 9902211, 5, null, null, 2910022, 9901771, 9901544, 0, 0, 0, 1, 0),
  (9902217, 9902210, 9902211, 6, null, null, 2910022, 9901771, 9901545, 0, 0, 0, 1, 0),
  (9902218, 9902210, 9902211, 7, null, null, 2910022, 9901771, 9901546, 0, 0, 0, 1, 0),
  (9902219, 9902210, 9902211, 8, null, null, 2910022, 9901771, 9901548, 0, 0, 0, 1, 0),
  (9902221, 9902220, 2910101, 1, 'ExpressGrid', 'Express', 14701, 9901772, 0, 0, 0, 0, 1, 0),
  (9902222, 9902220, 9902221, 1, null, null, 2910022, 9901772, 9901554, 0, 0, 0, 1, 0),
  (9902223, 9902220, 9902221, 2, null, null, 2910022, 9901772, 9901557, 0, 0, 0, 1, 0),
  (9902224, 9902220, 9902221, 3, null, null, 2910022, 9901772, 9901558, 0, 0, 0, 1, 0),
  (9902225, 9902220, 9902221, 4, null, null, 2910022, 9901772, 9901556, 0, 0, 0, 1, 0),
  (9902226, 9902220, 9902221, 5, null, null, 2910022, 9901772, 9901555, 0, 0, 0, 1, 0),
  (9902227, 9902220, 9902221, 6, null, null, 2910022, 9901772, 9901561, 0, 0, 0, 1, 0),
  (9902228, 9902220, 2910101, 2, 'ScriptText', null, 2910022, 9901772, 9901559, 0, 0, 0, 1, 0),
  (9902230, 9902229, 2910101, 1, 'GroupTree', 'Groups', 14702, 9901773, 0, 0, 0, 0, 1, 0),
  (9902231, 9902229, 9902230, 1, null, null, 2910022, 9901773, 9901566, 0, 0, 0, 1, 0),
  (9902232, 9902229, 9902230, 2, null, null, 2910022, 9901773, 9901565, 0, 0, 0, 1, 0),
  (9902233, 9902229, 9902230, 3, null, null, 2910022, 9901773, 9901563, 0, 0, 0, 1, 0),
  (9902234, 9902229, 9902230, 4, null, null, 2910022, 9901773, 9901564, 0, 0, 0, 1, 0),
  (9902235, 9902229, 2910101, 2, 'AtomGrid', 'Atoms', 14701, 9901774, 0, 0, 0, 0, 1, 0),
  (9902236, 9902229, 9902235, 1, null, null, 2910022, 9901774, 9901568, 0, 0, 0, 1, 0),
  (9902237, 9902229, 9902235, 2, null, null, 2910022, 9901774, 9901569, 0, 0, 0, 1, 0),
  (9902238, 9902229, 9902235, 3, null, null, 2910022, 9901774, 9901570, 0, 0, 0, 1, 0),
  (9902239, 9902229, 9902235, 4, null, null, 2910022, 9901774, 9901572, 0, 0, 0, 1, 0),
  (9902240, 9902229, 9902235, 5, null, null, 2910022, 9901774, 9901574, 0, 0, 0, 1, 0),
  (9902241, 9902229, 9902235, 6, null, null, 2910022, 9901774, 9901575, 0, 0, 0, 1, 0),
  (9902242, 9902229, 9902235, 7, null, null, 2910022, 9901774, 9901573, 0, 0, 0, 1, 0),
  (9902243, 9902229, 9902235, 8, null, null, 2910022, 9901774, 9901579, 0, 0, 0, 1, 0),
  (9902244, 9902229, 9902235, 9, null, null, 2910022, 9901774, 9901581, 0, 0, 0, 1, 0),
  (9902246, 9902245, 2910101, 1, 'AtomGrid', 'Atom', 14701, 9901774, 0, 0, 0, 0, 1, 0),
  (9902247, 9902245, 9902246, 1, null, null, 2910022, 9901774, 9901568, 0, 0, 0, 1, 0),
  (9902248, 9902245, 9902246, 2, null, null, 2910022, 9901774, 9901569, 0, 0, 0, 1, 0),
  (9902249, 9902245, 9902246, 3, null, null, 2910022, 9901774, 9901570, 0, 0, 0, 1, 0),
  (9902250, 9902245, 9902246, 4, null, null, 2910022, 9901774, 9901572, 0, 0, 0, 1, 0),
  (9902251, 9902245, 9902246, 5, null, null, 2910022, 9901774, 9901573, 0, 0, 0, 1, 0),
  (9902252, 9902245, 2910101, 2, 'btnOpenEdit', null, 9905060, 0, 0, 9901775, 0, 0, 1, 0),
  (9902256, 9902255, 2910101, 1, 'GroupTree', 'Groups', 14702, 9901776, 0, 0, 0, 0, 1, 0),
  (9902257, 9902255, 9902256, 1, null, null, 2910022, 9901776, 9901591, 0, 0, 0, 1, 0),
  (9902258, 9902255, 9902256, 2, null, null, 2910022, 9901776, 9901590, 0, 0, 0, 1, 0),
  (9902259, 9902255, 9902256, 3, null, null, 2910022, 9901776, 9901588, 0, 0, 0, 1, 0),
  (9902260, 9902255, 9902256, 4, null, null, 2910022, 9901776, 9901589, 0, 0, 0, 1, 0),
  (9902261, 9902255, 2910101, 2, 'EnumGrid', 'Enumerations', 14701, 9901777, 0, 0, 0, 0, 1, 0),
  (9902262, 9902255, 9902261, 1, null, null, 2910022, 9901777, 9901593, 0, 0, 0, 1, 0),
  (9902263, 9902255, 9902261, 2, null, null, 2910022, 9901777, 9901595, 0, 0, 0, 1, 0),
  (9902264, 9902255, 9902261, 3, null, null, 2910022, 9901777, 9901596, 0, 0, 0, 1, 0),
  (9902265, 9902255, 9902261, 4, null, null, 2910022, 9901777, 9901594, 0, 0, 0, 1, 0),
  (9902266, 9902255, 2910101, 3, 'ItemGrid', 'Items', 14701, 9901778, 0, 0, 0, 0, 1, 0),
  (9902267, 9902255, 9902266, 1, null, null, 2910022, 9901778, 9901605, 0, 0, 0, 1, 0),
  (9902268, 9902255, 9902266, 2, null, null, 2910022, 9901778, 9901606, 0, 0, 0, 1, 0),
  (9902269, 9902255, 9902266, 3, null, null, 2910022, 9901778, 9901607, 0, 0, 0, 1, 0),
  (9902270, 9902255, 9902266, 4, null, null, 2910022, 9901778, 9901609, 0, 0, 0, 1, 0),
  (9902271, 9902255, 2910101, 4, 'btnOpenEdit', null, 9905060, 0, 0, 9901782, 0, 0, 1, 0),
  (9902272, 9902255, 2910101, 5, 'btnFieldRefence', null, 9905060, 0, 0, 9901783, 0, 0, 1, 0),
  (9902273, 9902255, 2910101, 6, 'btnAtomRefer', null, 9905060, 0, 0, 9901785, 0, 0, 1, 0),
  (9902278, 48236, 2910101, 1, 'Enum_No', null, 2910022, 9901786, 9901595, 0, 0, 0, 1, 0),
  (9902279, 48236, 2910101, 2, 'Enum_Title', null, 2910022, 9901786, 9901596, 0, 0, 0, 1, 0),
  (213203, 48236, 2910101, 3, null, 'Items', 14701, 9901787, 0, 0, 0, 0, 1, 0),
  (9902280, 48236, 213203, 1, null, null, 2910022, 9901787, 9901605, 0, 0, 0, 1, 0),
  (9902281, 48236, 213203, 2, null, null, 2910022, 9901787, 9901606, 0, 0, 0, 1, 0),
  (9902282, 48236, 213203, 3, null, null, 2910022, 9901787, 9901607, 0, 0, 0, 1, 0),
  (9902283, 48236, 213203, 4, null, null, 2910022, 9901787, 9901609, 0, 0, 0, 1, 0),
  (9902284, 209617, 2910101, 1, 'Enum_No', null, 2910022, 9901786, 9901595, 0, 0, 0, 1, 0),
  (9902285, 209617, 2910101, 2, 'Enum_Title', null, 2910022, 9901786, 9901596, 0, 0, 0, 1, 0),
  (9902286, 209617, 2910101, 3, 'EnumItem', 'Items', 14701, 9901787, 0, 0, 0, 0, 1, 0),
  (9902287, 209617, 9902286, 1, null, null, 2910022, 9901787, 9901605, 0, 0, 0, 1, 0),
  (9902288, 209617, 9902286, 2, null, null, 2910022, 9901787, 9901606, 0, 0, 0, 1, 0),
  (9902289, 209617, 9902286, 3, null, null, 2910022, 9901787, 9901607, 0, 0, 0, 1, 0),
  (9902290, 209617, 9902286, 4, null, null, 2910022, 9901787, 9901609, 0, 0, 0, 1, 0),
  (9902292, 9902291, 2910101, 1, 'PathTree', 'Paths', 14702, 9901789, 0, 0, 0, 0, 1, 0),
  (9902293, 9902291, 9902292, 1, null, null, 2910022, 9901789, 9901364, 0, 0, 0, 1, 0),
  (9902294, 9902291, 9902292, 2, null, null, 2910022, 9901789, 9901363, 0, 0, 0, 1, 0),
  (9902295, 9902291, 9902292, 3, null, null, 2910022, 9901789, 9901360, 0, 0, 0, 1, 0),
  (9902296, 9902291, 9902292, 4, null, null, 2910022, 9901789, 9901361, 0, 0, 0, 1, 0),
  (9902297, 9902291, 9902292, 5, null, null, 2910022, 9901789, 9901365, 0, 0, 0, 1, 0),
  (9902298, 9902291, 9902292, 6, null, null, 2910022, 9901789, 9901371, 0, 0, 0, 1, 0),
  (9902299, 9902291, 9902292, 7, null, null, 2910022, 9901789, 9901372, 0, 0, 0, 1, 0),
  (9902300, 9902291, 9902292, 8, null, null, 2910022, 9901789, 9901373, 0, 0, 0, 1, 0),
  (9902301, 9902291, 2910101, 2, 'Path_Name', null, 2910022, 9901789, 9901363, 0, 0, 0, 1, 0),
  (9902302, 9902291, 2910101, 3, 'Path_Title', null, 2910022, 9901789, 9901364, 0, 0, 0, 1, 0),
  (9902303, 9902291, 2910101, 4, 'Parent_ID', null, 2910022, 9901789, 9901361, 0, 0, 0, 1, 0),
  (9902305, 9902304, 2910101, 1, 'PathTree', 'Paths', 14702, 9901788, 0, 0, 0, 0, 1, 0),
  (9902306, 9902304, 9902305, 1, null, null, 2910022, 9901788, 9901353, 0, 0, 0, 1, 0),
  (9902307, 9902304, 9902305, 2, null, null, 2910022, 9901788, 9901352, 0, 0, 0, 1, 0),
  (9902308, 9902304, 9902305, 3, null, null, 2910022, 9901788, 9901349, 0, 0, 0, 1, 0),
  (9902309, 9902304, 9902305, 4, null, null, 2910022, 9901788, 9901350, 0, 0, 0, 1, 0),
  (9902310, 9902304, 9902305, 5, null, null, 2910022, 9901788, 9901354, 0, 0, 0, 1, 0),
  (9902312, 9902311, 0, 0, 'mainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9902313, 9902311, 9902312, 1, 'QryTree', 'Path', 14702, 9901791, 0, 0, 0, 0, 1, 1),
  (9902314, 9902311, 9902313, 1, null, null, 2910022, 9901791, 9901389, 0, 0, 0, 1, 0),
  (9902315, 9902311, 9902313, 2, null, null, 2910022, 9901791, 9901388, 0, 0, 0, 1, 0),
  (9902316, 9902311, 9902313, 3, null, null, 2910022, 9901791, 9901385, 0, 0, 0, 1, 0),
  (9902317, 9902311, 9902313, 4, null, null, 2910022, 9901791, 9901386, 0, 0, 0, 1, 0),
  (9902319, 9902318, 2910102, 1, 'MainGridControl', 'mdPath_Help', 14701, 9901790, 0, 0, 0, 0, 1, 1),
  (9902320, 9902318, 9902319, 1, null, null, 2910022, 9901790, 9901374, 0, 0, 0, 1, 0),
  (9902321, 9902318, 9902319, 2, null, null, 2910022, 9901790, 9901377, 0, 0, 0, 1, 0),
  (9902322, 9902318, 9902319, 3, null, null, 2910022, 9901790, 9901378, 0, 0, 0, 1, 0),
  (9902324, 9902323, 2910101, 1, 'ProviderGrid', 'mdProvider', 14701, 9901792, 0, 0, 0, 0, 1, 0),
  (9902325, 9902323, 9902324, 1, null, null, 2910022, 9901792, 9901612, 0, 0, 0, 1, 0),
  (9902326, 9902323, 9902324, 2, null, null, 2910022, 9901792, 9901613, 0, 0, 0, 1, 0),
  (9902327, 9902323, 9902324, 3, null, null, 2910022, 9901792, 9901614, 0, 0, 0, 1, 0),
  (9902328, 9902323, 9902324, 4, null, null, 2910022, 9901792, 9901615, 0, 0, 0, 1, 0),
  (9902329, 9902323, 9902324, 5, null, null, 2910022, 9901792, 9901620, 0, 0, 0, 1, 0),
  (9902330, 9902323, 9902324, 6, null, null, 2910022, 9901792, 9901624, 0, 0, 0, 1, 0),
  (9902331, 9902323, 9902324, 7, null, null, 2910022, 9901792, 9901625, 0, 0, 0, 1, 0),
  (9902332, 9902323, 2910101, 2, 'LoadSQL', null, 2910022, 9901792, 9901621, 0, 0, 0, 1, 0),
  (9902334, 9902333, 2910101, 1, 'DBGrid', 'mdDB', 14701, 9901795, 0, 0, 0, 0, 1, 0),
  (9902335, 9902333, 9902334, 1, null, null, 2910022, 9901795, 9901627, 0, 0, 0, 1, 0),
  (9902336, 9902333, 9902334, 2, null, null, 2910022, 9901795, 9901628, 0, 0, 0, 1, 0),
  (9902337, 9902333, 9902334, 3, null, null, 2910022, 9901795, 9901629, 0, 0, 0, 1, 0),
  (9902338, 9902333, 2910101, 2, 'DBCreateUser_View', null, 2910022, 9901795, 9901630, 0, 0, 0, 1, 0),
  (9902339, 9902333, 2910101, 3, 'DBCreateRole_View', null, 2910022, 9901795, 9901631, 0, 0, 0, 1, 0),
  (9902341, 9902340, 2910101, 1, 'SoftwareGrid', 'mdSoftware_Edit', 14701, 9901796, 0, 0, 0, 0, 1, 0),
  (9902342, 9902340, 9902341, 1, null, null, 2910022, 9901796, 9901634, 0, 0, 0, 1, 0),
  (9902343, 9902340, 9902341, 2, null, null, 2910022, 9901796, 9901636, 0, 0, 0, 1, 0),
  (9902344, 9902340, 9902341, 3, null, null, 2910022, 9901796, 9901637, 0, 0, 0, 1, 0),
  (9902345, 9902340, 9902341, 4, null, null, 2910022, 9901796, 9901638, 0, 0, 0, 1, 0),
  (9902346, 9902340, 9902341, 5, null, null, 2910022, 9901796, 9901644, 0, 0, 0, 1, 0),
  (9902347, 9902340, 9902341, 6, null, null, 2910022, 9901796, 9901645, 0, 0, 0, 1, 0),
  (9902349, 9902348, 2910101, 1, 'SoftwareGrid', 'Software', 14701, 9901800, 0, 0, 0, 0, 1, 0),
  (9902350, 9902348, 9902349, 1, null, null, 2910022, 9901800, 9901634, 0, 0, 0, 1, 0),
  (9902351, 9902348, 9902349, 2, null, null, 2910022, 9901800, 9901636, 0, 0, 0, 1, 0),
  (9902352, 9902348, 9902349, 3, null, null, 2910022, 9901800, 9901637, 0, 0, 0, 1, 0),
  (9902353, 9902348, 2910101, 2, 'TableGrid', 'Tables', 14701, 9901801, 0, 0, 0, 0, 1, 0),
  (9902354, 9902348, 9902353, 1, null, null, 2910022, 9901801, 9901648, 0, 0, 0, 1, 0),
  (9902355, 9902348, 9902353, 2, null, null, 2910022, 9901801, 9901649, 0, 0, 0, 1, 0),
  (9902356, 9902348, 9902353, 3, null, null, 2910022, 9901801, 9901650, 0, 0, 0, 1, 0);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown) values
  (9901863, 9901843, 2910401, 21, 'FunctionMenu', 'Tables', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901864, 9901843, 9901863, 1, 'Insert', null, 9905061, 9901684, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901865, 9901843, 9901863, 2, 'Table_Edit', null, 9905061, 9901688, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901866, 9901843, 9901863, 3, 'Duplicate', null, 9905061, 9901685, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901867, 9901843, 9901863, 4, 'Table_CreateEntity', null, 9905061, 9901693, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901868, 9901843, 9901863, 5, 'Table_UpdateStruct', null, 9905061, 9901694, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901887, 9901869, 2910401, 21, 'FunctionMenu', 'New table', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901888, 9901869, 9901887, 1, 'Confirm', null, 9905061, 9901710, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901933, 9901889, 2910401, 21, 'FunctionMenu', 'Table', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901934, 9901889, 9901933, 1, 'Table_UpdateStruct', null, 9905061, 9901694, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901935, 9901889, 9901933, 2, 'Table_DiffStruct', null, 9905061, 9901695, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901936, 9901889, 9901933, 3, 'TableInterface_Add', null, 9905061, 9901702, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901937, 9901889, 9901933, 4, 'Field_AddLookup', null, 9905061, 9901704, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901938, 9901889, 9901933, 5, 'Field_Edit', null, 9905061, 9901707, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901939, 9901889, 9901933, 6, 'Duplicate', null, 9905061, 9901685, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901940, 9901889, 9901933, 7, 'Table_CreateEntity', null, 9905061, 9901693, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9920002, 9901889, 9901933, 8, 'TableInterface_Query', null, 9905061, 9901703, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901962, 342749, 2910401, 22, 'Field_Edit', 'Edit the field', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901981, 9901975, 2910401, 21, 'FunctionMenu', 'Duplicate a table', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9901982, 9901975, 9901981, 1, 'Confirm', null, 9905061, 9901712, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902001, 9901991, 2910401, 21, 'FunctionMenu', 'New table interface', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902002, 9901991, 9902001, 1, 'LoadDTable', null, 9905061, 9901715, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902003, 9901991, 9902001, 2, 'Confirm', null, 9905061, 9901716, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902018, 9902004, 2910401, 21, 'FunctionMenu', 'Table caches', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902019, 9902004, 9902018, 1, 'RefreshCurrentTable', null, 9905061, 9901722, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902020, 9902004, 9902018, 2, 'RemoveCache', null, 9905061, 9901719, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902021, 9902004, 9902018, 3, 'RefreshAll', null, 9905061, 9901721, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902022, 9902004, 9902018, 4, 'CheckCanCache', null, 9905061, 9901724, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902050, 9902028, 2910401, 21, 'FunctionMenu', 'Fields', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902051, 9902028, 9902050, 1, 'Field_AddLookup', null, 9905061, 9901727, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902068, 9902052, 2910401, 21, 'FunctionMenu', 'Lookup of a field', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902069, 9902052, 9902068, 1, 'LoadDTable', null, 9905061, 9901731, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902070, 9902052, 9902068, 2, 'Confirm', null, 9905061, 9901730, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902087, 9902071, 2910401, 21, 'FunctionMenu', 'Entities', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902088, 9902071, 9902087, 1, 'Insert', null, 9905061, 9901733, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902089, 9902071, 9902087, 2, 'Table_Edit', null, 9905061, 9901739, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902090, 9902071, 9902087, 3, 'Duplicate', null, 9905061, 9901734, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902099, 9902091, 2910401, 21, 'FunctionMenu', 'New entity', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902100, 9902091, 9902099, 1, 'Confirm', null, 9905061, 9901754, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902127, 9902101, 2910401, 21, 'FunctionMenu', 'Entity', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902128, 9902101, 9902127, 1, 'Entity_AddInterface', null, 9905061, 9901752, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902129, 9902101, 9902127, 2, 'Duplicate', null, 9905061, 9901734, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902136, 9902130, 2910401, 21, 'FunctionMenu', 'Duplicate an entity', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902137, 9902130, 9902136, 1, 'Confirm', null, 9905061, 9901756, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902166, 9902154, 2910401, 21, 'FunctionMenu', 'New entity interface', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902167, 9902154, 9902166, 1, 'LoadDTable', null, 9905061, 9901763, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902168, 9902154, 9902166, 2, 'Confirm', null, 9905061, 9901762, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902208, 9902198, 2910401, 21, 'FunctionMenu', 'Find functions', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902209, 9902198, 9902208, 1, 'FunctionSearch', null, 9905061, 9901770, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902253, 9902245, 2910401, 21, 'FunctionMenu', 'Atoms', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902254, 9902245, 9902253, 1, 'OpenEdit', null, 9905061, 9901775, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902274, 9902255, 2910401, 21, 'FunctionMenu', 'Enumerations', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902275, 9902255, 9902274, 1, 'OpenEdit', null, 9905061, 9901782, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902276, 9902255, 9902274, 2, 'FieldRefence', null, 9905061, 9901783, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9902277, 9902255, 9902274, 3, 'AtomRefer', null, 9905061, 9901785, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0);
-- the designer's menu entries (its main menu, mdMainMenu of part 2): a group a kind of model object
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (9902357, 0, 9, 11, 'Group11', 'Tables and fields', 0, 0, 0, 1),
  (9902361, 0, 9, 12, 'Group12', 'Entities and functions', 0, 0, 0, 1),
  (9902370, 0, 9, 13, 'Group13', 'Atoms, enumerations and paths', 0, 0, 0, 1),
  (9902374, 0, 9, 14, 'Group14', 'Databases and versions', 0, 0, 0, 1),
  (9902358, 9902357, 9, 1101, 'mdTable.List', 'Tables', 9901843, 0, 0, 1),
  (9902359, 9902357, 9, 1102, 'mdTableCache.Edit', 'Table caches', 9902004, 0, 0, 1),
  (9902360, 9902357, 9, 1103, 'mdField.List', 'Fields', 9902028, 0, 0, 1),
  (9920003, 9902357, 9, 1104, 'mdTable.Edit_Table', 'Table and fields', 342749, 0, 0, 1),
  (9902362, 9902361, 9, 1201, 'mdEntity.List', 'Entities', 9902071, 0, 0, 1),
  (9902363, 9902361, 9, 1202, 'mdETable.List', 'Entity tables', 9902138, 0, 0, 1),
  (9902364, 9902361, 9, 1203, 'mdFunction.List', 'Functions', 9902169, 0, 0, 1),
  (9902365, 9902361, 9, 1204, 'mdFunction.Edit', 'Functions', 9902181, 0, 0, 1),
  (9902366, 9902361, 9, 1205, 'mdFunction.Tree', 'Function tree', 207948, 0, 0, 1),
  (9902367, 9902361, 9, 1206, 'mdFunction_SearchHelps', 'Find functions', 9902198, 0, 0, 1),
  (9902368, 9902361, 9, 1207, 'mdFuncType.Edit', 'Function types', 9902210, 0, 0, 1),
  (9902369, 9902361, 9, 1208, 'mdExpress.Edit', 'Expressions', 9902220, 0, 0, 1),
  (9902371, 9902370, 9, 1301, 'mdAtom_Edit', 'Atoms', 9902229, 0, 0, 1),
  (9902372, 9902370, 9, 1302, 'mdEnum.List', 'Enumerations', 9902255, 0, 0, 1),
  (9902373, 9902370, 9, 1303, 'mdPath.Edit', 'Paths', 9902291, 0, 0, 1),
  (9902375, 9902374, 9, 1401, 'mdProvider.Edit', 'Providers', 9902323, 0, 0, 1),
  (9902376, 9902374, 9, 1402, 'mdAdditionalDatabase.Edit', 'Additional databases', 9902333, 0, 0, 1),
  (9902377, 9902374, 9, 1403, 'mdSoftware.Edit', 'Software versions', 9902340, 0, 0, 1),
  (9902378, 9902374, 9, 1404, 'Repository_Table.Edit', 'Tables of the software', 9902348, 0, 0, 1);
-- the socket hosts of the designer (Welroren.MDA.Tools SocketProvider: id, timestamp)
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (155274, 7, 'mdTable_List', 0, 0, 9, 43084),
  (149064, 7, 'mdTable_Edit', 0, 0, 9, 43082),
  (167916, 7, 'mdTable_Add', 0, 0, 9, 43106),
  (155861, 7, 'mdField_List', 0, 0, 9, 43085),
  (149151, 7, 'mdField_Edit', 0, 0, 9, 43083),
  (157599, 7, 'mdField_ParentField', 0, 0, 9, 43087),
  (77625, 7, 'mdIcon', 0, 0, 9, 43041),
  (77593, 7, 'mdField', 0, 0, 9, 43029),
  (310320, 7, 'mdTableInterface_Edit', 0, 0, 9, 43187),
  (313511, 7, 'mdTableInterface_Add', 0, 0, 9, 43188),
  (281991, 7, 'mdTableCache_Edit', 0, 0, 9, 43169),
  (77684, 7, 'MDTableDiffStruct', 0, 0, 9, 43067),
  (95218, 7, 'mdPath_List', 0, 0, 9, 43071),
  (2017222, 7, 'mdPath', 0, 0, 9, 43224),
  (170403, 7, 'mdPath_Edit', 0, 0, 9, 43107),
  (2017223, 7, 'mdPath_Help', 0, 0, 9, 43225),
  (318821, 7, 'mdPath_TreeHelps', 0, 0, 9, 43195),
  (77579, 7, 'mdEntity_Edit', 0, 0, 9, 43022),
  (160842, 7, 'mdEntity_Add', 0, 0, 9, 43100),
  (77583, 7, 'mdETable_Edit', 0, 0, 9, 43024),
  (206700, 7, 'mdETable_List', 0, 0, 9, 43153),
  (77616, 7, 'mdFunction_Edit', 0, 0, 9, 43037),
  (77617, 7, 'mdFunction_List', 0, 0, 9, 43038),
  (77620, 7, 'mdFuncType_Edit', 0, 0, 9, 43040),
  (192239, 7, 'mdExpress_Edit', 0, 0, 9, 43148),
  (77545, 7, 'mdAtom_Edit', 0, 0, 9, 43012),
  (91056, 7, 'mdProvider', 0, 0, 9, 43070),
  (77539, 7, 'mdAdditionalDatabase', 0, 0, 9, 43007),
  (188514, 7, 'Repository_Table_Edit', 0, 0, 9, 43134),
  (1000094, 7, 'ISupportVersion2', 0, 0, 9, 43218),
  (195576, 12, 'mdTable_Edit_Base', 0, 0, 9, 44378),
  (155361, 12, 'mdTable_List', 0, 0, 9, 44332),
  (149286, 12, 'mdTable_Edit', 0, 0, 9, 44331),
  (167881, 12, 'mdTable_Add', 0, 0, 9, 44347),
  (2003306, 12, 'mdTable_Dup', 0, 0, 9, 44424),
  (310299, 12, 'mdTableInterface_Add', 0, 0, 9, 44404),
  (281992, 12, 'mdTableCache_Edit', 0, 0, 9, 44392),
  (155986, 12, 'mdField_List', 0, 0, 9, 44333),
  (158205, 12, 'mdField_LookupSet', 0, 0, 9, 44337),
  (195899, 12, 'mdEntity_Edit_Base', 0, 0, 9, 44379),
  (165665, 12, 'mdEntity_List', 0, 0, 9, 44344),
  (16267, 12, 'mdEntity_Edit', 0, 0, 9, 44299),
  (160834, 12, 'mdEntity_Add', 0, 0, 9, 44342),
  (351878, 12, 'mdEntity_Dup', 0, 0, 9, 44421),
  (339437, 12, 'mdEntityInterface_Add', 0, 0, 9, 44420),
  (16295, 12, 'mdFunction_Edit', 0, 0, 9, 44306),
  (326227, 12, 'mdFunction_SearchHelps', 0, 0, 9, 44412),
  (16247, 12, 'mdAtom_Edit', 0, 0, 9, 44294),
  (16273, 12, 'mdEnum_List', 0, 0, 9, 44300),
  (170404, 12, 'mdPath_Edit', 0, 0, 9, 44349),
  (118423, 12, 'mdPath_Help', 0, 0, 9, 44325),
  (91059, 12, 'mdProvider', 0, 0, 9, 44319),
  (188075, 12, 'mdSoftware_Edit', 0, 0, 9, 44366),
  (188516, 12, 'Repository_Table_Edit', 0, 0, 9, 44367),
  (351572, 5, 'App_ID', 0, 0, 9, 38781),
  (2003715, 5, 'App_ID_Edit', 0, 0, 9, 38782),
  (2003726, 5, 'App_ID_Select', 0, 0, 9, 38783),
  (2016977, 5, 'App_ID_Use', 0, 0, 9, 38784),
  (2017050, 5, 'App_ID_Self', 0, 0, 9, 38785),
  (158265, 5, 'IsLocked', 0, 0, 9, 38778),
  (110, 5, 'ObjectSource', 0, 0, 9, 38775),
  (342749, 16, 'mdTable.Edit_Table', 0, 0, 9, 42982),
  (2007936, 16, 'mdTable_James', 0, 0, 9, 42994),
  (207948, 16, 'mdFunction.Tree', 0, 0, 9, 42937),
  (48236, 16, 'mdEnum.Edit', 0, 0, 9, 42845),
  (209617, 16, 'mdEnum.Edit_OB', 0, 0, 9, 42940);
-- a table referred to (a field's lookup) is picked in the tables' seek form; the table keeps the timestamp its socket registers
update mdTable set SelectForm_ID = 9902023, Timestamp = -Timestamp where Table_ID = 155274;
update mdTable set Timestamp = -Timestamp where Table_ID = 155274;
-- ==== end of the designer ====
-- ==== the designer, part 2: screens, plug-ins, apps and tools; rows 9905001-9909999 besides the ids and
-- timestamps that Welroren.MDA.Tools' SocketProvider registers for its hosts ====
-- the action fields of the designer's tables (a button that opens the plugins, partial code or documents of a record)
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID) values
  (9905001, 'Action', 'Action', 91, 0, 0, 0, 1, 9);
-- the designer's server library, built on the server from the model (SocketProvider of the hosts of app 9), as MyApp's
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace, UsingNameSpaces) values
  (9905002, 'MDA.Studio.Server', 'MDA Studio server', 9, 3, 1, 16, 'MDA.Studio.Server', 'System;System.Collections.Generic;System.Data;Welroren.MDA.Utils;Welroren.MDA.Base;Welroren.MDA.PlugIn');
insert into mdAssemblyVersion (Assembly_ID, DeployVersion, RecVersion) values (9905002, 1, 1);
insert into mdAssemblyRef (AssemblyRef_ID, Assembly_ID, RefAssembly_ID) values (9905003, 9905002, 1), (9905004, 9905002, 3), (9905005, 9905002, 2);
update mdApp set ServerDll_ID = 9905002 where App_ID = 9;
-- the columns of the model tables that the designer's forms edit and the code reads
alter table mdCommand add Class_ID int;
-- forms: the forms of the model with their controls and commands (mdForm.List, mdForm.AddBox, mdForm_Dup, mdForm.Edit)
insert into mdTable (Table_ID, Table_Name, Table_Title, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9905140, 'mdForm_Dup', 'Duplicate a form', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905701, 'mdCommand_Helps', 'Commands of the ancestor', 3, 1, 9, 0, 0, 0, 1, 0, 0);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp, SelectForm_ID) values
  (9905058, 'mdEntity_Ref', 'Entities', 'mdEntity', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, 9906170),
  (9905104, 'mdPath_Ref', 'Paths', 'mdPath', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, null),
  (77608, 'mdForm_Edit', 'Forms', 'mdForm', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43035, null),
  (128919, 'mdForm_Add', 'New form', null, 3, 1, 9, 0, 0, 0, 1, 0, 0, 43081, null),
  (77564, 'mdControl_Edit', 'Controls', 'mdControl', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43014, null),
  (157074, 'mdControl_List', 'Controls', 'mdControl', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43086, null),
  (116939, 'mdCommand_Edit', 'Commands', 'mdCommand', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43075, null),
  (192768, 'mdCommand_List', 'Commands', 'mdCommand', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43150, null);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive) values
  (9905123, 77608, 14, 'Plugin', 'Plugin', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905124, 77608, 15, 'PartialCode', 'PartialCode', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905125, 77608, 16, 'Documents', 'Documents', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905164, 77564, 19, 'Plugin', 'Plugin', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905183, 157074, 19, 'Plugin', 'Plugin', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905206, 116939, 23, 'Plugin', 'Plugin', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905229, 192768, 23, 'Plugin', 'Plugin', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, Parent_ID, LookupField_ID, LookupType_Code, RefTable_ID, RefField_ID, RefTable_Code, DefaultExpr_ID) values
  (9905059, 9905058, 1, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, null, null, null, null),
  (9905064, 9905058, 2, 'Entity_Name', 'Entity Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Name', null, null, null, null, null, null, null),
  (9905065, 9905058, 3, 'Entity_Title', 'Entity Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Entity_Title', null, null, null, null, null, null, null),
  (9905066, 9905104, 1, 'Path_ID', 'Path ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null),
  (9905067, 9905104, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905068, 9905104, 3, 'Path_Name', 'Path Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_Name', null, null, null, null, null, null, null),
  (9905069, 9905104, 4, 'Path_Title', 'Path Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Path_Title', null, null, null, null, null, null, null),
  (9905070, 9905104, 5, 'Tree_No', 'Tree No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Tree_No', null, null, null, null, null, null, null),
  (9905071, 77608, 1, 'Form_ID', 'Form ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9905111, 77608, 2, 'Form_Name', 'Form Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_Name', null, null, null, null, null, null, null),
  (9905112, 77608, 3, 'Form_Title', 'Form Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Form_Title', null, null, null, null, null, null, null),
  (9905113, 77608, 4, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, 9905058, 9905059, 3, null),
  (9905114, 77608, 5, 'Entity_Name', 'Entity Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 9905113, 9905064, 2, null, null, null, null),
  (9905072, 77608, 6, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null),
  (9905073, 77608, 7, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null),
  (9905117, 77608, 8, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null, null),
  (9905074, 77608, 9, 'IsAbstract', 'IsAbstract', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAbstract', null, null, null, null, null, null, null),
  (9905119, 77608, 10, 'Class_ID', 'Class ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9905120, 77608, 11, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null, null),
  (9905121, 77608, 12, 'OpenStyle_Code', 'OpenStyle Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OpenStyle_Code', null, null, null, null, null, null, null),
  (9905075, 77608, 13, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905076, 128919, 1, 'Box_ID', 'Box ID', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'Box_ID', null, null, null, null, null, null, null),
  (9905077, 128919, 2, 'Form_ID', 'Form ID', 0, 267, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, 9905043),
  (9905127, 128919, 3, 'Form_Name', 'Form Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_Name', null, null, null, null, null, null, null),
  (9905128, 128919, 4, 'Form_Title', 'Form Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Form_Title', null, null, null, null, null, null, null),
  (9905129, 128919, 5, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID', null, null, null, 9905058, 9905059, 3, null),
  (9905078, 128919, 6, 'Entity_Name', 'Entity Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Name', 9905129, 9905064, 3, null, null, null, null),
  (9905131, 128919, 7, 'Entity_Title', 'Entity Title', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Title', 9905129, 9905065, 3, null, null, null, null),
  (9905079, 128919, 8, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null),
  (9905134, 128919, 9, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null, null),
  (9905138, 128919, 10, 'OpenStyle_Code', 'OpenStyle Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OpenStyle_Code', null, null, null, null, null, null, null),
  (9905080, 9905140, 1, 'Form_ID', 'Form ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9905081, 9905140, 2, 'FromForm_ID', 'FromForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromForm_ID', null, null, null, null, null, null, null),
  (9905143, 9905140, 3, 'Form_Name', 'Form Name', 0, 18, 100, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'Form_Name', null, null, null, null, null, null, null),
  (9905144, 9905140, 4, 'Form_Title', 'Form Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Form_Title', null, null, null, null, null, null, null),
  (9905082, 9905140, 5, 'Path_ID', 'Path ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Path_ID', null, null, null, null, null, null, null),
  (9905083, 77564, 1, 'Control_ID', 'Control ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Control_ID', null, null, null, null, null, null, null),
  (9905084, 77564, 2, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9905148, 77564, 3, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905149, 77564, 4, 'Control_No', 'Control No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Control_No', null, null, null, null, null, null, null),
  (9905150, 77564, 5, 'Control_Name', 'Control Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Control_Name', null, null, null, null, null, null, null),
  (9905151, 77564, 6, 'Control_Title', 'Control Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Control_Title', null, null, null, null, null, null, null),
  (9905152, 77564, 7, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ControlType_ID', null, null, null, null, null, null, null),
  (9905085, 77564, 8, 'Category', 'Category', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Category', null, null, null, null, null, null, null),
  (9905154, 77564, 9, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID', null, null, null, null, null, null, null),
  (9905155, 77564, 10, 'Field_ID', 'Field ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null),
  (9905156, 77564, 11, 'Function_ID', 'Function ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null),
  (9905086, 77564, 12, 'Command_ID', 'Command ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_ID', null, null, null, null, null, null, null),
  (9905087, 77564, 13, 'CommandForm_ID', 'CommandForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CommandForm_ID', null, null, null, null, null, null, null),
  (9905088, 77564, 14, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null),
  (9905089, 77564, 15, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905161, 77564, 16, 'IsNative', 'IsNative', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNative', null, null, null, null, null, null, null),
  (9905090, 77564, 17, 'Props', 'Props', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Props', null, null, null, null, null, null, null),
  (9905091, 77564, 18, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905092, 157074, 1, 'Control_ID', 'Control ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Control_ID', null, null, null, null, null, null, null),
  (9905093, 157074, 2, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9905094, 157074, 3, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905095, 157074, 4, 'Control_No', 'Control No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Control_No', null, null, null, null, null, null, null),
  (9905096, 157074, 5, 'Control_Name', 'Control Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Control_Name', null, null, null, null, null, null, null),
  (9905097, 157074, 6, 'Control_Title', 'Control Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Control_Title', null, null, null, null, null, null, null),
  (9905098, 157074, 7, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ControlType_ID', null, null, null, null, null, null, null),
  (9905099, 157074, 8, 'Category', 'Category', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Category', null, null, null, null, null, null, null),
  (9905656, 157074, 9, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID', null, null, null, null, null, null, null),
  (9905657, 157074, 10, 'Field_ID', 'Field ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_ID', null, null, null, null, null, null, null),
  (9905658, 157074, 11, 'Function_ID', 'Function ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null),
  (9905659, 157074, 12, 'Command_ID', 'Command ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_ID', null, null, null, null, null, null, null),
  (9905660, 157074, 13, 'CommandForm_ID', 'CommandForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CommandForm_ID', null, null, null, null, null, null, null),
  (9905661, 157074, 14, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null),
  (9905662, 157074, 15, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905663, 157074, 16, 'IsNative', 'IsNative', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNative', null, null, null, null, null, null, null),
  (9905664, 157074, 17, 'Props', 'Props', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Props', null, null, null, null, null, null, null),
  (9905665, 157074, 18, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905666, 116939, 1, 'Command_ID', 'Command ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Command_ID', null, null, null, null, null, null, null),
  (9905667, 116939, 2, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9905186, 116939, 3, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905187, 116939, 4, 'Command_No', 'Command No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_No', null, null, null, null, null, null, null),
  (9905188, 116939, 5, 'Command_Name', 'Command Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_Name', null, null, null, null, null, null, null),
  (9905189, 116939, 6, 'Command_Title', 'Command Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Command_Title', null, null, null, null, null, null, null),
  (9905190, 116939, 7, 'CommandType_ID', 'CommandType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CommandType_ID', null, null, null, null, null, null, null),
  (9905191, 116939, 8, 'Function_ID', 'Function ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null),
  (9905192, 116939, 9, 'LinkCommand_ID', 'LinkCommand ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LinkCommand_ID', null, null, null, null, null, null, null),
  (9905668, 116939, 10, 'LinkForm_ID', 'LinkForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LinkForm_ID', null, null, null, null, null, null, null),
  (9905669, 116939, 11, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null),
  (9905195, 116939, 12, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null, null),
  (9905670, 116939, 13, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905197, 116939, 14, 'IsOnMenu', 'IsOnMenu', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsOnMenu', null, null, null, null, null, null, null),
  (9905671, 116939, 15, 'IsSeperate', 'IsSeperate', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSeperate', null, null, null, null, null, null, null),
  (9905672, 116939, 16, 'HasChecking', 'HasChecking', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HasChecking', null, null, null, null, null, null, null),
  (9905673, 116939, 17, 'IsAltDown', 'IsAltDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAltDown', null, null, null, null, null, null, null),
  (9905674, 116939, 18, 'IsCtrlDown', 'IsCtrlDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsCtrlDown', null, null, null, null, null, null, null),
  (9905675, 116939, 19, 'IsShiftDown', 'IsShiftDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsShiftDown', null, null, null, null, null, null, null),
  (9905676, 116939, 20, 'ShortCutChar', 'ShortCutChar', 0, 18, 10, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ShortCutChar', null, null, null, null, null, null, null),
  (9905677, 116939, 21, 'Class_ID', 'Class ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9905678, 116939, 22, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905679, 192768, 1, 'Command_ID', 'Command ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Command_ID', null, null, null, null, null, null, null),
  (9905680, 192768, 2, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9905681, 192768, 3, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905682, 192768, 4, 'Command_No', 'Command No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_No', null, null, null, null, null, null, null),
  (9905683, 192768, 5, 'Command_Name', 'Command Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_Name', null, null, null, null, null, null, null),
  (9905684, 192768, 6, 'Command_Title', 'Command Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Command_Title', null, null, null, null, null, null, null),
  (9905685, 192768, 7, 'CommandType_ID', 'CommandType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CommandType_ID', null, null, null, null, null, null, null),
  (9905686, 192768, 8, 'Function_ID', 'Function ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null),
  (9905687, 192768, 9, 'LinkCommand_ID', 'LinkCommand ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LinkCommand_ID', null, null, null, null, null, null, null),
  (9905688, 192768, 10, 'LinkForm_ID', 'LinkForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LinkForm_ID', null, null, null, null, null, null, null),
  (9905689, 192768, 11, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null),
  (9905690, 192768, 12, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null, null),
  (9905691, 192768, 13, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905692, 192768, 14, 'IsOnMenu', 'IsOnMenu', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsOnMenu', null, null, null, null, null, null, null),
  (9905693, 192768, 15, 'IsSeperate', 'IsSeperate', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSeperate', null, null, null, null, null, null, null),
  (9905694, 192768, 16, 'HasChecking', 'HasChecking', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HasChecking', null, null, null, null, null, null, null),
  (9905695, 192768, 17, 'IsAltDown', 'IsAltDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAltDown', null, null, null, null, null, null, null),
  (9905696, 192768, 18, 'IsCtrlDown', 'IsCtrlDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsCtrlDown', null, null, null, null, null, null, null),
  (9905697, 192768, 19, 'IsShiftDown', 'IsShiftDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsShiftDown', null, null, null, null, null, null, null),
  (9905698, 192768, 20, 'ShortCutChar', 'ShortCutChar', 0, 18, 10, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ShortCutChar', null, null, null, null, null, null, null),
  (9905699, 192768, 21, 'Class_ID', 'Class ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9905700, 192768, 22, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905702, 9905701, 1, 'isSelect', 'Select', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'isSelect', null, null, null, null, null, null, null),
  (9905703, 9905701, 2, 'Existed', 'Existed', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Existed', null, null, null, null, null, null, null),
  (9905704, 9905701, 3, 'Command_ID', 'Command ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Command_ID', null, null, null, null, null, null, null),
  (9905705, 9905701, 4, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9905706, 9905701, 5, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905707, 9905701, 6, 'Command_No', 'Command No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_No', null, null, null, null, null, null, null),
  (9905708, 9905701, 7, 'Command_Name', 'Command Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_Name', null, null, null, null, null, null, null),
  (9905709, 9905701, 8, 'Command_Title', 'Command Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Command_Title', null, null, null, null, null, null, null),
  (9905710, 9905701, 9, 'CommandType_ID', 'CommandType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CommandType_ID', null, null, null, null, null, null, null),
  (9905711, 9905701, 10, 'Function_ID', 'Function ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Function_ID', null, null, null, null, null, null, null),
  (9905712, 9905701, 11, 'LinkCommand_ID', 'LinkCommand ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LinkCommand_ID', null, null, null, null, null, null, null),
  (9905713, 9905701, 12, 'LinkForm_ID', 'LinkForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LinkForm_ID', null, null, null, null, null, null, null),
  (9905714, 9905701, 13, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null),
  (9905715, 9905701, 14, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null, null),
  (9905716, 9905701, 15, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905717, 9905701, 16, 'IsOnMenu', 'IsOnMenu', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsOnMenu', null, null, null, null, null, null, null),
  (9905718, 9905701, 17, 'IsSeperate', 'IsSeperate', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsSeperate', null, null, null, null, null, null, null),
  (9905719, 9905701, 18, 'HasChecking', 'HasChecking', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HasChecking', null, null, null, null, null, null, null),
  (9905720, 9905701, 19, 'IsAltDown', 'IsAltDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsAltDown', null, null, null, null, null, null, null),
  (9905721, 9905701, 20, 'IsCtrlDown', 'IsCtrlDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsCtrlDown', null, null, null, null, null, null, null),
  (9905722, 9905701, 21, 'IsShiftDown', 'IsShiftDown', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsShiftDown', null, null, null, null, null, null, null),
  (9905723, 9905701, 22, 'ShortCutChar', 'ShortCutChar', 0, 18, 10, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ShortCutChar', null, null, null, null, null, null, null),
  (9905724, 9905701, 23, 'Class_ID', 'Class ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9905725, 9905701, 24, 'ToOverrided', 'ToOverrided', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ToOverrided', null, null, null, null, null, null, null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9907026, 'mdControl_List', 'Controls', 9907027, 0, 9, 0, 0, 302, 301, 0, 0),
  (9907028, 'mdCommand_List', 'Commands', 9907029, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (196164, 'mdForm_Edit_Base', 'Forms', 9907000, 0, 9, 0, 1, 302, 301, 0, 0, 44380),
  (167282, 'mdForm_List', 'Forms', 9907008, 0, 9, 196164, 0, 302, 301, 0, 0, 44345),
  (16290, 'mdForm_Edit', 'Form', 9907010, 0, 9, 196164, 0, 302, 301, 0, 0, 44305),
  (129077, 'mdForm_Add', 'New form', 9907022, 0, 9, 0, 0, 302, 301, 0, 0, 44330),
  (352422, 'mdForm_Dup', 'Duplicate a form', 9907024, 0, 9, 0, 0, 302, 301, 0, 0, 44422);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907000, 196164, 77608, 'Form', 'Form', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907008, 167282, 77608, 'Form', 'Form', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907009, 167282, 9905104, 'Path', 'Path', 0, 2, 0, 1, 0, 0, 0, 0, 0, 0),
  (9907010, 16290, 77608, 'Form', 'Form', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907022, 129077, 128919, 'mdForm_Add', 'mdForm Add', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907024, 352422, 9905140, 'mdForm_Dup', 'mdForm Dup', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907027, 9907026, 157074, 'Control', 'Control', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907029, 9907028, 192768, 'Command', 'Command', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907011, 16290, 77564, 'Control', 'Control', 9907010, 'Form_ID=Form_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0),
  (9907012, 16290, 116939, 'Command', 'Command', 9907010, 'Form_ID=Form_ID', 3, 0, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9907001, 196164, 1, 'Insert', 'New form', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907002, 196164, 2, 'Duplicate', 'Duplicate', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907003, 196164, 3, 'Form_Open', 'Open the form', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907004, 196164, 4, 'SychTitle', 'Titles from the fields', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907005, 196164, 5, 'Form_Menu', 'Menus of the form', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907006, 196164, 6, 'Form_Edit', 'Edit the form', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907007, 196164, 7, 'Form_ViewQuery', 'Views of the form', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907013, 16290, 1, 'Form_OpenAll', 'Form OpenAll', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907014, 16290, 2, 'Control_AddFields', 'Control AddFields', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907015, 16290, 3, 'Control_Compare', 'Control Compare', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907016, 16290, 4, 'Command_Inheriting', 'Command Inheriting', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907017, 16290, 5, 'Command_Ancestor', 'Command Ancestor', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907018, 16290, 6, 'Control_ItemSet', 'Control ItemSet', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907019, 16290, 7, 'Command_Inheriting_Set', 'Command Inheriting Set', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907020, 16290, 8, 'Control_Inheriting_Set', 'Control Inheriting Set', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907021, 16290, 9, 'Command_ItemSet', 'Command ItemSet', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907023, 129077, 1, 'Confirm', 'OK', 16, 0, 1, 1, 0, 1, 0, 0, 1, 1, 0, 0, 1),
  (9907025, 352422, 1, 'Confirm', 'OK', 16, 0, 1, 1, 0, 1, 0, 0, 1, 1, 0, 0, 1);
-- a new form takes its id when the box opens (the default expression NextModelIDExpr), so that the box opens it after adding it
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values (9905043, 3, 0, 'NextModelIDExpr', 'Next id of the model');
-- control types with the atoms they show and the controls they contain, command types, the menus of the forms and the designer's main menu
create table mdControlContainRule (ControlContainRule_ID int primary key, ControlType_ID int, SubControlType_ID int, Timestamp rowversion);
insert into mdTable (Table_ID, Table_Name, Table_Title, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9905288, 'mdMenu_Cond', 'Menu', 3, 1, 9, 0, 0, 0, 1, 0, 0);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp, SelectForm_ID) values
  (9905230, 'mdAtom_Ref', 'Atoms', 'mdAtom', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, 9906171),
  (171496, 'mdControlType_Edit', 'Control types', 'mdControlType', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43110, 9906176),
  (77566, 'mdControlContainRule', 'Contained controls', 'mdControlContainRule', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43016, null),
  (77565, 'mdControlAtomRule_ControlType', 'Atoms of the control type', 'mdAtomControl', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43015, null),
  (207284, 'mdControlAtomRule', 'Control types of the atom', 'mdAtomControl', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43155, null),
  (125305, 'mdCommandType_Edit', 'Command types', 'mdCommandType', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43078, null),
  (77635, 'mdMenu', 'Menus', 'mdMenu', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43047, 9909900);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive) values
  (9905249, 171496, 16, 'PlugIn', 'PlugIn', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905276, 125305, 10, 'PlugIn', 'PlugIn', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, Parent_ID, LookupField_ID, LookupType_Code, RefTable_ID, RefField_ID, RefTable_Code) values
  (9905231, 9905230, 1, 'Atom_ID', 'Atom ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Atom_ID', null, null, null, null, null, null),
  (9905232, 9905230, 2, 'Atom_Name', 'Atom Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Atom_Name', null, null, null, null, null, null),
  (9905233, 9905230, 3, 'Atom_Title', 'Atom Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Atom_Title', null, null, null, null, null, null),
  (9905234, 171496, 1, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ControlType_ID', null, null, null, null, null, null),
  (9905235, 171496, 2, 'ControlType_Name', 'ControlType Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ControlType_Name', null, null, null, null, null, null),
  (9905236, 171496, 3, 'Ancestor_ID', 'Ancestor ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ancestor_ID', null, null, null, null, null, null),
  (9905237, 171496, 4, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null),
  (9905238, 171496, 5, 'BuilderClass_ID', 'BuilderClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'BuilderClass_ID', null, null, null, null, null, null),
  (9905239, 171496, 6, 'PluginLoader_ID', 'PluginLoader ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginLoader_ID', null, null, null, null, null, null),
  (9905240, 171496, 7, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null),
  (9905241, 171496, 8, 'IsContainer', 'IsContainer', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsContainer', null, null, null, null, null, null),
  (9905242, 171496, 9, 'CanShowField', 'CanShowField', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CanShowField', null, null, null, null, null, null),
  (9905243, 171496, 10, 'CanShowFunction', 'CanShowFunction', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CanShowFunction', null, null, null, null, null, null),
  (9905244, 171496, 11, 'CanShowTable', 'CanShowTable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CanShowTable', null, null, null, null, null, null),
  (9905245, 171496, 12, 'Command_ID', 'Command ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_ID', null, null, null, null, null, null),
  (9905246, 171496, 13, 'CommandForm_ID', 'CommandForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CommandForm_ID', null, null, null, null, null, null),
  (9905247, 171496, 14, 'DefaultSubControlType_ID', 'DefaultSubControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DefaultSubControlType_ID', null, null, null, null, null, null),
  (9905248, 171496, 15, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null),
  (9905250, 77566, 1, 'ControlContainRule_ID', 'ControlContainRule ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ControlContainRule_ID', null, null, null, null, null, null),
  (9905251, 77566, 2, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ControlType_ID', null, null, null, null, null, null),
  (9905252, 77566, 3, 'SubControlType_ID', 'SubControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SubControlType_ID', null, null, null, 171496, 9905234, 3),
  (9905253, 77566, 4, 'SubControlType_Name', 'SubControlType Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 9905252, 9905235, 2, null, null, null),
  (9905254, 77566, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null),
  (9905255, 77565, 1, 'AtomControl_ID', 'AtomControl ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'AtomControl_ID', null, null, null, null, null, null),
  (9905256, 77565, 2, 'Atom_ID', 'Atom ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Atom_ID', null, null, null, 9905230, 9905231, 3),
  (9905257, 77565, 3, 'Atom_Name', 'Atom Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 9905256, 9905232, 2, null, null, null),
  (9905258, 77565, 4, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ControlType_ID', null, null, null, null, null, null),
  (9905259, 77565, 5, 'SubControlType_ID', 'SubControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SubControlType_ID', null, null, null, null, null, null),
  (9905260, 77565, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null),
  (9905261, 207284, 1, 'AtomControl_ID', 'AtomControl ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'AtomControl_ID', null, null, null, null, null, null),
  (9905262, 207284, 2, 'Atom_ID', 'Atom ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Atom_ID', null, null, null, 9905230, 9905231, 3),
  (9905263, 207284, 3, 'Atom_Name', 'Atom Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 9905262, 9905232, 2, null, null, null),
  (9905264, 207284, 4, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ControlType_ID', null, null, null, null, null, null),
  (9905265, 207284, 5, 'SubControlType_ID', 'SubControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'SubControlType_ID', null, null, null, null, null, null),
  (9905266, 207284, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null),
  (9905267, 125305, 1, 'CommandType_ID', 'CommandType ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'CommandType_ID', null, null, null, null, null, null),
  (9905268, 125305, 2, 'CommandType_Name', 'CommandType Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'CommandType_Name', null, null, null, null, null, null),
  (9905269, 125305, 3, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null),
  (9905270, 125305, 4, 'BuilderClass_ID', 'BuilderClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'BuilderClass_ID', null, null, null, null, null, null),
  (9905271, 125305, 5, 'PluginLoader_ID', 'PluginLoader ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginLoader_ID', null, null, null, null, null, null),
  (9905272, 125305, 6, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null),
  (9905273, 125305, 7, 'IsContainer', 'IsContainer', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsContainer', null, null, null, null, null, null),
  (9905274, 125305, 8, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null),
  (9905275, 125305, 9, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null),
  (9905277, 77635, 1, 'Menu_ID', 'Menu ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Menu_ID', null, null, null, null, null, null),
  (9905278, 77635, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null),
  (9905279, 77635, 3, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null),
  (9905280, 77635, 4, 'Menu_No', 'Menu No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Menu_No', null, null, null, null, null, null),
  (9905281, 77635, 5, 'Menu_Name', 'Menu Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Menu_Name', null, null, null, null, null, null),
  (9905282, 77635, 6, 'Menu_Title', 'Menu Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Menu_Title', null, null, null, null, null, null),
  (9905283, 77635, 7, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null),
  (9905284, 77635, 8, 'Command_ID', 'Command ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_ID', null, null, null, null, null, null),
  (9905285, 77635, 9, 'Icon_ID', 'Icon ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Icon_ID', null, null, null, null, null, null),
  (9905286, 77635, 10, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null),
  (9905287, 77635, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null),
  (9905289, 9905288, 1, 'Cond_ID', 'Cond ID', 0, 17, 4, 0, 1, 0, 0, 0, 1, 1, 1, 1, 1, 'Cond_ID', null, null, null, null, null, null),
  (9905290, 9905288, 2, 'Pick_ID', 'Menu', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Pick_ID', null, null, null, 77635, 9905277, 3),
  (9905291, 9905288, 3, 'Form_ID', 'Form', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID', 9905290, 9905283, 3, null, null, null),
  (9905292, 9905288, 4, 'Menu_ID', 'Menu ID', 0, 17, 4, 0, 0, 0, 1, 0, 1, 1, 1, 1, 1, 'Menu_ID', 9905290, 9905277, 3, null, null, null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9907033, 'mdCommandType_Edit', 'Command types', 9907034, 0, 9, 0, 0, 302, 301, 0, 0),
  (9905758, 'mdCommand_Helps', 'Commands of the ancestor', 9905759, 0, 9, 0, 0, 302, 301, 0, 0),
  (9907040, 'mdMenu_Help', 'Menus', 9907041, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (171478, 'mdControlType_Edit', 'Control types', 9907030, 0, 9, 0, 0, 302, 301, 0, 0, 44352),
  (171075, 'mdMenu_Edit', 'Menus', 9907035, 0, 9, 0, 0, 302, 301, 0, 0, 44351),
  (185752, 'mdMainMenu', 'Main menu', 9907037, 0, 9, 0, 0, 302, 301, 0, 0, 44363);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907030, 171478, 171496, 'mdControlType', 'mdControlType', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907034, 9907033, 125305, 'mdCommandType', 'mdCommandType', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9905759, 9905758, 9905701, 'mdCommand_Helps', 'mdCommand Helps', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907035, 171075, 77635, 'mdMenu', 'mdMenu', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907037, 185752, 77635, 'mdMenu', 'mdMenu', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9907038, 185752, 9905288, 'mdMenu_Cond', 'mdMenu Cond', 0, 2, 0, 1, 1, 1, 1, 0, 0, 0),
  (9907041, 9907040, 77635, 'mdMenu_Help', 'mdMenu Help', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907031, 171478, 77566, 'ContainRule', 'ContainRule', 9907030, 'ControlType_ID=ControlType_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0),
  (9907032, 171478, 77565, 'AtomRule', 'AtomRule', 9907030, 'ControlType_ID=ControlType_ID', 3, 0, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9907036, 171075, 1, 'FormOpen', 'Open the form', 16, 9907035, 0, 0, 1, 0, 0, 0, 1, 1, 0, 0, 1),
  (9907039, 185752, 1, 'OpenForm', 'Open the form', 16, 9907038, 0, 0, 1, 0, 0, 0, 1, 1, 0, 0, 1);
-- icons (in groups; the icon table of the workbench, 77625) and images, loaded from files and kept in the model
create table mdIconGroup (IconGroup_ID int primary key, IconGroup_Name nvarchar(100), IconGroup_Title nvarchar(200), Timestamp rowversion);
alter table mdIcon add IconGroup_ID int;
create table mdImageGroup (ImageGroup_ID int primary key, ImageGroup_Name nvarchar(100), ImageGroup_Title nvarchar(200), Timestamp rowversion);
create table mdImage (Image_ID int primary key, ImageGroup_ID int, Image_Name nvarchar(100), ImageBin varbinary(max), Timestamp rowversion);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9905006, 77625, 5, 'IconGroup_ID', 'Group', 0, 17, 4, 0, 0, 1, 1, 1, 1, 1, 1, 1, 'IconGroup_ID');
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9905293, 'mdIconGroup', 'Icon groups', 'mdIconGroup', 0, 1, 9, 0, 61, 0, 1, 0, 1),
  (9905298, 'mdImageGroup', 'Image groups', 'mdImageGroup', 0, 1, 9, 0, 61, 0, 1, 0, 1);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (176546, 'mdImage', 'Images', 'mdImage', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43117);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9905294, 9905293, 1, 'IconGroup_ID', 'IconGroup ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'IconGroup_ID'),
  (9905295, 9905293, 2, 'IconGroup_Name', 'IconGroup Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IconGroup_Name'),
  (9905296, 9905293, 3, 'IconGroup_Title', 'IconGroup Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'IconGroup_Title'),
  (9905297, 9905293, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (9905299, 9905298, 1, 'ImageGroup_ID', 'ImageGroup ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ImageGroup_ID'),
  (9905300, 9905298, 2, 'ImageGroup_Name', 'ImageGroup Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ImageGroup_Name'),
  (9905301, 9905298, 3, 'ImageGroup_Title', 'ImageGroup Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ImageGroup_Title'),
  (9905302, 9905298, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (9905303, 176546, 1, 'Image_ID', 'Image ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Image_ID'),
  (9905304, 176546, 2, 'ImageGroup_ID', 'ImageGroup ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ImageGroup_ID'),
  (9905305, 176546, 3, 'Image_Name', 'Image Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Image_Name'),
  (9905306, 176546, 4, 'ImageBin', 'ImageBin', 0, 2900041, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ImageBin'),
  (9905307, 176546, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16299, 'mdIcon_Edit', 'Icons', 9907042, 0, 9, 0, 0, 302, 301, 0, 0, 44307),
  (176552, 'mdImage_Edit', 'Images', 9907046, 0, 9, 0, 0, 302, 301, 0, 0, 44354);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907042, 16299, 9905293, 'mdIconGroup', 'mdIconGroup', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907046, 176552, 9905298, 'mdImageGroup', 'mdImageGroup', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907043, 16299, 77625, 'mdIcon', 'mdIcon', 9907042, 'IconGroup_ID=IconGroup_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0),
  (9907047, 176552, 176546, 'mdImage', 'mdImage', 9907046, 'ImageGroup_ID=ImageGroup_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9907044, 16299, 1, 'ImportIcon', 'Load icons', 16, 9907043, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907045, 16299, 2, 'Useage', 'Forms of the icon', 16, 9907043, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907048, 176552, 1, 'ImportImage', 'Load images', 16, 9907047, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1);
-- plug-ins: plugin types (in groups) with their parameters and parameter types, the plugins and partial code of a host, the hosts
-- and their socket code, classes and class types
create table mdPluginTypeGroup (PluginTypeGroup_ID int primary key, PluginTypeGroup_Name nvarchar(100), PluginTypeGroup_Title nvarchar(200), Timestamp rowversion);
alter table mdPluginType add PluginTypeGroup_ID int;
-- the designer's classes compiled from the model (a dynamic library of app 9, compiled where it is used): the expression 12693 that
-- the plugin types' socket names (the model database's name), of the class type of the expressions over a function's context (30)
insert into mdClassType (ClassType_ID, ClassType_Name, ClassType_Title, InterfaceName, HandleClass_ID, DynamicDll_ID, Expr_Code) values
  (30, 'ContextExpr', 'Expression over a function', 'IExpr<object,FunctionContext>', 0, 9905008, 1);
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace, UsingNameSpaces) values
  (9905008, 'MDA.Studio.Common', 'MDA Studio classes', 9, 2, 1, 16, 'MDA.Studio.Common', 'System;Welroren.MDA.Utils;Welroren.MDA.Base');
insert into mdAssemblyVersion (Assembly_ID, DeployVersion, RecVersion) values (9905008, 1, 1);
insert into mdAssemblyRef (AssemblyRef_ID, Assembly_ID, RefAssembly_ID) values (9905009, 9905008, 1), (9905010, 9905008, 3), (9905011, 9905008, 2);
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle, ScriptText) values
  (12693, 9905008, 30, 'ModelDBName', 'The model database', 'DBDefine.GetDBRealName(1)');
-- the plugin types read their parameters with them (provider 20; the caches keep mdPluginTypeParam, MDA.Support's rows)
update mdProvider set LoadSize_Code = 3, LoadSQL = 'select * from mdPluginType where PluginType_ID in (@ID); select * from mdPluginTypeParam where PluginType_ID in (@ID) order by PluginType_ID, Param_No'
  where Provider_ID = 20;
-- the server plugin of a function that runs an expression of the model on one of its events (MDA.PlugIn's MDFunctionAdapterEventPlugin):
-- its plugin type with the parameters Event (an expression over the function's context) and EventType; the designer's server library
-- refers to MDA.PlugIn (and System.Data, System.Xml) and uses its namespace
insert into mdAssembly (Assembly_ID, Assembly_Name, Assembly_Title, App_ID, DllType_Code, IsDynamic, Location_Code, NameSpace) values
  (9905013, 'MDA.PlugIn', 'MDA PlugIn', 2, 2, 0, 8, 'Welroren.MDA.PlugIn'),
  (9905035, 'System.Data', 'System.Data', 1, 2, 0, 1, 'System.Data'), (9905050, 'System.Xml', 'System.Xml', 1, 2, 0, 1, 'System.Xml');
insert into mdAssemblyRef (AssemblyRef_ID, Assembly_ID, RefAssembly_ID) values (9905014, 9905002, 9905013), (9905036, 9905002, 9905035),
  (9905051, 9905002, 9905050);
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (9905015, 9905013, 11, 'MDFunctionAdapterEventPlugin', 'Expression on an event of a server function'),
  (9905016, 2, 0, 'bool', 'bool'), (9905017, 3, 0, 'FunctionContext', 'Context of a function'),
  (9905018, 9905013, 0, 'MDFunctionAdapterEventType', 'Event of a server function');
insert into mdPluginParamType (PluginParamType_ID, PluginParamType_Name, Class_ID, ContextType_ID, ResultType_ID, Expr_Code, RefTable_ID, RefField_ID, RefWhere_ID) values
  (9905019, 'FuncCondition', 0, 9905017, 9905016, 1, 0, 0, 0), (9905020, 'FuncEventType', 0, 9905017, 9905018, 0, 0, 0, 0);
insert into mdPluginType (PluginType_ID, PluginType_Name, PluginType_Title, MDClass_Code, Interface_ID, ClientClass_ID, ServerClass_ID, EditorEntity_ID) values
  (9905021, 'FuncEventServer', 'Server function expression', 13, 0, 0, 9905015, 0);
insert into mdPluginTypeParam (PluginTypeParam_ID, PluginType_ID, Param_No, Param_Name, PluginParamType_ID, IsArray, IsNullable, IsForClient, IsForServer) values
  (9905022, 9905021, 1, 'Event', 9905019, 0, 0, 0, 1), (9905023, 9905021, 2, 'EventType', 9905020, 0, 0, 0, 1);
-- the server plugin of a table that runs an expression of the model on one of its events (MDTableAdapterEventPlugin), and the plugin
-- on the designer's plugin table that gives a new plugin the parameters of its type
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (9905024, 9905013, 11, 'MDTableAdapterEventPlugin', 'Expression on an event of a server table'), (9905025, 2, 0, 'object', 'object'),
  (9905026, 9905013, 0, 'MDAdapterEventType', 'Event of a server table');
insert into mdPluginParamType (PluginParamType_ID, PluginParamType_Name, Class_ID, ContextType_ID, ResultType_ID, Expr_Code, RefTable_ID, RefField_ID, RefWhere_ID) values
  (9905027, 'EventCondition', 0, 9905025, 9905016, 1, 0, 0, 0), (9905028, 'TableEventType', 0, 9905025, 9905026, 0, 0, 0, 0);
insert into mdPluginType (PluginType_ID, PluginType_Name, PluginType_Title, MDClass_Code, Interface_ID, ClientClass_ID, ServerClass_ID, EditorEntity_ID) values
  (9905029, 'TableEventServer', 'Server table expression', 7, 0, 0, 9905024, 0);
insert into mdPluginTypeParam (PluginTypeParam_ID, PluginType_ID, Param_No, Param_Name, PluginParamType_ID, IsArray, IsNullable, IsForClient, IsForServer) values
  (9905030, 9905029, 1, 'Event', 9905027, 0, 0, 0, 1), (9905031, 9905029, 2, 'EventType', 9905028, 0, 0, 0, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9905032, 77656, 'The parameters of a new plugin', 7, 1, 9905029, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9905033, 9905032, 9905030, '{
    TableUpdateRecordContext c = e as TableUpdateRecordContext;
    if (c.UpdateKind != TUpdateKind.Insert)
        return false;
    TConnection db = c.Owner.Connection;
    foreach (PluginTypeParamDefine p in PluginTypeDefine.GetByID(TConvert.ToInt(c.Row["PluginType_ID"]), true).Params)
    {
        System.Data.Common.DbCommand cmd = db.GetSqlStringCommand(
            "insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values (@ID, @Plugin_ID, @Param_ID, @Value, 0, @IsConst, 0, 0, 0)",
            new string[] { "@ID", "@Plugin_ID", "@Param_ID", "@Value", "@IsConst" },
            new System.Data.DbType[] { System.Data.DbType.Int32, System.Data.DbType.Int32, System.Data.DbType.Int32, System.Data.DbType.String, System.Data.DbType.Boolean });
        cmd.Parameters[0].Value = IDServer.GetNextID(1);
        cmd.Parameters[1].Value = c.Row["Plugin_ID"];
        cmd.Parameters[2].Value = p.ID;
        cmd.Parameters[3].Value = p.Default_Value ?? string.Empty;
        cmd.Parameters[4].Value = p.Type.Expr_Code == ExprCode.Value;
        db.ExecuteNonQuery(cmd);
    }
    return false;
}', 0, 0, 0, 0, 0),
  (9905034, 9905032, 9905031, 'MDAdapterEventType.UpdatedRecord', 0, 1, 0, 0, 0);
-- the server's caches of the plugins and partial code are made stale when the designer saves them, so that the server builds the
-- sockets of their hosts from them
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9905037, 77656, 'The server caches of the plugins', 7, 2, 9905029, 0, 0, 0, 1, 0, 1),
  (9905040, 174186, 'The server cache of the partial code', 7, 1, 9905029, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9905038, 9905037, 9905030, '{
    DBCacheService.SetStale(new string[] { "mdPlugin", "mdPluginParam" });
    return false;
}', 0, 0, 0, 0, 0),
  (9905039, 9905037, 9905031, 'MDAdapterEventType.PostUpdated', 0, 1, 0, 0, 0),
  (9905041, 9905040, 9905030, '{
    DBCacheService.SetStale(new string[] { "mdPartialCode" });
    return false;
}', 0, 0, 0, 0, 0),
  (9905042, 9905040, 9905031, 'MDAdapterEventType.PostUpdated', 0, 1, 0, 0, 0);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9905316, 'mdPluginTypeGroup', 'Plugin type groups', 'mdPluginTypeGroup', 0, 1, 9, 0, 61, 0, 1, 0, 1),
  (9905321, 'mdPluginType_Edit', 'Plugin types', 'mdPluginType', 0, 1, 9, 0, 61, 0, 1, 0, 1);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp, SelectForm_ID) values
  (9905308, 'mdAssembly_Ref', 'Assemblies', 'mdAssembly', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, 9906173),
  (9905311, 'mdObject', 'Model objects', 'mdObject', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, 9906175),
  (77664, 'mdPluginTypeParam', 'Parameters of the plugin type', 'mdPluginTypeParam', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43059, null),
  (77660, 'mdPluginParamType_Edit', 'Parameter types', 'mdPluginParamType', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43057, null),
  (77656, 'mdPlugin_Edit', 'Plugins', 'mdPlugin', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43055, null),
  (77659, 'mdPluginParam_Edit', 'Parameters', 'mdPluginParam', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43056, null),
  (305871, 'mdPluginParam_List', 'Parameters', 'mdPluginParam', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43184, null),
  (9905403, 'mdPluginHost_Edit', 'Plugin hosts', 'mdPluginHost', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, 9906174),
  (174186, 'mdPartialCode_Edit', 'Partial code', 'mdPartialCode', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43114, null),
  (174948, 'mdPartialCode_Plugin', 'Partial code', 'mdPartialCode', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43116, null),
  (333202, 'mdClass_Edit', 'Classes', 'mdClass', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43206, null),
  (77563, 'mdClassType_Edit', 'Class types', 'mdClassType', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43013, null);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive) values
  (9905361, 77660, 11, 'Usage', 'Usage', 4, 9905001, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905381, 77659, 5, 'ParamText', 'ParamText', 5, 265, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905387, 77659, 11, 'ParamExpr', 'ParamExpr', 5, 265, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905388, 77659, 12, 'IsArray', 'IsArray', 5, 21, 1, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905394, 305871, 5, 'ParamText', 'ParamText', 5, 265, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905400, 305871, 11, 'ParamExpr', 'ParamExpr', 5, 265, 0, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1),
  (9905401, 305871, 12, 'IsArray', 'IsArray', 5, 21, 1, 0, 0, 1, 1, 0, 1, 1, 0, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, SelectExpr, Parent_ID, LookupField_ID, LookupType_Code, RefTable_ID, RefField_ID, RefTable_Code) values
  (9905309, 9905308, 1, 'Assembly_ID', 'Assembly ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Assembly_ID', null, null, null, null, null, null, null),
  (9905310, 9905308, 2, 'Assembly_Name', 'Assembly Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Assembly_Name', null, null, null, null, null, null, null),
  (9905312, 9905311, 1, 'MDObj_ID', 'MDObj ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'MDObj_ID', null, null, null, null, null, null, null),
  (9905313, 9905311, 2, 'Container_ID', 'Container ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Container_ID', null, null, null, null, null, null, null),
  (9905314, 9905311, 3, 'Obj_No', 'Obj No', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Obj_Name', null, null, null, null, null, null, null),
  (9905315, 9905311, 4, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null),
  (9905317, 9905316, 1, 'PluginTypeGroup_ID', 'PluginTypeGroup ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PluginTypeGroup_ID', null, null, null, null, null, null, null),
  (9905318, 9905316, 2, 'PluginTypeGroup_Name', 'PluginTypeGroup Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginTypeGroup_Name', null, null, null, null, null, null, null),
  (9905319, 9905316, 3, 'PluginTypeGroup_Title', 'PluginTypeGroup Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'PluginTypeGroup_Title', null, null, null, null, null, null, null),
  (9905320, 9905316, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905322, 9905321, 1, 'PluginType_ID', 'PluginType ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PluginType_ID', null, null, null, null, null, null, null),
  (9905323, 9905321, 2, 'PluginTypeGroup_ID', 'PluginTypeGroup ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginTypeGroup_ID', null, null, null, null, null, null, null),
  (9905324, 9905321, 3, 'PluginType_Name', 'PluginType Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginType_Name', null, null, null, null, null, null, null),
  (9905325, 9905321, 4, 'PluginType_Title', 'PluginType Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'PluginType_Title', null, null, null, null, null, null, null),
  (9905326, 9905321, 5, 'MDClass_Code', 'MDClass Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MDClass_Code', null, null, null, null, null, null, null),
  (9905327, 9905321, 6, 'Interface_ID', 'Interface ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Interface_ID', null, null, null, null, null, null, null),
  (9905328, 9905321, 7, 'ClientClass_ID', 'ClientClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClientClass_ID', null, null, null, null, null, null, null),
  (9905329, 9905321, 8, 'ServerClass_ID', 'ServerClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ServerClass_ID', null, null, null, null, null, null, null),
  (9905330, 9905321, 9, 'EditorEntity_ID', 'EditorEntity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'EditorEntity_ID', null, null, null, null, null, null, null),
  (9905331, 9905321, 10, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null),
  (9905332, 9905321, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905333, 77664, 1, 'PluginTypeParam_ID', 'PluginTypeParam ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PluginTypeParam_ID', null, null, null, null, null, null, null),
  (9905334, 77664, 2, 'PluginType_ID', 'PluginType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginType_ID', null, null, null, null, null, null, null),
  (9905335, 77664, 3, 'Param_No', 'Param No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Param_No', null, null, null, null, null, null, null),
  (9905336, 77664, 4, 'Param_Name', 'Param Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Param_Name', null, null, null, null, null, null, null),
  (9905337, 77664, 5, 'PluginParamType_ID', 'PluginParamType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginParamType_ID', null, null, null, null, null, null, null),
  (9905338, 77664, 6, 'Enum_ID', 'Enum ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Enum_ID', null, null, null, null, null, null, null),
  (9905339, 77664, 7, 'Default_Value', 'Default Value', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Default_Value', null, null, null, null, null, null, null),
  (9905340, 77664, 8, 'Default_ValueText', 'Default ValueText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Default_ValueText', null, null, null, null, null, null, null),
  (9905341, 77664, 9, 'IsArray', 'IsArray', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsArray', null, null, null, null, null, null, null),
  (9905342, 77664, 10, 'IsNullable', 'IsNullable', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNullable', null, null, null, null, null, null, null),
  (9905343, 77664, 11, 'IsForClient', 'IsForClient', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsForClient', null, null, null, null, null, null, null),
  (9905344, 77664, 12, 'IsForServer', 'IsForServer', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsForServer', null, null, null, null, null, null, null),
  (9905345, 77664, 13, 'RefTable_ID', 'RefTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_ID', null, null, null, null, null, null, null),
  (9905346, 77664, 14, 'RefField_ID', 'RefField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefField_ID', null, null, null, null, null, null, null),
  (9905347, 77664, 15, 'RefWhere', 'RefWhere', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefWhere', null, null, null, null, null, null, null),
  (9905348, 77664, 16, 'RefWhere_ID', 'RefWhere ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefWhere_ID', null, null, null, null, null, null, null),
  (9905349, 77664, 17, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText', null, null, null, null, null, null, null),
  (9905350, 77664, 18, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905351, 77660, 1, 'PluginParamType_ID', 'PluginParamType ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PluginParamType_ID', null, null, null, null, null, null, null),
  (9905352, 77660, 2, 'PluginParamType_Name', 'PluginParamType Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'PluginParamType_Name', null, null, null, null, null, null, null),
  (9905353, 77660, 3, 'Class_ID', 'Class ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9905354, 77660, 4, 'ContextType_ID', 'ContextType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ContextType_ID', null, null, null, null, null, null, null),
  (9905355, 77660, 5, 'ResultType_ID', 'ResultType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ResultType_ID', null, null, null, null, null, null, null),
  (9905356, 77660, 6, 'Expr_Code', 'Expr Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Expr_Code', null, null, null, null, null, null, null),
  (9905357, 77660, 7, 'RefTable_ID', 'RefTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefTable_ID', null, null, null, null, null, null, null),
  (9905358, 77660, 8, 'RefField_ID', 'RefField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefField_ID', null, null, null, null, null, null, null),
  (9905359, 77660, 9, 'RefWhere_ID', 'RefWhere ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefWhere_ID', null, null, null, null, null, null, null),
  (9905360, 77660, 10, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905362, 77656, 1, 'Plugin_ID', 'Plugin ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Plugin_ID', null, null, null, null, null, null, null),
  (9905363, 77656, 2, 'Owner_ID', 'Owner ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Owner_ID', null, null, null, null, 9905311, 9905312, 3),
  (9905364, 77656, 3, 'Container_ID', 'Container ID', 2, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905363, 9905313, 2, null, null, null),
  (9905365, 77656, 4, 'App_ID', 'App ID', 2, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905363, 9905315, 2, null, null, null),
  (9905366, 77656, 5, 'Plugin_Title', 'Plugin Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Plugin_Title', null, null, null, null, null, null, null),
  (9905367, 77656, 6, 'MDClass_Code', 'MDClass Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MDClass_Code', null, null, null, null, null, null, null),
  (9905368, 77656, 7, 'Seq_No', 'Seq No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Seq_No', null, null, null, null, null, null, null),
  (9905369, 77656, 8, 'PluginType_ID', 'PluginType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginType_ID', null, null, null, null, null, null, null),
  (9905370, 77656, 9, 'IsDebug', 'IsDebug', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDebug', null, null, null, null, null, null, null),
  (9905371, 77656, 10, 'IsDebugParam', 'IsDebugParam', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDebugParam', null, null, null, null, null, null, null),
  (9905372, 77656, 11, 'IsStaticBuild', 'IsStaticBuild', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsStaticBuild', null, null, null, null, null, null, null),
  (9905373, 77656, 12, 'Replace_Code', 'Replace Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Replace_Code', null, null, null, null, null, null, null),
  (9905374, 77656, 13, 'Debugger_ID', 'Debugger ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Debugger_ID', null, null, null, null, null, null, null),
  (9905375, 77656, 14, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905376, 77656, 15, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905377, 77659, 1, 'PluginParam_ID', 'PluginParam ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PluginParam_ID', null, null, null, null, null, null, null),
  (9905378, 77659, 2, 'Plugin_ID', 'Plugin ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Plugin_ID', null, null, null, null, null, null, null),
  (9905379, 77659, 3, 'PluginTypeParam_ID', 'PluginTypeParam ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginTypeParam_ID', null, null, null, null, null, null, null),
  (9905380, 77659, 4, 'ParamValue', 'ParamValue', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ParamValue', null, null, null, null, null, null, null),
  (9905382, 77659, 6, 'ArrayIndex', 'ArrayIndex', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ArrayIndex', null, null, null, null, null, null, null),
  (9905383, 77659, 7, 'IsConstValue', 'IsConstValue', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsConstValue', null, null, null, null, null, null, null),
  (9905384, 77659, 8, 'TreeLevel', 'TreeLevel', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TreeLevel', null, null, null, null, null, null, null),
  (9905385, 77659, 9, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905386, 77659, 10, 'ParamExpr_ID', 'ParamExpr ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ParamExpr_ID', null, null, null, null, null, null, null),
  (9905389, 77659, 13, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905390, 305871, 1, 'PluginParam_ID', 'PluginParam ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PluginParam_ID', null, null, null, null, null, null, null),
  (9905391, 305871, 2, 'Plugin_ID', 'Plugin ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Plugin_ID', null, null, null, null, null, null, null),
  (9905392, 305871, 3, 'PluginTypeParam_ID', 'PluginTypeParam ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'PluginTypeParam_ID', null, null, null, null, null, null, null),
  (9905393, 305871, 4, 'ParamValue', 'ParamValue', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ParamValue', null, null, null, null, null, null, null),
  (9905395, 305871, 6, 'ArrayIndex', 'ArrayIndex', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ArrayIndex', null, null, null, null, null, null, null),
  (9905396, 305871, 7, 'IsConstValue', 'IsConstValue', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsConstValue', null, null, null, null, null, null, null),
  (9905397, 305871, 8, 'TreeLevel', 'TreeLevel', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'TreeLevel', null, null, null, null, null, null, null),
  (9905398, 305871, 9, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905399, 305871, 10, 'ParamExpr_ID', 'ParamExpr ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ParamExpr_ID', null, null, null, null, null, null, null),
  (9905402, 305871, 13, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905404, 9905403, 1, 'Obj_ID', 'Obj ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Obj_ID', null, null, null, null, null, null, null),
  (9905405, 9905403, 2, 'MDClass_Code', 'MDClass Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MDClass_Code', null, null, null, null, null, null, null),
  (9905406, 9905403, 3, 'Obj_Name', 'Obj Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Obj_Name', null, null, null, null, null, null, null),
  (9905407, 9905403, 4, 'ClientPluginLoader_ID', 'ClientPluginLoader ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClientPluginLoader_ID', null, null, null, null, null, null, null),
  (9905408, 9905403, 5, 'ServerPluginLoader_ID', 'ServerPluginLoader ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ServerPluginLoader_ID', null, null, null, null, null, null, null),
  (9905409, 9905403, 6, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null, null, null, null, null, null, null),
  (9905410, 9905403, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905411, 174186, 1, 'PartialCode_ID', 'PartialCode ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PartialCode_ID', null, null, null, null, null, null, null),
  (9905412, 174186, 2, 'Owner_ID', 'Owner ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Owner_ID', null, null, null, null, 9905403, 9905404, 3),
  (9905413, 174186, 3, 'App_ID', 'App ID', 2, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905412, 9905409, 2, null, null, null),
  (9905414, 174186, 4, 'MDClass_Code', 'MDClass Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MDClass_Code', null, null, null, null, null, null, null),
  (9905415, 174186, 5, 'IsForClient', 'IsForClient', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsForClient', null, null, null, null, null, null, null),
  (9905416, 174186, 6, 'CodeText', 'CodeText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CodeText', null, null, null, null, null, null, null),
  (9905417, 174186, 7, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905418, 174186, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905419, 174948, 1, 'PartialCode_ID', 'PartialCode ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'PartialCode_ID', null, null, null, null, null, null, null),
  (9905420, 174948, 2, 'Owner_ID', 'Owner ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Owner_ID', null, null, null, null, 9905403, 9905404, 3),
  (9905421, 174948, 3, 'Container_ID', 'Container ID', 2, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905420, 9905404, 2, null, null, null),
  (9905422, 174948, 4, 'App_ID', 'App ID', 2, 17, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905420, 9905409, 2, null, null, null),
  (9905423, 174948, 5, 'MDClass_Code', 'MDClass Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MDClass_Code', null, null, null, null, null, null, null),
  (9905424, 174948, 6, 'IsForClient', 'IsForClient', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsForClient', null, null, null, null, null, null, null),
  (9905425, 174948, 7, 'CodeText', 'CodeText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CodeText', null, null, null, null, null, null, null),
  (9905426, 174948, 8, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905427, 174948, 9, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905428, 333202, 1, 'Class_ID', 'Class ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9905429, 333202, 2, 'Assembly_ID', 'Assembly ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Assembly_ID', null, null, null, null, 9905308, 9905309, 3),
  (9905430, 333202, 3, 'Assembly_Name', 'Assembly Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905429, 9905310, 2, null, null, null),
  (9905431, 333202, 4, 'ClassType_ID', 'ClassType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClassType_ID', null, null, null, null, null, null, null),
  (9905432, 333202, 5, 'ClassName', 'ClassName', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClassName', null, null, null, null, null, null, null),
  (9905433, 333202, 6, 'ClassTitle', 'ClassTitle', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ClassTitle', null, null, null, null, null, null, null),
  (9905434, 333202, 7, 'ScriptText', 'ScriptText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ScriptText', null, null, null, null, null, null, null),
  (9905435, 333202, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905436, 77563, 1, 'ClassType_ID', 'ClassType ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ClassType_ID', null, null, null, null, null, null, null),
  (9905437, 77563, 2, 'ClassType_Name', 'ClassType Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClassType_Name', null, null, null, null, null, null, null),
  (9905438, 77563, 3, 'ClassType_Title', 'ClassType Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ClassType_Title', null, null, null, null, null, null, null),
  (9905439, 77563, 4, 'InterfaceName', 'InterfaceName', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'InterfaceName', null, null, null, null, null, null, null),
  (9905440, 77563, 5, 'HandleClass_ID', 'HandleClass ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HandleClass_ID', null, null, null, null, null, null, null),
  (9905441, 77563, 6, 'DynamicDll_ID', 'DynamicDll ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DynamicDll_ID', null, null, null, null, null, null, null),
  (9905442, 77563, 7, 'Expr_Code', 'Expr Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Expr_Code', null, null, null, null, null, null, null),
  (9905443, 77563, 8, 'RefFields', 'RefFields', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RefFields', null, null, null, null, null, null, null),
  (9905444, 77563, 9, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905445, 77563, 10, 'ClassCount', 'ClassCount', 1, 267, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 'select count(*) from mdClass x where x.ClassType_ID = <ClassType_ID>', null, null, null, null, null, null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9907054, 'mdPluginParamType_Edit', 'Parameter types', 9907055, 0, 9, 0, 0, 302, 301, 0, 0),
  (9907077, 'mdClassType_Edit', 'Class types', 9907078, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16325, 'mdPluginType_Edit', 'Plugin types', 9907049, 0, 9, 0, 0, 302, 301, 0, 0, 44315),
  (16319, 'mdPlugin_Edit', 'Plugins', 9907056, 0, 9, 0, 0, 302, 301, 0, 0, 44313),
  (175119, 'mdPartialCode_Edit', 'Partial code', 9907069, 0, 9, 0, 0, 302, 301, 0, 0, 44353),
  (333226, 'mdClass_Base', 'Classes', 9907071, 0, 9, 0, 1, 302, 301, 0, 0, 44419),
  (223734, 'mdClass_Edit', 'Classes', 9907075, 0, 9, 333226, 0, 302, 301, 0, 0, 44385),
  (2014555, 'mdSupportPluginSocket', 'Plugin hosts', 9907079, 0, 9, 0, 0, 302, 301, 0, 0, 44427);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907049, 16325, 9905321, 'Main', 'Main', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907050, 16325, 9905316, 'Group', 'Group', 0, 2, 0, 1, 1, 1, 1, 0, 0, 0),
  (9907055, 9907054, 77660, 'mdPluginParamType', 'mdPluginParamType', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907056, 16319, 77656, 'mdPlugin', 'mdPlugin', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907069, 175119, 174186, 'PartialCode', 'PartialCode', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907071, 333226, 333202, 'mdClass', 'mdClass', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907075, 223734, 333202, 'mdClass', 'mdClass', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907078, 9907077, 77563, 'mdClassType', 'mdClassType', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907079, 2014555, 9905403, 'MTable', 'MTable', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907051, 16325, 77664, 'Param', 'Param', 9907049, 'PluginType_ID=PluginType_ID', 3, 0, 1, 1, 1, 1, 1, 1, 0),
  (9907057, 16319, 77659, 'mdPluginParam', 'mdPluginParam', 9907056, 'Plugin_ID=Plugin_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9907052, 16325, 1, 'ResetParams', 'Reset the parameters of the plugins', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907053, 16325, 2, 'GeneraterPatch', 'Patch', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907058, 16319, 1, 'GenerateClass', 'Generate the class', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907059, 16319, 2, 'QueryByContainer', 'Plugins of the host', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907060, 16319, 3, 'CopyByID', 'Copy a plugin', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907061, 16319, 4, 'ProjectClient', 'Client project', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907062, 16319, 5, 'ProjectServer', 'Server project', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907063, 16319, 6, 'GeneratAll', 'Generate all', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907064, 16319, 7, 'CodeEdit', 'Edit the code', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907065, 16319, 8, 'Class', 'Classes', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907066, 16319, 9, 'ArrayItemAdd', 'Add an item', 16, 9907057, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907067, 16319, 10, 'CopyByOwnerID', 'Copy to another owner', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907068, 16319, 11, 'PartialCodeManage', 'Partial code', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907070, 175119, 1, 'CodeEdit', 'Edit the code', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907072, 333226, 1, 'CodeEdit', 'Edit the code', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907073, 333226, 2, 'Compile', 'Compile', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907074, 333226, 3, 'Check', 'Check', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907076, 223734, 1, 'FromPlugin', 'Plugins of the class', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907080, 2014555, 1, 'Recompile', 'Socket code', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1);
-- apps, their assemblies (with the classes and compiled images of each), the deploy of the dynamic assemblies, documents of a model object
create table mdDocument (Document_ID int primary key, Owner_ID int, MDClass_Code int, FileName nvarchar(400), FileContent varbinary(max), Timestamp rowversion);
insert into mdTable (Table_ID, Table_Name, Table_Title, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9905480, 'mdDeploy', 'Deploy', 3, 1, 9, 0, 0, 0, 1, 0, 0);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (77639, 'mdApp_Edit', 'Apps', 'mdApp', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43048),
  (119531, 'mdApp_AddBox', 'New app', null, 3, 1, 9, 0, 0, 0, 1, 0, 0, 43076),
  (77542, 'mdAssembly_Edit', 'Assemblies', 'mdAssembly', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43009),
  (77543, 'mdAssemblyImage', 'Compiled images', 'mdAssemblyVersion', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43010),
  (300058, 'mdDocument', 'Documents', 'mdDocument', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43183),
  (298496, 'mdDocument_Edit', 'Documents', 'mdDocument', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43181);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, SelectExpr) values
  (9905446, 77639, 1, 'App_ID', 'App ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'App_ID', null),
  (9905726, 77639, 2, 'App_Name', 'App Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_Name', null),
  (9905448, 77639, 3, 'App_Title', 'App Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'App_Title', null),
  (9905449, 77639, 4, 'ClientDll_ID', 'ClientDll ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClientDll_ID', null),
  (9905450, 77639, 5, 'ServerDll_ID', 'ServerDll ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ServerDll_ID', null),
  (9905451, 77639, 6, 'CommDll_ID', 'CommDll ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CommDll_ID', null),
  (9905452, 77639, 7, 'WorkbenchForm_ID', 'WorkbenchForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'WorkbenchForm_ID', null),
  (9905453, 77639, 8, 'MainMenuForm_ID', 'MainMenuForm ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MainMenuForm_ID', null),
  (9905454, 77639, 9, 'Vendor_UID', 'Vendor UID', 0, 22, 16, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Vendor_UID', null),
  (9905455, 77639, 10, 'UUID', 'UUID', 0, 22, 16, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'UUID', null),
  (9905456, 77639, 11, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null),
  (9905457, 119531, 1, 'App_ID', 'App ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'App_ID', null),
  (9905727, 119531, 2, 'App_Name', 'App Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_Name', null),
  (9905459, 119531, 3, 'App_Title', 'App Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'App_Title', null),
  (9905461, 77542, 1, 'Assembly_ID', 'Assembly ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Assembly_ID', null),
  (9905462, 77542, 2, 'Assembly_Name', 'Assembly Name', 0, 18, 100, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'Assembly_Name', null),
  (9905463, 77542, 3, 'Assembly_Title', 'Assembly Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Assembly_Title', null),
  (9905464, 77542, 4, 'App_ID', 'App ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'App_ID', null),
  (9905465, 77542, 5, 'DllType_Code', 'DllType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DllType_Code', null),
  (9905466, 77542, 6, 'IsDynamic', 'IsDynamic', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDynamic', null),
  (9905467, 77542, 7, 'Location_Code', 'Location Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Location_Code', null),
  (9905468, 77542, 8, 'NameSpace', 'NameSpace', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'NameSpace', null),
  (9905469, 77542, 9, 'UsingNameSpaces', 'UsingNameSpaces', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'UsingNameSpaces', null),
  (9905470, 77542, 10, 'DesignDoc', 'DesignDoc', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DesignDoc', null),
  (9905471, 77542, 11, 'UUID', 'UUID', 0, 22, 16, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'UUID', null),
  (9905472, 77542, 12, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null),
  (9905473, 77542, 13, 'ClassNums', 'ClassNums', 1, 267, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 'select count(*) from mdClass x where x.Assembly_ID = <Assembly_ID>'),
  (9905474, 77543, 1, 'Assembly_ID', 'Assembly ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Assembly_ID', null),
  (9905475, 77543, 2, 'DeployVersion', 'DeployVersion', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DeployVersion', null),
  (9905476, 77543, 3, 'Deploy_Time', 'Deploy Time', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Deploy_Time', null),
  (9905477, 77543, 4, 'RecVersion', 'RecVersion', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RecVersion', null),
  (9905478, 77543, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null),
  (9905479, 77543, 6, 'ClassNums', 'ClassNums', 1, 267, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 'select count(*) from mdClass x where x.Assembly_ID = <Assembly_ID>'),
  (9905481, 9905480, 1, 'Deploy_ID', 'Deploy ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Deploy_ID', null),
  (9905482, 9905480, 2, 'IsDesigning', 'IsDesigning', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsDesigning', null),
  (9905483, 9905480, 3, 'DBVersion', 'DBVersion', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DBVersion', null),
  (9905484, 300058, 1, 'Document_ID', 'Document ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Document_ID', null),
  (9905485, 300058, 2, 'Owner_ID', 'Owner ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Owner_ID', null),
  (9905486, 300058, 3, 'MDClass_Code', 'MDClass Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MDClass_Code', null),
  (9905487, 300058, 4, 'FileName', 'FileName', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'FileName', null),
  (9905488, 300058, 5, 'FileContent', 'FileContent', 0, 264, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FileContent', null),
  (9905489, 300058, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null),
  (9905490, 298496, 1, 'Document_ID', 'Document ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Document_ID', null),
  (9905491, 298496, 2, 'Owner_ID', 'Owner ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Owner_ID', null),
  (9905492, 298496, 3, 'MDClass_Code', 'MDClass Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MDClass_Code', null),
  (9905493, 298496, 4, 'FileName', 'FileName', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'FileName', null),
  (9905494, 298496, 5, 'FileContent', 'FileContent', 0, 264, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FileContent', null),
  (9905495, 298496, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9907088, 'mdApp_AddBox', 'New app', 9907089, 0, 9, 0, 0, 302, 301, 0, 0),
  (9907098, 'mdAssemblyImage', 'Compiled images', 9907099, 0, 9, 0, 0, 302, 301, 0, 0),
  (9907103, 'mdDocument', 'Documents', 9907104, 0, 9, 0, 0, 302, 301, 0, 0),
  (9907105, 'mdDocument_Edit', 'Documents', 9907106, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16310, 'mdApp', 'Apps', 9907081, 0, 9, 0, 0, 302, 301, 0, 0, 44310),
  (333224, 'mdApp.Edit', 'App', 9907083, 0, 9, 0, 0, 302, 301, 0, 0, 44418),
  (16242, 'mdAssembly_Edit', 'Assemblies', 9907091, 0, 9, 0, 0, 302, 301, 0, 0, 44292),
  (16266, 'mdDeploy', 'Deploy', 9907100, 0, 9, 0, 0, 302, 301, 0, 0, 44298);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907081, 16310, 77639, 'mdApp', 'mdApp', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907083, 333224, 77639, 'mdApp', 'mdApp', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907089, 9907088, 119531, 'mdApp', 'mdApp', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907091, 16242, 77542, 'mdAssembly', 'mdAssembly', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907099, 9907098, 77543, 'mdAssemblyImage', 'mdAssemblyImage', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9907100, 16266, 9905480, 'mdDeploy', 'mdDeploy', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907104, 9907103, 300058, 'mdDocument', 'mdDocument', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907106, 9907105, 298496, 'mdDocument', 'mdDocument', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907084, 333224, 77542, 'mdAssembly', 'mdAssembly', 9907083, 'App_ID=App_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0),
  (9907092, 16242, 333202, 'mdClass', 'mdClass', 9907091, 'Assembly_ID=Assembly_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9907082, 16310, 1, 'Insert', 'New app', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907085, 333224, 1, 'Insert', 'New app', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907086, 333224, 2, 'ExportModel', 'Export the model', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907087, 333224, 3, 'ImportModel', 'Import a model', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9905760, 9907088, 1, 'Confirm', 'OK', 16, 0, 1, 1, 0, 1, 0, 0, 1, 1, 0, 0, 1),
  (9907093, 16242, 1, 'Project', 'Project', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907094, 16242, 2, 'View', 'View', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907095, 16242, 3, 'DeployAll', 'Deploy all', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907096, 16242, 4, 'DeployOne', 'Deploy', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907097, 16242, 5, 'CompileImage', 'Compiled images', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907101, 16266, 1, 'Deploy', 'Deploy', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907102, 16266, 2, 'Download', 'Download', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1);
-- tickets (a request to a developer, with its passing on from one developer to another), the developers, the permissions that
-- the functions need, the responsibilities (classes of class type 8) of the developers
create table mdTicket (Ticket_ID int primary key, Parent_ID int, Ticket_Title nvarchar(200), Content nvarchar(max), User_ID int, CreateUser_ID int,
  Create_Time datetime, Form_Name nvarchar(100), Entity_Name nvarchar(100), Table_Name nvarchar(100), IsClosed bit, Timestamp rowversion);
create table mdTicketProcess (TicketProcess_ID int primary key, Ticket_ID int, FromUser_ID int, ToUser_ID int, Send_Time datetime, Content nvarchar(max),
  Timestamp rowversion);
create table mdResp (Resp_ID int primary key, User_ID int, Class_ID int, Resp_Title nvarchar(200), Timestamp rowversion);
insert into mdTable (Table_ID, Table_Name, Table_Title, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9905530, 'mdTicket_Cond', 'Ticket query', 3, 1, 9, 0, 0, 0, 1, 0, 0);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp, SelectForm_ID) values
  (9905496, 'mdUser_Ref', 'Developers', 'mdUser', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, 9906172),
  (77691, 'mdTicket_Edit', 'Tickets', 'mdTicket', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43068, null),
  (77692, 'mdTicketProcess', 'Passing on', 'mdTicketProcess', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43069, null),
  (333222, 'mdTicketProcess_Add', 'Pass on', 'mdTicketProcess', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43208, null),
  (9905534, 'mdUser_Edit', 'Developers', 'mdUser', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, null),
  (77677, 'mdResp', 'Responsibilities', 'mdResp', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43064, null);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, SelectExpr, Parent_ID, LookupField_ID, LookupType_Code, RefTable_ID, RefField_ID, RefTable_Code) values
  (9905497, 9905496, 1, 'User_ID', 'User ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'User_ID', null, null, null, null, null, null, null),
  (9905498, 9905496, 2, 'User_No', 'User No', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_No', null, null, null, null, null, null, null),
  (9905499, 9905496, 3, 'User_Name', 'User Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'User_Name', null, null, null, null, null, null, null),
  (9905500, 77691, 1, 'Ticket_ID', 'Ticket ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Ticket_ID', null, null, null, null, null, null, null),
  (9905501, 77691, 2, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID', null, null, null, null, null, null, null),
  (9905502, 77691, 3, 'Ticket_Title', 'Ticket Title', 0, 19, 200, 0, 0, 1, 0, 1, 1, 1, 1, 1, 1, 'Ticket_Title', null, null, null, null, null, null, null),
  (9905503, 77691, 4, 'Content', 'Content', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Content', null, null, null, null, null, null, null),
  (9905504, 77691, 5, 'User_ID', 'User ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID', null, null, null, null, 9905496, 9905497, 3),
  (9905505, 77691, 6, 'User_Name', 'User Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905504, 9905499, 2, null, null, null),
  (9905506, 77691, 7, 'CreateUser_ID', 'CreateUser ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CreateUser_ID', null, null, null, null, null, null, null),
  (9905507, 77691, 8, 'Create_Time', 'Create Time', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Create_Time', null, null, null, null, null, null, null),
  (9905508, 77691, 9, 'Form_Name', 'Form Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_Name', null, null, null, null, null, null, null),
  (9905509, 77691, 10, 'Entity_Name', 'Entity Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_Name', null, null, null, null, null, null, null),
  (9905510, 77691, 11, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_Name', null, null, null, null, null, null, null),
  (9905511, 77691, 12, 'IsClosed', 'IsClosed', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsClosed', null, null, null, null, null, null, null),
  (9905512, 77691, 13, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905513, 77691, 14, 'ChildCount', 'ChildCount', 1, 267, 4, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, 'select count(*) from mdTicket x where x.Parent_ID = <Ticket_ID>', null, null, null, null, null, null),
  (9905514, 77692, 1, 'TicketProcess_ID', 'TicketProcess ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'TicketProcess_ID', null, null, null, null, null, null, null),
  (9905515, 77692, 2, 'Ticket_ID', 'Ticket ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ticket_ID', null, null, null, null, null, null, null),
  (9905516, 77692, 3, 'FromUser_ID', 'FromUser ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromUser_ID', null, null, null, null, null, null, null),
  (9905517, 77692, 4, 'ToUser_ID', 'ToUser ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ToUser_ID', null, null, null, null, 9905496, 9905497, 3),
  (9905518, 77692, 5, 'User_Name', 'User Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905517, 9905499, 2, null, null, null),
  (9905519, 77692, 6, 'Send_Time', 'Send Time', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Send_Time', null, null, null, null, null, null, null),
  (9905520, 77692, 7, 'Content', 'Content', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Content', null, null, null, null, null, null, null),
  (9905521, 77692, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905522, 333222, 1, 'TicketProcess_ID', 'TicketProcess ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'TicketProcess_ID', null, null, null, null, null, null, null),
  (9905523, 333222, 2, 'Ticket_ID', 'Ticket ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Ticket_ID', null, null, null, null, null, null, null),
  (9905524, 333222, 3, 'FromUser_ID', 'FromUser ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FromUser_ID', null, null, null, null, null, null, null),
  (9905525, 333222, 4, 'ToUser_ID', 'ToUser ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ToUser_ID', null, null, null, null, 9905496, 9905497, 3),
  (9905526, 333222, 5, 'User_Name', 'User Name', 2, 18, 100, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905525, 9905499, 2, null, null, null),
  (9905527, 333222, 6, 'Send_Time', 'Send Time', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Send_Time', null, null, null, null, null, null, null),
  (9905528, 333222, 7, 'Content', 'Content', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Content', null, null, null, null, null, null, null),
  (9905529, 333222, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905531, 9905530, 1, 'Cond_ID', 'Cond ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Cond_ID', null, null, null, null, null, null, null),
  (9905532, 9905530, 2, 'User_ID', 'User ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID', null, null, null, null, null, null, null),
  (9905533, 9905530, 3, 'IsClosed', 'IsClosed', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsClosed', null, null, null, null, null, null, null),
  (9905535, 9905534, 1, 'User_ID', 'User ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'User_ID', null, null, null, null, null, null, null),
  (9905536, 9905534, 2, 'User_No', 'User No', 0, 18, 100, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'User_No', null, null, null, null, null, null, null),
  (9905537, 9905534, 3, 'User_Name', 'User Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'User_Name', null, null, null, null, null, null, null),
  (9905538, 9905534, 4, 'Password', 'Password', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Password', null, null, null, null, null, null, null),
  (9905539, 9905534, 5, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive', null, null, null, null, null, null, null),
  (9905540, 9905534, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null),
  (9905541, 77677, 1, 'Resp_ID', 'Resp ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Resp_ID', null, null, null, null, null, null, null),
  (9905542, 77677, 2, 'User_ID', 'User ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID', null, null, null, null, null, null, null),
  (9905543, 77677, 3, 'Class_ID', 'Class ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9905544, 77677, 4, 'Resp_Title', 'Resp Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Resp_Title', null, null, null, null, null, null, null),
  (9905545, 77677, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp', null, null, null, null, null, null, null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16349, 'mdTicket', 'Tickets', 9907107, 0, 9, 0, 0, 302, 301, 0, 0, 44317),
  (16350, 'mdTicketProcess_Add', 'Pass a ticket on', 9907112, 0, 9, 0, 0, 302, 301, 0, 0, 44318),
  (190040, 'mdUser_Edit', 'Developers', 9907114, 0, 9, 0, 0, 302, 301, 0, 0, 44372);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907107, 16349, 77691, 'mdTicket', 'mdTicket', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907109, 16349, 9905530, 'Cond', 'Cond', 0, 3, 0, 1, 1, 1, 1, 0, 0, 0),
  (9907112, 16350, 333222, 'mdTicketProcess', 'mdTicketProcess', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907114, 190040, 9905534, 'mdUser', 'mdUser', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907108, 16349, 77692, 'Process', 'Process', 9907107, 'Ticket_ID=Ticket_ID', 2, 0, 1, 0, 0, 0, 1, 1, 0),
  (9907115, 190040, 77677, 'mdResp', 'mdResp', 9907114, 'User_ID=User_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9907110, 16349, 1, 'PassTicket', 'Pass on', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907111, 16349, 2, 'Query', 'Query', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907113, 16350, 1, 'Confirm', 'OK', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907116, 190040, 1, 'InjectUser', 'Make a user', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1);
-- tools: the export of a form's data (with its conditions), the caches of the server, the query of a form's data (QBE), translated values
-- of the fields (culture), inner tools (the next ids of the sections), report templates
create table mdCulture (Culture_ID int primary key, Culture_Name nvarchar(100), Culture_Title nvarchar(200), Timestamp rowversion);
create table mdCultureField (CultureField_ID int primary key, Table_ID int, Field_ID int, Table_Name nvarchar(100), Field_Name nvarchar(100),
  Timestamp rowversion);
create table mdCultureValue (CultureValue_ID int primary key, CultureField_ID int, Culture_ID int, Rec_ID int, OrgValue nvarchar(max),
  Value nvarchar(max), Timestamp rowversion);
create table mdCReport (CReport_ID int primary key, Form_ID int, CReport_Title nvarchar(200), Content nvarchar(max), Timestamp rowversion);
insert into mdTable (Table_ID, Table_Name, Table_Title, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9905551, 'mdDataExport_Table', 'Tables', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905560, 'mdDataExport_Field', 'Fields', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905567, 'mdCacheManage_ServerItem', 'Server caches', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905575, 'mdQueryTable', 'Tables', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905588, 'mdOrderField', 'Fields to order by', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905594, 'mdOrderFieldAdded', 'Order', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905602, 'mdQueryInfo', 'Query', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905642, 'mdCultureField_Value', 'Values', 3, 1, 9, 0, 0, 0, 1, 0, 0),
  (9905646, 'mdInnerTool', 'Inner tools', 3, 1, 9, 0, 0, 0, 1, 0, 0);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp) values
  (296358, 'mdDataExport_Cond', 'Export', null, 3, 1, 9, 0, 0, 0, 1, 0, 0, 43178),
  (77672, 'mdQueryTableField', 'Conditions', null, 3, 1, 9, 0, 0, 0, 1, 0, 0, 43062),
  (9905605, 'mymda_QBE', 'Saved queries', 'mymda_QBE', 0, 10, 9, 0, 61, 0, 1, 0, 1, null),
  (329669, 'mymda_RecSaving_Edit', 'Saved records', 'mymda_RecSaving', 0, 10, 9, 0, 61, 0, 1, 0, 1, 43201),
  (9905622, 'mdCulture', 'Cultures', 'mdCulture', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9905627, 'mdCultureField', 'Translated fields', 'mdCultureField', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9905634, 'mdCultureValue', 'Translated values', 'mdCultureValue', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (9905648, 'mymda_ID', 'Next ids', 'mymda_ID', 0, 1, 9, 0, 61, 0, 1, 0, 1, null),
  (77568, 'mdCReport', 'Report templates', 'mdCReport', 0, 1, 9, 0, 61, 0, 1, 0, 1, 43018);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9905546, 296358, 1, 'Cond_ID', 'Cond ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Cond_ID'),
  (9905547, 296358, 2, 'ExportFileName', 'ExportFileName', 0, 265, 0, 0, 0, 1, 0, 0, 1, 1, 1, 1, 1, 'ExportFileName'),
  (9905548, 296358, 3, 'DataExportOption', 'DataExportOption', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'DataExportOption'),
  (9905549, 296358, 4, 'ExportRecRange', 'ExportRecRange', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ExportRecRange'),
  (9905550, 296358, 5, 'ExportStyle', 'ExportStyle', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ExportStyle'),
  (9905552, 9905551, 1, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ETable_ID'),
  (9905553, 9905551, 2, 'Sele_Flag', 'Sele Flag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Sele_Flag'),
  (9905554, 9905551, 3, 'Seq_No', 'Seq No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Seq_No'),
  (9905555, 9905551, 4, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID'),
  (9905556, 9905551, 5, 'EntityTable_Title', 'EntityTable Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'EntityTable_Title'),
  (9905557, 9905551, 6, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID'),
  (9905558, 9905551, 7, 'ExportFields', 'ExportFields', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ExportFields'),
  (9905559, 9905551, 8, 'MasterETableID', 'MasterETableID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'MasterETableID'),
  (9905561, 9905560, 1, 'Field_ID', 'Field ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Field_ID'),
  (9905562, 9905560, 2, 'Sele_Flag', 'Sele Flag', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Sele_Flag'),
  (9905563, 9905560, 3, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID'),
  (9905564, 9905560, 4, 'Field_No', 'Field No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_No'),
  (9905565, 9905560, 5, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_Name'),
  (9905566, 9905560, 6, 'Field_Title', 'Field Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Field_Title'),
  (9905568, 9905567, 1, 'CacheName', 'CacheName', 0, 19, 200, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'CacheName'),
  (9905569, 9905567, 2, 'CacheType', 'CacheType', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CacheType'),
  (9905570, 9905567, 3, 'CacheSize', 'CacheSize', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CacheSize'),
  (9905571, 9905567, 4, 'LastUpdateTime', 'LastUpdateTime', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LastUpdateTime'),
  (9905572, 9905567, 5, 'LastAccessTime', 'LastAccessTime', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'LastAccessTime'),
  (9905573, 9905567, 6, 'KeepSeconds', 'KeepSeconds', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'KeepSeconds'),
  (9905574, 9905567, 7, 'StorageType', 'StorageType', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'StorageType'),
  (9905576, 9905575, 1, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'ETable_ID'),
  (9905577, 9905575, 2, 'ETable_Title', 'ETable Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ETable_Title'),
  (9905578, 9905575, 3, 'ETable_Name', 'ETable Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_Name'),
  (9905579, 9905575, 4, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID'),
  (9905580, 77672, 1, 'QueryField_ID', 'QueryField ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'QueryField_ID'),
  (9905581, 77672, 2, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID'),
  (9905582, 77672, 3, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID'),
  (9905583, 77672, 4, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_Name'),
  (9905584, 77672, 5, 'Field_Title', 'Field Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Field_Title'),
  (9905585, 77672, 6, 'isReverse', 'isReverse', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'isReverse'),
  (9905586, 77672, 7, 'Conditions', 'Conditions', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Conditions'),
  (9905587, 77672, 8, 'QueryValue', 'QueryValue', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'QueryValue'),
  (9905589, 9905588, 1, 'OrderField_ID', 'OrderField ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'OrderField_ID'),
  (9905590, 9905588, 2, 'OrderTable_ID', 'OrderTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderTable_ID'),
  (9905591, 9905588, 3, 'OrderField_No', 'OrderField No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderField_No'),
  (9905592, 9905588, 4, 'OrderField_Name', 'OrderField Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderField_Name'),
  (9905593, 9905588, 5, 'OrderField_Title', 'OrderField Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'OrderField_Title'),
  (9905595, 9905594, 1, 'OrderField_ID', 'OrderField ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'OrderField_ID'),
  (9905596, 9905594, 2, 'OrderTable_ID', 'OrderTable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderTable_ID'),
  (9905597, 9905594, 3, 'OrderField_No', 'OrderField No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderField_No'),
  (9905598, 9905594, 4, 'OrderField_Name', 'OrderField Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderField_Name'),
  (9905599, 9905594, 5, 'OrderField_Title', 'OrderField Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'OrderField_Title'),
  (9905600, 9905594, 6, 'OrderBy_Name', 'OrderBy Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderBy_Name'),
  (9905601, 9905594, 7, 'OrderBy_Title', 'OrderBy Title', 0, 19, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'OrderBy_Title'),
  (9905603, 9905602, 1, 'QueryInfo_ID', 'QueryInfo ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'QueryInfo_ID'),
  (9905604, 9905602, 2, 'Query_WhereInfo', 'Query WhereInfo', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Query_WhereInfo'),
  (9905606, 9905605, 1, 'QBE_ID', 'QBE ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'QBE_ID'),
  (9905607, 9905605, 2, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Entity_ID'),
  (9905608, 9905605, 3, 'Role_ID', 'Role ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Role_ID'),
  (9905609, 9905605, 4, 'User_ID', 'User ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (9905610, 9905605, 5, 'UserRank_Code', 'UserRank Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'UserRank_Code'),
  (9905611, 9905605, 6, 'QBE_Title', 'QBE Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'QBE_Title'),
  (9905612, 9905605, 7, 'QBEValue', 'QBEValue', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'QBEValue'),
  (9905613, 9905605, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (9905614, 329669, 1, 'RecSaving_ID', 'RecSaving ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'RecSaving_ID'),
  (9905615, 329669, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID'),
  (9905616, 329669, 3, 'User_ID', 'User ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'User_ID'),
  (9905617, 329669, 4, 'RecType_Code', 'RecType Code', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RecType_Code'),
  (9905618, 329669, 5, 'SavingProj_Title', 'SavingProj Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'SavingProj_Title'),
  (9905619, 329669, 6, 'RecValue', 'RecValue', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'RecValue'),
  (9905620, 329669, 7, 'IsPrefer', 'IsPrefer', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsPrefer'),
  (9905621, 329669, 8, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (9905623, 9905622, 1, 'Culture_ID', 'Culture ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Culture_ID'),
  (9905624, 9905622, 2, 'Culture_Name', 'Culture Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Culture_Name'),
  (9905625, 9905622, 3, 'Culture_Title', 'Culture Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Culture_Title'),
  (9905626, 9905622, 4, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (9905628, 9905627, 1, 'CultureField_ID', 'CultureField ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'CultureField_ID'),
  (9905629, 9905627, 2, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_ID'),
  (9905630, 9905627, 3, 'Field_ID', 'Field ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_ID'),
  (9905631, 9905627, 4, 'Table_Name', 'Table Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Table_Name'),
  (9905632, 9905627, 5, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Field_Name'),
  (9905633, 9905627, 6, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (9905635, 9905634, 1, 'CultureValue_ID', 'CultureValue ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'CultureValue_ID'),
  (9905636, 9905634, 2, 'CultureField_ID', 'CultureField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CultureField_ID'),
  (9905637, 9905634, 3, 'Culture_ID', 'Culture ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Culture_ID'),
  (9905638, 9905634, 4, 'Rec_ID', 'Rec ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Rec_ID'),
  (9905639, 9905634, 5, 'OrgValue', 'OrgValue', 0, 265, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'OrgValue'),
  (9905640, 9905634, 6, 'Value', 'Value', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Value'),
  (9905641, 9905634, 7, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp'),
  (9905643, 9905642, 1, 'CultureValue_ID', 'CultureValue ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'CultureValue_ID'),
  (9905644, 9905642, 2, 'Culture_ID', 'Culture ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Culture_ID'),
  (9905645, 9905642, 3, 'CultureField_ID', 'CultureField ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'CultureField_ID'),
  (9905647, 9905646, 1, 'InnerTool_ID', 'InnerTool ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'InnerTool_ID'),
  (9905649, 9905648, 1, 'Section_ID', 'Section ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Section_ID'),
  (9905650, 9905648, 2, 'NextID', 'NextID', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'NextID'),
  (9905651, 77568, 1, 'CReport_ID', 'CReport ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'CReport_ID'),
  (9905652, 77568, 2, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID'),
  (9905653, 77568, 3, 'CReport_Title', 'CReport Title', 0, 19, 200, 0, 0, 1, 0, 1, 1, 1, 1, 1, 1, 'CReport_Title'),
  (9905654, 77568, 4, 'Content', 'Content', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Content'),
  (9905655, 77568, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9907167, 'mdNextID_Help', 'Next ids', 9907168, 0, 9, 0, 0, 302, 301, 0, 0),
  (9907169, 'mdCReport', 'Report templates', 9907170, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (296384, 'mdDataExporter', 'Export', 9907117, 0, 9, 0, 0, 302, 301, 0, 0, 44398),
  (281257, 'mdCacheManage_Server', 'Server caches', 9907122, 0, 9, 0, 0, 302, 301, 0, 0, 44391),
  (16330, 'mdQueryTable', 'Query', 9907125, 0, 9, 0, 0, 302, 301, 0, 0, 44316),
  (124467, 'mymda_QBE', 'Saved queries', 9907141, 0, 9, 0, 0, 302, 301, 0, 0, 44328),
  (329331, 'mymda_RecSaving_Edit', 'Saved records', 9907148, 0, 9, 0, 0, 302, 301, 0, 0, 44415),
  (16287, 'mdCultureTranslate', 'Translation', 9907152, 0, 9, 0, 0, 302, 301, 0, 0, 44304),
  (183117, 'mdCultureField_LoadValue', 'Load the values', 9907157, 0, 9, 0, 0, 302, 301, 0, 0, 44359),
  (183241, 'mdCultureField_SaveValue', 'Save the values', 9907159, 0, 9, 0, 0, 302, 301, 0, 0, 44360),
  (16301, 'mdInnerTool', 'Inner tools', 9907161, 0, 9, 0, 0, 302, 301, 0, 0, 44309);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907117, 296384, 296358, 'Cond', 'Cond', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907118, 296384, 9905551, 'Table', 'Table', 0, 2, 0, 1, 1, 1, 1, 0, 0, 0),
  (9907122, 281257, 9905567, 'mdCacheManage_ServerItem', 'mdCacheManage ServerItem', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907125, 16330, 9905575, 'mdQueryTable', 'mdQueryTable', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907127, 16330, 9905588, 'mdOrderField', 'mdOrderField', 0, 3, 0, 1, 1, 1, 1, 0, 0, 0),
  (9907128, 16330, 9905594, 'mdOrderFieldAdded', 'mdOrderFieldAdded', 0, 4, 0, 1, 1, 1, 1, 0, 0, 0),
  (9907129, 16330, 9905602, 'mdQueryInfo', 'mdQueryInfo', 0, 5, 0, 1, 1, 1, 1, 0, 0, 0),
  (9907141, 124467, 9905605, 'mymda_QBE', 'mymda QBE', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907148, 329331, 329669, 'mymda_RecSaving', 'mymda RecSaving', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907152, 16287, 9905627, 'mdCultureField', 'mdCultureField', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907157, 183117, 9905642, 'mdCultureField_Value', 'mdCultureField Value', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907159, 183241, 9905642, 'mdCultureField_Value', 'mdCultureField Value', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907161, 16301, 9905646, 'mdInnerTool', 'mdInnerTool', 0, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (9907168, 9907167, 9905648, 'mymda_ID', 'mymda ID', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0),
  (9907170, 9907169, 77568, 'mdCReport', 'mdCReport', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9907119, 296384, 9905560, 'Field', 'Field', 9907118, 'ETable_ID=ETable_ID', 3, 0, 1, 1, 1, 1, 0, 1, 0),
  (9907126, 16330, 77672, 'mdQueryTableField', 'mdQueryTableField', 9907125, 'ETable_ID=ETable_ID', 2, 0, 1, 1, 1, 1, 0, 1, 0),
  (9907153, 16287, 9905634, 'mdCultureValue', 'mdCultureValue', 9907152, 'CultureField_ID=CultureField_ID', 2, 0, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9907120, 296384, 1, 'LoadEntity', 'Load', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907121, 296384, 2, 'Confirm', 'Export', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907123, 281257, 1, 'GetCacheInfo', 'Server caches', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907124, 281257, 2, 'RemoveAllCache', 'Clear the caches', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907130, 16330, 1, 'Open', 'Open', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907131, 16330, 2, 'Add', 'Add', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907132, 16330, 3, 'Remove', 'Remove', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907133, 16330, 4, 'QueryUp', 'Ascending', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907134, 16330, 5, 'QueryDown', 'Descending', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907135, 16330, 6, 'up', 'Up', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907136, 16330, 7, 'Down', 'Down', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907137, 16330, 8, 'Clear', 'Clear', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907138, 16330, 9, 'Save', 'Save the query', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907139, 16330, 10, 'OK', 'OK', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907140, 16330, 11, 'Load', 'Load a query', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907142, 124467, 1, 'Open', 'Open', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907143, 124467, 2, 'Save', 'Save', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907144, 124467, 3, 'RemoveAll', 'Remove all', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907145, 124467, 4, 'RemoveCurrent', 'Remove', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907146, 124467, 5, 'Load', 'Load', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907147, 124467, 6, 'AddNew', 'Add', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907149, 329331, 1, 'Use', 'Use', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907150, 329331, 2, 'Insert', 'Save the record', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907151, 329331, 3, 'InitTable', 'Initialise', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907154, 16287, 1, 'ImportField', 'Import the fields', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907155, 16287, 2, 'mdCultureField_SaveValue', 'Save the values', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907156, 16287, 3, 'mdCultureField_LoadValue', 'Load the values', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907158, 183117, 1, 'Confirm', 'OK', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907160, 183241, 1, 'Confirm', 'OK', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1),
  (9907162, 16301, 1, 'cmPreferField', 'Preferred values', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907163, 16301, 2, 'IDServer', 'Next ids', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907164, 16301, 3, 'cmDBversion', 'Database version', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907165, 16301, 4, 'cmLogClock', 'Log clock', 16, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1),
  (9907166, 16301, 5, 'Db_Tidy', 'Tidy the database', 16, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 1);
-- the socket host of the inner tools keeps a timestamp of its own: the server builds its socket from the model's plugins when it
-- first builds the entity
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID) values (16301, 12, 'mdInnerTool', 0, 0, 9);
-- the application environment (mymda_AppEnv) takes the socket that Welroren.MDA.Tools registers (16276/44301), whose function Searching opens
-- the query, and so is app 9's
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9905007, 16276, 1, 'Searching', 'Query', 1, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 1);
delete from mdEntity where Entity_ID = 16276;
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16276, 'mymda_AppEnv', 'Application environment', 16282, 0, 9, 0, 0, 302, 301, 0, 0, 44301);
-- the base atom takes the socket of Welroren.MDA.Codes (17/27962: the reference lookups of the fields that the designer's tables
-- look up), unless the seed gave it that timestamp already
update mdAtom set Timestamp = 27962 where Atom_ID = 17 and isnull(Timestamp, 0) <> 27962;
-- the designer's forms. A button (control type Button, MDButtonBuilder) runs the function of its control or the relation of its field
-- (the plugins, partial code or documents of a record); a menu item of command type ButtonItem (PopupMenuItemBuilder) runs its function
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (9905062, 2900001, 3, 'MDButtonBuilder', 'Button'), (9905063, 2900001, 3, 'PopupMenuItemBuilder', 'Function item');
insert into mdControlType (ControlType_ID, ControlType_Name, Ancestor_ID, App_ID, BuilderClass_ID, PluginLoader_ID, Icon_ID, IsContainer, CanShowField, CanShowFunction, CanShowTable, Command_ID, CommandForm_ID, DefaultSubControlType_ID) values
  (9905060, 'Button', 0, 9, 9905062, 0, 0, 0, 1, 1, 0, 0, 0, 0);
insert into mdCommandType (CommandType_ID, CommandType_Name, App_ID, BuilderClass_ID, PluginLoader_ID, Icon_ID, IsContainer) values
  (9905061, 'ButtonItem', 9, 9905063, 0, 0, 0);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9905761, 'mdEntity_Ref_Help', 'Entities', 9905762, 0, 9, 0, 0, 302, 301, 0, 0),
  (9905763, 'mdAtom_Ref_Help', 'Atoms', 9905764, 0, 9, 0, 0, 302, 301, 0, 0),
  (9905765, 'mdUser_Ref_Help', 'Developers', 9905766, 0, 9, 0, 0, 302, 301, 0, 0),
  (9905767, 'mdAssembly_Ref_Help', 'Assemblies', 9905768, 0, 9, 0, 0, 302, 301, 0, 0),
  (9905769, 'mdPluginHost_Edit_Help', 'Plugin hosts', 9905770, 0, 9, 0, 0, 302, 301, 0, 0),
  (9905771, 'mdObject_Help', 'Model objects', 9905772, 0, 9, 0, 0, 302, 301, 0, 0),
  (9905773, 'mdControlType_Edit_Help', 'Control types', 9905774, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9905762, 9905761, 9905058, 'mdEntity_Ref', 'mdEntity Ref', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9905764, 9905763, 9905230, 'mdAtom_Ref', 'mdAtom Ref', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9905766, 9905765, 9905496, 'mdUser_Ref', 'mdUser Ref', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9905768, 9905767, 9905308, 'mdAssembly_Ref', 'mdAssembly Ref', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9905770, 9905769, 9905403, 'mdPluginHost_Edit', 'mdPluginHost Edit', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9905772, 9905771, 9905311, 'mdObject', 'mdObject', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0),
  (9905774, 9905773, 171496, 'mdControlType_Edit', 'mdControlType Edit', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9908000, 'mdForm.List', 'Forms', 167282, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9908018, 'mdForm.AddBox', 'New form', 129077, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9908027, 'mdForm_Dup', 'Duplicate a form', 352422, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9908032, 'mdForm.Edit', 'Form', 16290, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9908064, 'mdMainMenu', 'Main menu', 185752, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9908070, 'mdMenu.Edit', 'Menus', 171075, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9909900, 'mdMenu.Help', 'Menus', 9907040, 9, 0, 0, 0, 2910003, 0, 0, 0, 0, 4),
  (9905783, 'mdControlType.Edit', 'Control types', 171478, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905800, 'mdCommandType.Edit', 'Command types', 9907033, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905807, 'mdCommand.List', 'Commands', 9907028, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905816, 'mdControl.List', 'Controls', 9907026, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905825, 'mdIcon.Edit', 'Icons', 16299, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905835, 'mdImage.Edit', 'Images', 176552, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905843, 'mdPluginType.Edit', 'Plugin types', 16325, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905862, 'mdPluginParamType.Edit', 'Parameter types', 9907054, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905894, 'mdPlugin.Edit', 'Plugins', 16319, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905907, 'mdPartialCode.Box', 'Partial code', 175119, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905914, 'mdClass.Edit', 'Classes', 223734, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905924, 'mdClassType.Edit', 'Class types', 9907077, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905931, 'mdSupportPluginSocket', 'Plugin hosts', 2014555, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905938, 'mdApp.List', 'Apps', 16310, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905948, 'mdApp.AddBox', 'New app', 9907088, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9905954, 'mdApp.Edit', 'App', 333224, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905969, 'mdAssembly.Edit', 'Assemblies', 16242, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905986, 'mdAssemblyImage.List', 'Compiled images', 9907098, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905993, 'mdDeploy', 'Deploy', 16266, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9905998, 'mdDocument.Box', 'Documents', 9907103, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906003, 'mdDocument.Edit', 'Documents', 9907105, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906025, 'mdTicketProcess_Add', 'Pass the ticket on', 16350, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9906031, 'mdUser.Edit', 'Developers', 190040, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906040, 'mdDataExporter', 'Export', 296384, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9906054, 'mdCacheManage_Client', 'Client caches', 281061, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906065, 'mdCacheManage_Server', 'Server caches', 281257, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906075, 'mdQueryTable', 'Query', 16330, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9906099, 'mymda_QBE', 'Saved queries', 124467, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9906109, 'mdCultureTranslate', 'Translation', 16287, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906120, 'mdCultureField_LoadValue', 'Load the values', 183117, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9906125, 'mdCultureField_SaveValue', 'Save the values', 183241, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9906130, 'mdInnerTool', 'Inner tools', 16301, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906132, 'mdNextID_Help', 'Next ids', 9907167, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4),
  (9906137, 'mymda_RecSaving_Edit', 'Saved records', 329331, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906145, 'mdCReport', 'Report templates', 9907169, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1),
  (9906170, 'mdEntity_Ref.Help', 'Entities', 9905761, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4),
  (9906171, 'mdAtom_Ref.Help', 'Atoms', 9905763, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4),
  (9906172, 'mdUser_Ref.Help', 'Developers', 9905765, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4),
  (9906173, 'mdAssembly_Ref.Help', 'Assemblies', 9905767, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4),
  (9906174, 'mdPluginHost_Edit.Help', 'Plugin hosts', 9905769, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4),
  (9906175, 'mdObject.Help', 'Model objects', 9905771, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4),
  (9906176, 'mdControlType_Edit.Help', 'Control types', 9905773, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (315884, 'mdCommand_Helps', 'Commands of the ancestor', 9905758, 9, 0, 0, 0, 2900016, 0, 0, 0, 0, 4, 42966),
  (117687, 'mdPlugin.Box', 'Plugins', 16319, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42877),
  (345959, 'mdPlugin.Box_1', 'Plugins', 16319, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42985),
  (98024, 'mdTicket.Edit', 'Tickets', 16349, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, 42846);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9908002, 9908000, 9908001, 2, 2910022, 9907008, 9905111, 0, 0, 0, 1, 0),
  (9908003, 9908000, 9908001, 3, 2910022, 9907008, 9905112, 0, 0, 0, 1, 0),
  (9908004, 9908000, 9908001, 4, 2910022, 9907008, 9905114, 0, 0, 0, 1, 0),
  (9908005, 9908000, 9908001, 5, 2910022, 9907008, 9905117, 0, 0, 0, 1, 0),
  (9908006, 9908000, 9908001, 6, 2910022, 9907008, 9905121, 0, 0, 0, 1, 0),
  (9908045, 9908032, 9908044, 13, 2910022, 9907011, 9905149, 0, 0, 0, 1, 0),
  (9908046, 9908032, 9908044, 14, 2910022, 9907011, 9905150, 0, 0, 0, 1, 0),
  (9908047, 9908032, 9908044, 15, 2910022, 9907011, 9905151, 0, 0, 0, 1, 0),
  (9908048, 9908032, 9908044, 16, 2910022, 9907011, 9905152, 0, 0, 0, 1, 0),
  (9908049, 9908032, 9908044, 17, 2910022, 9907011, 9905148, 0, 0, 0, 1, 0),
  (9908050, 9908032, 9908044, 18, 2910022, 9907011, 9905154, 0, 0, 0, 1, 0),
  (9908051, 9908032, 9908044, 19, 2910022, 9907011, 9905155, 0, 0, 0, 1, 0),
  (9908052, 9908032, 9908044, 20, 2910022, 9907011, 9905156, 0, 0, 0, 1, 0),
  (9908053, 9908032, 9908044, 21, 2910022, 9907011, 9905161, 0, 0, 0, 1, 0),
  (9908055, 9908032, 9908054, 23, 2910022, 9907012, 9905187, 0, 0, 0, 1, 0),
  (9908056, 9908032, 9908054, 24, 2910022, 9907012, 9905188, 0, 0, 0, 1, 0),
  (9908057, 9908032, 9908054, 25, 2910022, 9907012, 9905189, 0, 0, 0, 1, 0),
  (9908058, 9908032, 9908054, 26, 2910022, 9907012, 9905190, 0, 0, 0, 1, 0),
  (9908059, 9908032, 9908054, 27, 2910022, 9907012, 9905186, 0, 0, 0, 1, 0),
  (9908060, 9908032, 9908054, 28, 2910022, 9907012, 9905191, 0, 0, 0, 1, 0),
  (9908061, 9908032, 9908054, 29, 2910022, 9907012, 9905192, 0, 0, 0, 1, 0),
  (9908062, 9908032, 9908054, 30, 2910022, 9907012, 9905197, 0, 0, 0, 1, 0),
  (9908063, 9908032, 9908054, 31, 2910022, 9907012, 9905195, 0, 0, 0, 1, 0),
  (9908068, 9908064, 9908067, 4, 2910022, 9907037, 9905282, 0, 0, 0, 1, 0),
  (9908069, 9908064, 9908067, 5, 2910022, 9907037, 9905280, 0, 0, 0, 1, 0),
  (9908072, 9908070, 9908071, 2, 2910022, 9907035, 9905280, 0, 0, 0, 1, 0),
  (9908073, 9908070, 9908071, 3, 2910022, 9907035, 9905281, 0, 0, 0, 1, 0),
  (9908074, 9908070, 9908071, 4, 2910022, 9907035, 9905282, 0, 0, 0, 1, 0),
  (9908075, 9908070, 9908071, 5, 2910022, 9907035, 9905278, 0, 0, 0, 1, 0),
  (9908076, 9908070, 9908071, 6, 2910022, 9907035, 9905279, 0, 0, 0, 1, 0),
  (9908077, 9908070, 9908071, 7, 2910022, 9907035, 9905283, 0, 0, 0, 1, 0),
  (9908078, 9908070, 9908071, 8, 2910022, 9907035, 9905285, 0, 0, 0, 1, 0),
  (9908079, 9908070, 9908071, 9, 2910022, 9907035, 9905286, 0, 0, 0, 1, 0),
  (9908083, 9909900, 9908082, 3, 2910022, 9907041, 9905282, 0, 0, 0, 1, 0),
  (9905775, 9909900, 9908082, 4, 2910022, 9907041, 9905280, 0, 0, 0, 1, 0),
  (9905777, 315884, 315943, 3, 2910022, 9905759, 9905702, 0, 0, 0, 1, 0),
  (9905778, 315884, 315943, 4, 2910022, 9905759, 9905703, 0, 0, 0, 1, 0),
  (9905779, 315884, 315943, 5, 2910022, 9905759, 9905708, 0, 0, 0, 1, 0),
  (9905780, 315884, 315943, 6, 2910022, 9905759, 9905709, 0, 0, 0, 1, 0),
  (9905781, 315884, 315943, 7, 2910022, 9905759, 9905710, 0, 0, 0, 1, 0),
  (9905782, 315884, 315943, 8, 2910022, 9905759, 9905706, 0, 0, 0, 1, 0),
  (9905785, 9905783, 9905784, 2, 2910022, 9907030, 9905235, 0, 0, 0, 1, 0),
  (9905786, 9905783, 9905784, 3, 2910022, 9907030, 9905238, 0, 0, 0, 1, 0),
  (9905787, 9905783, 9905784, 4, 2910022, 9907030, 9905241, 0, 0, 0, 1, 0),
  (9905788, 9905783, 9905784, 5, 2910022, 9907030, 9905242, 0, 0, 0, 1, 0),
  (9905789, 9905783, 9905784, 6, 2910022, 9907030, 9905244, 0, 0, 0, 1, 0),
  (9905790, 9905783, 9905784, 7, 2910022, 9907030, 9905243, 0, 0, 0, 1, 0),
  (9905791, 9905783, 9905784, 8, 2910022, 9907030, 9905247, 0, 0, 0, 1, 0),
  (9905794, 9905783, 9905793, 11, 2910022, 9907031, 9905252, 0, 0, 0, 1, 0),
  (9905795, 9905783, 9905793, 12, 2910022, 9907031, 9905253, 0, 0, 0, 1, 0),
  (9905797, 9905783, 9905796, 14, 2910022, 9907032, 9905256, 0, 0, 0, 1, 0),
  (9905798, 9905783, 9905796, 15, 2910022, 9907032, 9905257, 0, 0, 0, 1, 0),
  (9905799, 9905783, 9905796, 16, 2910022, 9907032, 9905259, 0, 0, 0, 1, 0),
  (9905802, 9905800, 9905801, 2, 2910022, 9907034, 9905268, 0, 0, 0, 1, 0),
  (9905803, 9905800, 9905801, 3, 2910022, 9907034, 9905270, 0, 0, 0, 1, 0),
  (9905804, 9905800, 9905801, 4, 2910022, 9907034, 9905273, 0, 0, 0, 1, 0),
  (9905805, 9905800, 9905801, 5, 2910022, 9907034, 9905274, 0, 0, 0, 1, 0),
  (9905809, 9905807, 9905808, 2, 2910022, 9907029, 9905680, 0, 0, 0, 1, 0),
  (9905810, 9905807, 9905808, 3, 2910022, 9907029, 9905683, 0, 0, 0, 1, 0),
  (9905811, 9905807, 9905808, 4, 2910022, 9907029, 9905684, 0, 0, 0, 1, 0),
  (9905812, 9905807, 9905808, 5, 2910022, 9907029, 9905685, 0, 0, 0, 1, 0),
  (9905813, 9905807, 9905808, 6, 2910022, 9907029, 9905681, 0, 0, 0, 1, 0),
  (9905814, 9905807, 9905808, 7, 2910022, 9907029, 9905686, 0, 0, 0, 1, 0),
  (9905815, 9905807, 9905808, 8, 2910022, 9907029, 9905692, 0, 0, 0, 1, 0),
  (9905818, 9905816, 9905817, 2, 2910022, 9907027, 9905093, 0, 0, 0, 1, 0),
  (9905819, 9905816, 9905817, 3, 2910022, 9907027, 9905096, 0, 0, 0, 1, 0),
  (9905820, 9905816, 9905817, 4, 2910022, 9907027, 9905097, 0, 0, 0, 1, 0),
  (9905821, 9905816, 9905817, 5, 2910022, 9907027, 9905098, 0, 0, 0, 1, 0),
  (9905822, 9905816, 9905817, 6, 2910022, 9907027, 9905656, 0, 0, 0, 1, 0),
  (9905823, 9905816, 9905817, 7, 2910022, 9907027, 9905657, 0, 0, 0, 1, 0),
  (9905824, 9905816, 9905817, 8, 2910022, 9907027, 9905658, 0, 0, 0, 1, 0),
  (9905827, 9905825, 9905826, 2, 2910022, 9907042, 9905295, 0, 0, 0, 1, 0),
  (9905828, 9905825, 9905826, 3, 2910022, 9907042, 9905296, 0, 0, 0, 1, 0),
  (9905830, 9905825, 9905829, 5, 2910022, 9907043, 2900032, 0, 0, 0, 1, 0),
  (9905831, 9905825, 9905829, 6, 2910022, 9907043, 2900033, 0, 0, 0, 1, 0),
  (9905832, 9905825, 9905829, 7, 2910022, 9907043, 2900034, 0, 0, 0, 1, 0),
  (9905837, 9905835, 9905836, 2, 2910022, 9907046, 9905300, 0, 0, 0, 1, 0),
  (9905838, 9905835, 9905836, 3, 2910022, 9907046, 9905301, 0, 0, 0, 1, 0),
  (9905840, 9905835, 9905839, 5, 2910022, 9907047, 9905305, 0, 0, 0, 1, 0),
  (9905841, 9905835, 9905839, 6, 2910022, 9907047, 9905306, 0, 0, 0, 1, 0),
  (9905845, 9905843, 9905844, 2, 2910022, 9907050, 9905318, 0, 0, 0, 1, 0),
  (9905846, 9905843, 9905844, 3, 2910022, 9907050, 9905319, 0, 0, 0, 1, 0),
  (9905848, 9905843, 9905847, 5, 2910022, 9907049, 9905324, 0, 0, 0, 1, 0),
  (9905849, 9905843, 9905847, 6, 2910022, 9907049, 9905325, 0, 0, 0, 1, 0),
  (9905850, 9905843, 9905847, 7, 2910022, 9907049, 9905326, 0, 0, 0, 1, 0),
  (9905851, 9905843, 9905847, 8, 2910022, 9907049, 9905328, 0, 0, 0, 1, 0),
  (9905852, 9905843, 9905847, 9, 2910022, 9907049, 9905329, 0, 0, 0, 1, 0),
  (9905853, 9905843, 9905847, 10, 2910022, 9907049, 9905323, 0, 0, 0, 1, 0),
  (9905855, 9905843, 9905854, 12, 2910022, 9907051, 9905335, 0, 0, 0, 1, 0),
  (9905856, 9905843, 9905854, 13, 2910022, 9907051, 9905336, 0, 0, 0, 1, 0),
  (9905857, 9905843, 9905854, 14, 2910022, 9907051, 9905337, 0, 0, 0, 1, 0),
  (9905858, 9905843, 9905854, 15, 2910022, 9907051, 9905341, 0, 0, 0, 1, 0),
  (9905859, 9905843, 9905854, 16, 2910022, 9907051, 9905343, 0, 0, 0, 1, 0),
  (9905860, 9905843, 9905854, 17, 2910022, 9907051, 9905344, 0, 0, 0, 1, 0),
  (9905861, 9905843, 9905854, 18, 2910022, 9907051, 9905339, 0, 0, 0, 1, 0),
  (9905864, 9905862, 9905863, 2, 2910022, 9907055, 9905352, 0, 0, 0, 1, 0),
  (9905865, 9905862, 9905863, 3, 2910022, 9907055, 9905353, 0, 0, 0, 1, 0),
  (9905866, 9905862, 9905863, 4, 2910022, 9907055, 9905354, 0, 0, 0, 1, 0),
  (9905867, 9905862, 9905863, 5, 2910022, 9907055, 9905355, 0, 0, 0, 1, 0),
  (9905868, 9905862, 9905863, 6, 2910022, 9907055, 9905356, 0, 0, 0, 1, 0),
  (9905871, 117687, 9905870, 2, 2910022, 9907056, 9905366, 0, 0, 0, 1, 0),
  (9905872, 117687, 9905870, 3, 2910022, 9907056, 9905369, 0, 0, 0, 1, 0),
  (9905873, 117687, 9905870, 4, 2910022, 9907056, 9905368, 0, 0, 0, 1, 0),
  (9905874, 117687, 9905870, 5, 2910022, 9907056, 9905373, 0, 0, 0, 1, 0),
  (9905875, 117687, 9905870, 6, 2910022, 9907056, 9905375, 0, 0, 0, 1, 0),
  (9905876, 117687, 9905870, 7, 2910022, 9907056, 9905363, 0, 0, 0, 1, 0),
  (9905878, 117687, 9905877, 9, 2910022, 9907057, 9905379, 0, 0, 0, 1, 0),
  (9905879, 117687, 9905877, 10, 2910022, 9907057, 9905380, 0, 0, 0, 1, 0),
  (9905880, 117687, 9905877, 11, 2910022, 9907057, 9905383, 0, 0, 0, 1, 0),
  (9905883, 345959, 9905882, 2, 2910022, 9907056, 9905366, 0, 0, 0, 1, 0),
  (9905884, 345959, 9905882, 3, 2910022, 9907056, 9905369, 0, 0, 0, 1, 0),
  (9905885, 345959, 9905882, 4, 2910022, 9907056, 9905368, 0, 0, 0, 1, 0),
  (9905886, 345959, 9905882, 5, 2910022, 9907056, 9905373, 0, 0, 0, 1, 0),
  (9905887, 345959, 9905882, 6, 2910022, 9907056, 9905375, 0, 0, 0, 1, 0),
  (9905888, 345959, 9905882, 7, 2910022, 9907056, 9905363, 0, 0, 0, 1, 0),
  (9905890, 345959, 9905889, 9, 2910022, 9907057, 9905379, 0, 0, 0, 1, 0),
  (9905891, 345959, 9905889, 10, 2910022, 9907057, 9905380, 0, 0, 0, 1, 0),
  (9905892, 345959, 9905889, 11, 2910022, 9907057, 9905383, 0, 0, 0, 1, 0),
  (9905896, 9905894, 9905895, 2, 2910022, 9907056, 9905363, 0, 0, 0, 1, 0),
  (9905897, 9905894, 9905895, 3, 2910022, 9907056, 9905364, 0, 0, 0, 1, 0),
  (9905898, 9905894, 9905895, 4, 2910022, 9907056, 9905366, 0, 0, 0, 1, 0),
  (9905899, 9905894, 9905895, 5, 2910022, 9907056, 9905369, 0, 0, 0, 1, 0),
  (9905900, 9905894, 9905895, 6, 2910022, 9907056, 9905367, 0, 0, 0, 1, 0),
  (9905901, 9905894, 9905895, 7, 2910022, 9907056, 9905368, 0, 0, 0, 1, 0),
  (9905902, 9905894, 9905895, 8, 2910022, 9907056, 9905375, 0, 0, 0, 1, 0),
  (9905904, 9905894, 9905903, 10, 2910022, 9907057, 9905379, 0, 0, 0, 1, 0),
  (9905905, 9905894, 9905903, 11, 2910022, 9907057, 9905380, 0, 0, 0, 1, 0),
  (9905906, 9905894, 9905903, 12, 2910022, 9907057, 9905383, 0, 0, 0, 1, 0),
  (9905909, 9905907, 9905908, 2, 2910022, 9907069, 9905412, 0, 0, 0, 1, 0),
  (9905910, 9905907, 9905908, 3, 2910022, 9907069, 9905414, 0, 0, 0, 1, 0),
  (9905911, 9905907, 9905908, 4, 2910022, 9907069, 9905415, 0, 0, 0, 1, 0),
  (9905912, 9905907, 9905908, 5, 2910022, 9907069, 9905417, 0, 0, 0, 1, 0),
  (9905916, 9905914, 9905915, 2, 2910022, 9907075, 9905429, 0, 0, 0, 1, 0),
  (9905917, 9905914, 9905915, 3, 2910022, 9907075, 9905430, 0, 0, 0, 1, 0),
  (9905918, 9905914, 9905915, 4, 2910022, 9907075, 9905432, 0, 0, 0, 1, 0),
  (9905919, 9905914, 9905915, 5, 2910022, 9907075, 9905433, 0, 0, 0, 1, 0),
  (9905920, 9905914, 9905915, 6, 2910022, 9907075, 9905431, 0, 0, 0, 1, 0),
  (9905926, 9905924, 9905925, 2, 2910022, 9907078, 9905437, 0, 0, 0, 1, 0),
  (9905927, 9905924, 9905925, 3, 2910022, 9907078, 9905438, 0, 0, 0, 1, 0),
  (9905928, 9905924, 9905925, 4, 2910022, 9907078, 9905439, 0, 0, 0, 1, 0),
  (9905929, 9905924, 9905925, 5, 2910022, 9907078, 9905442, 0, 0, 0, 1, 0),
  (9905930, 9905924, 9905925, 6, 2910022, 9907078, 9905445, 0, 0, 0, 1, 0),
  (9905933, 9905931, 9905932, 2, 2910022, 9907079, 9905404, 0, 0, 0, 1, 0),
  (9905934, 9905931, 9905932, 3, 2910022, 9907079, 9905405, 0, 0, 0, 1, 0),
  (9905935, 9905931, 9905932, 4, 2910022, 9907079, 9905406, 0, 0, 0, 1, 0),
  (9905936, 9905931, 9905932, 5, 2910022, 9907079, 9905409, 0, 0, 0, 1, 0),
  (9905940, 9905938, 9905939, 2, 2910022, 9907081, 9905446, 0, 0, 0, 1, 0),
  (9905941, 9905938, 9905939, 3, 2910022, 9907081, 9905726, 0, 0, 0, 1, 0),
  (9905942, 9905938, 9905939, 4, 2910022, 9907081, 9905448, 0, 0, 0, 1, 0),
  (9905943, 9905938, 9905939, 5, 2910022, 9907081, 9905449, 0, 0, 0, 1, 0),
  (9905944, 9905938, 9905939, 6, 2910022, 9907081, 9905450, 0, 0, 0, 1, 0),
  (9905945, 9905938, 9905939, 7, 2910022, 9907081, 9905452, 0, 0, 0, 1, 0),
  (9905946, 9905938, 9905939, 8, 2910022, 9907081, 9905453, 0, 0, 0, 1, 0),
  (9905962, 9905954, 9905961, 8, 2910022, 9907084, 9905462, 0, 0, 0, 1, 0),
  (9905963, 9905954, 9905961, 9, 2910022, 9907084, 9905463, 0, 0, 0, 1, 0),
  (9905964, 9905954, 9905961, 10, 2910022, 9907084, 9905465, 0, 0, 0, 1, 0),
  (9905965, 9905954, 9905961, 11, 2910022, 9907084, 9905466, 0, 0, 0, 1, 0),
  (9905966, 9905954, 9905961, 12, 2910022, 9907084, 9905467, 0, 0, 0, 1, 0),
  (9905967, 9905954, 9905961, 13, 2910022, 9907084, 9905468, 0, 0, 0, 1, 0),
  (9905968, 9905954, 9905961, 14, 2910022, 9907084, 9905473, 0, 0, 0, 1, 0),
  (9905971, 9905969, 9905970, 2, 2910022, 9907091, 9905462, 0, 0, 0, 1, 0),
  (9905972, 9905969, 9905970, 3, 2910022, 9907091, 9905463, 0, 0, 0, 1, 0),
  (9905973, 9905969, 9905970, 4, 2910022, 9907091, 9905464, 0, 0, 0, 1, 0),
  (9905974, 9905969, 9905970, 5, 2910022, 9907091, 9905465, 0, 0, 0, 1, 0),
  (9905975, 9905969, 9905970, 6, 2910022, 9907091, 9905466, 0, 0, 0, 1, 0),
  (9905976, 9905969, 9905970, 7, 2910022, 9907091, 9905467, 0, 0, 0, 1, 0),
  (9905977, 9905969, 9905970, 8, 2910022, 9907091, 9905468, 0, 0, 0, 1, 0),
  (9905978, 9905969, 9905970, 9, 2910022, 9907091, 9905473, 0, 0, 0, 1, 0),
  (9905980, 9905969, 9905979, 11, 2910022, 9907092, 9905432, 0, 0, 0, 1, 0),
  (9905981, 9905969, 9905979, 12, 2910022, 9907092, 9905433, 0, 0, 0, 1, 0),
  (9905982, 9905969, 9905979, 13, 2910022, 9907092, 9905431, 0, 0, 0, 1, 0),
  (9905988, 9905986, 9905987, 2, 2910022, 9907099, 9905474, 0, 0, 0, 1, 0),
  (9905989, 9905986, 9905987, 3, 2910022, 9907099, 9905475, 0, 0, 0, 1, 0),
  (9905990, 9905986, 9905987, 4, 2910022, 9907099, 9905477, 0, 0, 0, 1, 0),
  (9905991, 9905986, 9905987, 5, 2910022, 9907099, 9905476, 0, 0, 0, 1, 0),
  (9905992, 9905986, 9905987, 6, 2910022, 9907099, 9905479, 0, 0, 0, 1, 0),
  (9906000, 9905998, 9905999, 2, 2910022, 9907104, 9905485, 0, 0, 0, 1, 0),
  (9906001, 9905998, 9905999, 3, 2910022, 9907104, 9905486, 0, 0, 0, 1, 0),
  (9906002, 9905998, 9905999, 4, 2910022, 9907104, 9905487, 0, 0, 0, 1, 0),
  (9906005, 9906003, 9906004, 2, 2910022, 9907106, 9905491, 0, 0, 0, 1, 0),
  (9906006, 9906003, 9906004, 3, 2910022, 9907106, 9905492, 0, 0, 0, 1, 0),
  (9906007, 9906003, 9906004, 4, 2910022, 9907106, 9905493, 0, 0, 0, 1, 0),
  (9906009, 98024, 9906008, 2, 2910022, 9907107, 9905502, 0, 0, 0, 1, 0),
  (9906010, 98024, 9906008, 3, 2910022, 9907107, 9905504, 0, 0, 0, 1, 0),
  (9906011, 98024, 9906008, 4, 2910022, 9907107, 9905505, 0, 0, 0, 1, 0),
  (9906012, 98024, 9906008, 5, 2910022, 9907107, 9905508, 0, 0, 0, 1, 0),
  (9906013, 98024, 9906008, 6, 2910022, 9907107, 9905509, 0, 0, 0, 1, 0),
  (9906014, 98024, 9906008, 7, 2910022, 9907107, 9905510, 0, 0, 0, 1, 0),
  (9906015, 98024, 9906008, 8, 2910022, 9907107, 9905511, 0, 0, 0, 1, 0),
  (9906016, 98024, 9906008, 9, 2910022, 9907107, 9905513, 0, 0, 0, 1, 0),
  (9906019, 98024, 9906018, 12, 2910022, 9907108, 9905516, 0, 0, 0, 1, 0),
  (9906020, 98024, 9906018, 13, 2910022, 9907108, 9905517, 0, 0, 0, 1, 0),
  (9906021, 98024, 9906018, 14, 2910022, 9907108, 9905518, 0, 0, 0, 1, 0),
  (9906022, 98024, 9906018, 15, 2910022, 9907108, 9905519, 0, 0, 0, 1, 0),
  (9906023, 98024, 9906018, 16, 2910022, 9907108, 9905520, 0, 0, 0, 1, 0),
  (9906033, 9906031, 9906032, 2, 2910022, 9907114, 9905536, 0, 0, 0, 1, 0),
  (9906034, 9906031, 9906032, 3, 2910022, 9907114, 9905537, 0, 0, 0, 1, 0),
  (9906035, 9906031, 9906032, 4, 2910022, 9907114, 9905539, 0, 0, 0, 1, 0),
  (9906037, 9906031, 9906036, 6, 2910022, 9907115, 9905544, 0, 0, 0, 1, 0),
  (9906038, 9906031, 9906036, 7, 2910022, 9907115, 9905543, 0, 0, 0, 1, 0),
  (9906047, 9906040, 9906046, 7, 2910022, 9907118, 9905553, 0, 0, 0, 1, 0),
  (9906048, 9906040, 9906046, 8, 2910022, 9907118, 9905556, 0, 0, 0, 1, 0),
  (9906050, 9906040, 9906049, 10, 2910022, 9907119, 9905562, 0, 0, 0, 1, 0),
  (9906051, 9906040, 9906049, 11, 2910022, 9907119, 9905566, 0, 0, 0, 1, 0),
  (9906052, 9906040, 9906049, 12, 2910022, 9907119, 9905565, 0, 0, 0, 1, 0),
  (9906056, 9906054, 9906055, 2, 2910022, 9900009, 9900002, 0, 0, 0, 1, 0),
  (9906057, 9906054, 9906055, 3, 2910022, 9900009, 9900003, 0, 0, 0, 1, 0),
  (9906058, 9906054, 9906055, 4, 2910022, 9900009, 9900004, 0, 0, 0, 1, 0),
  (9906059, 9906054, 9906055, 5, 2910022, 9900009, 9900005, 0, 0, 0, 1, 0),
  (9906060, 9906054, 9906055, 6, 2910022, 9900009, 9900006, 0, 0, 0, 1, 0),
  (9906061, 9906054, 9906055, 7, 2910022, 9900009, 9900007, 0, 0, 0, 1, 0),
  (9906067, 9906065, 9906066, 2, 2910022, 9907122, 9905568, 0, 0, 0, 1, 0),
  (9906068, 9906065, 9906066, 3, 2910022, 9907122, 9905569, 0, 0, 0, 1, 0),
  (9906069, 9906065, 9906066, 4, 2910022, 9907122, 9905570, 0, 0, 0, 1, 0),
  (9906070, 9906065, 9906066, 5, 2910022, 9907122, 9905571, 0, 0, 0, 1, 0),
  (9906071, 9906065, 9906066, 6, 2910022, 9907122, 9905572, 0, 0, 0, 1, 0),
  (9906072, 9906065, 9906066, 7, 2910022, 9907122, 9905573, 0, 0, 0, 1, 0),
  (9906078, 9906075, 9906077, 3, 2910022, 9907125, 9905577, 0, 0, 0, 1, 0),
  (9906080, 9906075, 9906079, 5, 2910022, 9907126, 9905584, 0, 0, 0, 1, 0),
  (9906081, 9906075, 9906079, 6, 2910022, 9907126, 9905586, 0, 0, 0, 1, 0),
  (9906082, 9906075, 9906079, 7, 2910022, 9907126, 9905587, 0, 0, 0, 1, 0),
  (9906083, 9906075, 9906079, 8, 2910022, 9907126, 9905585, 0, 0, 0, 1, 0),
  (9906085, 9906075, 9906084, 10, 2910022, 9907127, 9905593, 0, 0, 0, 1, 0),
  (9906091, 9906075, 9906090, 16, 2910022, 9907128, 9905599, 0, 0, 0, 1, 0),
  (9906092, 9906075, 9906090, 17, 2910022, 9907128, 9905601, 0, 0, 0, 1, 0),
  (9906102, 9906099, 9906101, 3, 2910022, 9907141, 9905611, 0, 0, 0, 1, 0),
  (9906103, 9906099, 9906101, 4, 2910022, 9907141, 9905607, 0, 0, 0, 1, 0),
  (9906111, 9906109, 9906110, 2, 2910022, 9907152, 9905631, 0, 0, 0, 1, 0),
  (9906112, 9906109, 9906110, 3, 2910022, 9907152, 9905632, 0, 0, 0, 1, 0),
  (9906114, 9906109, 9906113, 5, 2910022, 9907153, 9905637, 0, 0, 0, 1, 0),
  (9906115, 9906109, 9906113, 6, 2910022, 9907153, 9905638, 0, 0, 0, 1, 0),
  (9906116, 9906109, 9906113, 7, 2910022, 9907153, 9905639, 0, 0, 0, 1, 0),
  (9906117, 9906109, 9906113, 8, 2910022, 9907153, 9905640, 0, 0, 0, 1, 0),
  (9906135, 9906132, 9906134, 3, 2910022, 9907168, 9905649, 0, 0, 0, 1, 0),
  (9906136, 9906132, 9906134, 4, 2910022, 9907168, 9905650, 0, 0, 0, 1, 0),
  (9906139, 9906137, 9906138, 2, 2910022, 9907148, 9905618, 0, 0, 0, 1, 0),
  (9906140, 9906137, 9906138, 3, 2910022, 9907148, 9905615, 0, 0, 0, 1, 0),
  (9906141, 9906137, 9906138, 4, 2910022, 9907148, 9905617, 0, 0, 0, 1, 0),
  (9906142, 9906137, 9906138, 5, 2910022, 9907148, 9905620, 0, 0, 0, 1, 0),
  (9906143, 9906137, 9906138, 6, 2910022, 9907148, 9905619, 0, 0, 0, 1, 0),
  (9906147, 9906145, 9906146, 2, 2910022, 9907170, 9905653, 0, 0, 0, 1, 0),
  (9906148, 9906145, 9906146, 3, 2910022, 9907170, 9905652, 0, 0, 0, 1, 0),
  (9906149, 9906145, 9906146, 4, 2910022, 9907170, 9905654, 0, 0, 0, 1, 0),
  (9906151, 9906170, 9906150, 2, 2910022, 9905762, 9905064, 0, 0, 0, 1, 0),
  (9906152, 9906170, 9906150, 3, 2910022, 9905762, 9905065, 0, 0, 0, 1, 0),
  (9906154, 9906171, 9906153, 2, 2910022, 9905764, 9905232, 0, 0, 0, 1, 0),
  (9906155, 9906171, 9906153, 3, 2910022, 9905764, 9905233, 0, 0, 0, 1, 0),
  (9906157, 9906172, 9906156, 2, 2910022, 9905766, 9905498, 0, 0, 0, 1, 0),
  (9906158, 9906172, 9906156, 3, 2910022, 9905766, 9905499, 0, 0, 0, 1, 0),
  (9906160, 9906173, 9906159, 2, 2910022, 9905768, 9905310, 0, 0, 0, 1, 0),
  (9906162, 9906174, 9906161, 2, 2910022, 9905770, 9905406, 0, 0, 0, 1, 0),
  (9906163, 9906174, 9906161, 3, 2910022, 9905770, 9905405, 0, 0, 0, 1, 0),
  (9906164, 9906174, 9906161, 4, 2910022, 9905770, 9905409, 0, 0, 0, 1, 0),
  (9906166, 9906175, 9906165, 2, 2910022, 9905772, 9905314, 0, 0, 0, 1, 0),
  (9906167, 9906175, 9906165, 3, 2910022, 9905772, 9905313, 0, 0, 0, 1, 0),
  (9906169, 9906176, 9906168, 2, 2910022, 9905774, 9905235, 0, 0, 0, 1, 0);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9908001, 9908000, 2910101, 1, 'FormGrid', 'Forms', 14701, 9907008, 0, 0, 0, 0, 1, 0),
  (9908007, 9908000, 2910101, 7, 'btnInsert', null, 9905060, 0, 0, 9907001, 0, 0, 1, 0),
  (9908008, 9908000, 2910101, 8, 'btnForm_Edit', null, 9905060, 0, 0, 9907006, 0, 0, 1, 0),
  (9908009, 9908000, 2910101, 9, 'btnDuplicate', null, 9905060, 0, 0, 9907002, 0, 0, 1, 0),
  (9908010, 9908000, 2910101, 10, 'btnForm_Open', null, 9905060, 0, 0, 9907003, 0, 0, 1, 0),
  (9908011, 9908000, 2910101, 11, 'btnForm_Menu', null, 9905060, 0, 0, 9907005, 0, 0, 1, 0),
  (9908019, 9908018, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9908020, 9908018, 9908019, 2, 'Form_Name', null, 2910022, 9907022, 9905127, 0, 0, 0, 1, 0),
  (9908021, 9908018, 9908019, 3, 'Form_Title', null, 2910022, 9907022, 9905128, 0, 0, 0, 1, 0),
  (9908022, 9908018, 9908019, 4, 'Entity_ID', null, 2910022, 9907022, 9905129, 0, 0, 0, 1, 0),
  (9908023, 9908018, 9908019, 5, 'Entity_Title', null, 2910022, 9907022, 9905131, 0, 0, 0, 1, 0),
  (9908024, 9908018, 9908019, 6, 'Ancestor_ID', null, 2910022, 9907022, 9905134, 0, 0, 0, 1, 0),
  (9908025, 9908018, 9908019, 7, 'OpenStyle_Code', null, 2910022, 9907022, 9905138, 0, 0, 0, 1, 0),
  (9908026, 9908018, 9908019, 8, 'btnConfirm', null, 9905060, 0, 0, 9907023, 0, 0, 1, 0),
  (9908028, 9908027, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9908029, 9908027, 9908028, 2, 'Form_Name', null, 2910022, 9907024, 9905143, 0, 0, 0, 1, 0),
  (9908030, 9908027, 9908028, 3, 'Form_Title', null, 2910022, 9907024, 9905144, 0, 0, 0, 1, 0),
  (9908031, 9908027, 9908028, 4, 'btnConfirm', null, 9905060, 0, 0, 9907025, 0, 0, 1, 0),
  (9908033, 9908032, 2910101, 1, 'Form_Name', null, 2910022, 9907010, 9905111, 0, 0, 0, 1, 0),
  (9908034, 9908032, 2910101, 2, 'Form_Title', null, 2910022, 9907010, 9905112, 0, 0, 0, 1, 0),
  (9908035, 9908032, 2910101, 3, 'Entity_ID', null, 2910022, 9907010, 9905113, 0, 0, 0, 1, 0),
  (9908036, 9908032, 2910101, 4, 'Ancestor_ID', null, 2910022, 9907010, 9905117, 0, 0, 0, 1, 0),
  (9908037, 9908032, 2910101, 5, 'Class_ID', null, 2910022, 9907010, 9905119, 0, 0, 0, 1, 0),
  (9908038, 9908032, 2910101, 6, 'OpenStyle_Code', null, 2910022, 9907010, 9905121, 0, 0, 0, 1, 0),
  (9908039, 9908032, 2910101, 7, 'Icon_ID', null, 2910022, 9907010, 9905120, 0, 0, 0, 1, 0),
  (9908040, 9908032, 2910101, 8, 'btnPlugin', 'Plugin', 9905060, 9907010, 9905123, 0, 0, 0, 1, 0),
  (9908041, 9908032, 2910101, 9, 'btnPartialCode', 'PartialCode', 9905060, 9907010, 9905124, 0, 0, 0, 1, 0),
  (9908042, 9908032, 2910101, 10, 'btnDocuments', 'Documents', 9905060, 9907010, 9905125, 0, 0, 0, 1, 0),
  (9908043, 9908032, 2910101, 11, 'btnForm_Menu', null, 9905060, 0, 0, 9907005, 0, 0, 1, 0),
  (9908044, 9908032, 2910101, 12, 'ControlGrid', 'Controls', 14701, 9907011, 0, 0, 0, 0, 1, 0),
  (9908054, 9908032, 2910101, 22, 'CommandGrid', 'Commands', 14701, 9907012, 0, 0, 0, 0, 1, 0),
  (9908065, 9908064, 2910101, 1, 'Pick_ID', null, 2910022, 9907038, 9905290, 0, 0, 0, 1, 0),
  (9908066, 9908064, 2910101, 2, 'Form_ID', null, 2910022, 9907038, 9905291, 0, 0, 0, 1, 0),
  (9908067, 9908064, 2910101, 3, 'MenuTree', 'Menus', 14702, 9907037, 0, 0, 0, 0, 1, 0),
  (9908071, 9908070, 2910101, 1, 'MenuGrid', 'Menus', 14701, 9907035, 0, 0, 0, 0, 1, 0),
  (9908080, 9908070, 2910101, 10, 'btnFormOpen', null, 9905060, 0, 0, 9907036, 0, 0, 1, 0),
  (9908081, 9909900, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9908082, 9909900, 9908081, 2, 'QryTree', 'Menus', 14702, 9907041, 0, 0, 0, 0, 1, 1),
  (9905776, 315884, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (315943, 315884, 9905776, 2, null, 'Commands', 14701, 9905759, 0, 0, 0, 0, 1, 0),
  (9905784, 9905783, 2910101, 1, 'ControlTypeGrid', 'Control types', 14701, 9907030, 0, 0, 0, 0, 1, 0),
  (9905792, 9905783, 2910101, 9, 'btnPlugIn', 'Plugins', 9905060, 9907030, 9905249, 0, 0, 0, 1, 0),
  (9905793, 9905783, 2910101, 10, 'ContainGrid', 'Controls it contains', 14701, 9907031, 0, 0, 0, 0, 1, 0),
  (9905796, 9905783, 2910101, 13, 'AtomGrid', 'Atoms it shows', 14701, 9907032, 0, 0, 0, 0, 1, 0),
  (9905801, 9905800, 2910101, 1, 'CommandTypeGrid', 'Command types', 14701, 9907034, 0, 0, 0, 0, 1, 0),
  (9905806, 9905800, 2910101, 6, 'btnPlugIn', 'Plugins', 9905060, 9907034, 9905276, 0, 0, 0, 1, 0),
  (9905808, 9905807, 2910101, 1, 'CommandGrid', 'Commands', 14701, 9907029, 0, 0, 0, 0, 1, 0),
  (9905817, 9905816, 2910101, 1, 'ControlGrid', 'Controls', 14701, 9907027, 0, 0, 0, 0, 1, 0),
  (9905826, 9905825, 2910101, 1, 'GroupGrid', 'Groups', 14701, 9907042, 0, 0, 0, 0, 1, 0),
  (9905829, 9905825, 2910101, 4, 'IconGrid', 'Icons', 14701, 9907043, 0, 0, 0, 0, 1, 0),
  (9905833, 9905825, 2910101, 8, 'btnImportIcon', null, 9905060, 0, 0, 9907044, 0, 0, 1, 0),
  (9905834, 9905825, 2910101, 9, 'btnUseage', null, 9905060, 0, 0, 9907045, 0, 0, 1, 0),
  (9905836, 9905835, 2910101, 1, 'GroupGrid', 'Groups', 14701, 9907046, 0, 0, 0, 0, 1, 0),
  (9905839, 9905835, 2910101, 4, 'ImageGrid', 'Images', 14701, 9907047, 0, 0, 0, 0, 1, 0),
  (9905842, 9905835, 2910101, 7, 'btnImportImage', null, 9905060, 0, 0, 9907048, 0, 0, 1, 0),
  (9905844, 9905843, 2910101, 1, 'GroupGrid', 'Groups', 14701, 9907050, 0, 0, 0, 0, 1, 0),
  (9905847, 9905843, 2910101, 4, 'TypeGrid', 'Plugin types', 14701, 9907049, 0, 0, 0, 0, 1, 0),
  (9905854, 9905843, 2910101, 11, 'ParamGrid', 'Parameters', 14701, 9907051, 0, 0, 0, 0, 1, 0),
  (9905863, 9905862, 2910101, 1, 'ParamTypeGrid', 'Parameter types', 14701, 9907055, 0, 0, 0, 0, 1, 0),
  (9905869, 9905862, 2910101, 7, 'btnUsage', 'Plugin types using it', 9905060, 9907055, 9905361, 0, 0, 0, 1, 0),
  (9905870, 117687, 2910101, 1, 'PluginGrid', 'Plugins', 14701, 9907056, 0, 0, 0, 0, 1, 0),
  (9905877, 117687, 2910101, 8, 'PluginParamGrid', 'Parameters', 14701, 9907057, 0, 0, 0, 0, 1, 0),
  (9905881, 117687, 2910101, 12, 'btnPartialCodeManage', null, 9905060, 0, 0, 9907068, 0, 0, 1, 0),
  (9905882, 345959, 2910101, 1, 'PluginGrid', 'Plugins', 14701, 9907056, 0, 0, 0, 0, 1, 0),
  (9905889, 345959, 2910101, 8, 'PluginParamGrid', 'Parameters', 14701, 9907057, 0, 0, 0, 0, 1, 0),
  (9905893, 345959, 2910101, 12, 'btnPartialCodeManage', null, 9905060, 0, 0, 9907068, 0, 0, 1, 0),
  (9905895, 9905894, 2910101, 1, 'PluginGrid', 'Plugins', 14701, 9907056, 0, 0, 0, 0, 1, 0),
  (9905903, 9905894, 2910101, 9, 'ParamGrid', 'Parameters', 14701, 9907057, 0, 0, 0, 0, 1, 0),
  (9905908, 9905907, 2910101, 1, 'CodeGrid', 'Partial code', 14701, 9907069, 0, 0, 0, 0, 1, 0),
  (9905913, 9905907, 2910101, 6, 'CodeText', null, 2910022, 9907069, 9905416, 0, 0, 0, 1, 0),
  (9905915, 9905914, 2910101, 1, 'ClassGrid', 'Classes', 14701, 9907075, 0, 0, 0, 0, 1, 0),
  (9905921, 9905914, 2910101, 7, 'ScriptText', null, 2910022, 9907075, 9905434, 0, 0, 0, 1, 0),
  (9905922, 9905914, 2910101, 8, 'btnCompile', null, 9905060, 0, 0, 9907073, 0, 0, 1, 0),
  (9905923, 9905914, 2910101, 9, 'btnCheck', null, 9905060, 0, 0, 9907074, 0, 0, 1, 0),
  (9905925, 9905924, 2910101, 1, 'ClassTypeGrid', 'Class types', 14701, 9907078, 0, 0, 0, 0, 1, 0),
  (9905932, 9905931, 2910101, 1, 'HostGrid', 'Plugin hosts', 14701, 9907079, 0, 0, 0, 0, 1, 0),
  (9905937, 9905931, 2910101, 6, 'btnRecompile', null, 9905060, 0, 0, 9907080, 0, 0, 1, 0),
  (9905939, 9905938, 2910101, 1, 'AppGrid', 'Apps', 14701, 9907081, 0, 0, 0, 0, 1, 0),
  (9905947, 9905938, 2910101, 9, 'btnInsert', null, 9905060, 0, 0, 9907082, 0, 0, 1, 0),
  (9905949, 9905948, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9905950, 9905948, 9905949, 2, 'App_ID', null, 2910022, 9907089, 9905457, 0, 0, 0, 1, 0),
  (9905951, 9905948, 9905949, 3, 'App_Name', null, 2910022, 9907089, 9905727, 0, 0, 0, 1, 0),
  (9905952, 9905948, 9905949, 4, 'App_Title', null, 2910022, 9907089, 9905459, 0, 0, 0, 1, 0),
  (9905953, 9905948, 9905949, 5, 'btnConfirm', null, 9905060, 0, 0, 9905760, 0, 0, 1, 0),
  (9905955, 9905954, 2910101, 1, 'App_Name', null, 2910022, 9907083, 9905726, 0, 0, 0, 1, 0),
  (9905956, 9905954, 2910101, 2, 'App_Title', null, 2910022, 9907083, 9905448, 0, 0, 0, 1, 0),
  (9905957, 9905954, 2910101, 3, 'ClientDll_ID', null, 2910022, 9907083, 9905449, 0, 0, 0, 1, 0),
  (9905958, 9905954, 2910101, 4, 'ServerDll_ID', null, 2910022, 9907083, 9905450, 0, 0, 0, 1, 0),
  (9905959, 9905954, 2910101, 5, 'WorkbenchForm_ID', null, 2910022, 9907083, 9905452, 0, 0, 0, 1, 0),
  (9905960, 9905954, 2910101, 6, 'MainMenuForm_ID', null, 2910022, 9907083, 9905453, 0, 0, 0, 1, 0),
  (9905961, 9905954, 2910101, 7, 'AssemblyGrid', 'Assemblies', 14701, 9907084, 0, 0, 0, 0, 1, 0),
  (9905970, 9905969, 2910101, 1, 'AssemblyGrid', 'Assemblies', 14701, 9907091, 0, 0, 0, 0, 1, 0),
  (9905979, 9905969, 2910101, 10, 'ClassGrid', 'Classes', 14701, 9907092, 0, 0, 0, 0, 1, 0),
  (9905983, 9905969, 2910101, 14, 'btnDeployOne', null, 9905060, 0, 0, 9907096, 0, 0, 1, 0),
  (9905984, 9905969, 2910101, 15, 'btnDeployAll', null, 9905060, 0, 0, 9907095, 0, 0, 1, 0),
  (9905985, 9905969, 2910101, 16, 'btnCompileImage', null, 9905060, 0, 0, 9907097, 0, 0, 1, 0),
  (9905987, 9905986, 2910101, 1, 'ImageGrid', 'Compiled images', 14701, 9907099, 0, 0, 0, 0, 1, 0),
  (9905994, 9905993, 2910101, 1, 'IsDesigning', null, 2910022, 9907100, 9905482, 0, 0, 0, 1, 0),
  (9905995, 9905993, 2910101, 2, 'DBVersion', null, 2910022, 9907100, 9905483, 0, 0, 0, 1, 0),
  (9905996, 9905993, 2910101, 3, 'btnDeploy', null, 9905060, 0, 0, 9907101, 0, 0, 1, 0),
  (9905997, 9905993, 2910101, 4, 'btnDownload', null, 9905060, 0, 0, 9907102, 0, 0, 1, 0),
  (9905999, 9905998, 2910101, 1, 'DocumentGrid', 'Documents', 14701, 9907104, 0, 0, 0, 0, 1, 0),
  (9906004, 9906003, 2910101, 1, 'DocumentGrid', 'Documents', 14701, 9907106, 0, 0, 0, 0, 1, 0),
  (9906008, 98024, 2910101, 1, 'TicketGrid', 'Tickets', 14701, 9907107, 0, 0, 0, 0, 1, 0),
  (9906017, 98024, 2910101, 10, 'Content', null, 2910022, 9907107, 9905503, 0, 0, 0, 1, 0),
  (9906018, 98024, 2910101, 11, 'DetailGrid', 'Passed on', 14701, 9907108, 0, 0, 0, 0, 1, 0),
  (9906024, 98024, 2910101, 17, 'btnPassTicket', null, 9905060, 0, 0, 9907110, 0, 0, 1, 0),
  (9906026, 9906025, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9906027, 9906025, 9906026, 2, 'ToUser_ID', null, 2910022, 9907112, 9905525, 0, 0, 0, 1, 0),
  (9906028, 9906025, 9906026, 3, 'User_Name', null, 2910022, 9907112, 9905526, 0, 0, 0, 1, 0),
  (9906029, 9906025, 9906026, 4, 'Content', null, 2910022, 9907112, 9905528, 0, 0, 0, 1, 0),
  (9906030, 9906025, 9906026, 5, 'btnConfirm', null, 9905060, 0, 0, 9907113, 0, 0, 1, 0),
  (9906032, 9906031, 2910101, 1, 'UserGrid', 'Developers', 14701, 9907114, 0, 0, 0, 0, 1, 0),
  (9906036, 9906031, 2910101, 5, 'RespGrid', 'Responsibilities', 14701, 9907115, 0, 0, 0, 0, 1, 0),
  (9906039, 9906031, 2910101, 8, 'btnInjectUser', null, 9905060, 0, 0, 9907116, 0, 0, 1, 0),
  (9906041, 9906040, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9906042, 9906040, 9906041, 2, 'ExportFileName', null, 2910022, 9907117, 9905547, 0, 0, 0, 1, 0),
  (9906043, 9906040, 9906041, 3, 'DataExportOption', null, 2910022, 9907117, 9905548, 0, 0, 0, 1, 0),
  (9906044, 9906040, 9906041, 4, 'ExportRecRange', null, 2910022, 9907117, 9905549, 0, 0, 0, 1, 0),
  (9906045, 9906040, 9906041, 5, 'ExportStyle', null, 2910022, 9907117, 9905550, 0, 0, 0, 1, 0),
  (9906046, 9906040, 9906041, 6, 'TableGrid', 'Tables', 14701, 9907118, 0, 0, 0, 0, 1, 0),
  (9906049, 9906040, 9906041, 9, 'FieldGrid', 'Fields', 14701, 9907119, 0, 0, 0, 0, 1, 0),
  (9906053, 9906040, 9906041, 13, 'btnConfirm', null, 9905060, 0, 0, 9907121, 0, 0, 1, 0),
  (9906055, 9906054, 2910101, 1, 'CacheGrid', 'Caches', 14701, 9900009, 0, 0, 0, 0, 1, 0),
  (9906062, 9906054, 2910101, 8, 'btnGetCacheInfo', null, 9905060, 0, 0, 9900010, 0, 0, 1, 0),
  (9906063, 9906054, 2910101, 9, 'btnRemoveSelected', null, 9905060, 0, 0, 9900012, 0, 0, 1, 0),
  (9906064, 9906054, 2910101, 10, 'btnRemoveAllCache', null, 9905060, 0, 0, 9900011, 0, 0, 1, 0),
  (9906066, 9906065, 2910101, 1, 'CacheGrid', 'Caches', 14701, 9907122, 0, 0, 0, 0, 1, 0),
  (9906073, 9906065, 2910101, 8, 'btnGetCacheInfo', null, 9905060, 0, 0, 9907123, 0, 0, 1, 0),
  (9906074, 9906065, 2910101, 9, 'btnRemoveAllCache', null, 9905060, 0, 0, 9907124, 0, 0, 1, 0),
  (9906076, 9906075, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9906077, 9906075, 9906076, 2, 'TableGrid', 'Tables', 14701, 9907125, 0, 0, 0, 0, 1, 0),
  (9906079, 9906075, 9906076, 4, 'FieldGrid', 'Conditions', 14701, 9907126, 0, 0, 0, 0, 1, 0),
  (9906084, 9906075, 9906076, 9, 'OrderFieldGrid', 'Fields', 14701, 9907127, 0, 0, 0, 0, 1, 0),
  (9906086, 9906075, 9906076, 11, 'btnAdd', null, 9905060, 0, 0, 9907131, 0, 0, 1, 0),
  (9906087, 9906075, 9906076, 12, 'btnRemove', null, 9905060, 0, 0, 9907132, 0, 0, 1, 0),
  (9906088, 9906075, 9906076, 13, 'btnQueryUp', null, 9905060, 0, 0, 9907133, 0, 0, 1, 0),
  (9906089, 9906075, 9906076, 14, 'btnQueryDown', null, 9905060, 0, 0, 9907134, 0, 0, 1, 0),
  (9906090, 9906075, 9906076, 15, 'OrderGrid', 'Order', 14701, 9907128, 0, 0, 0, 0, 1, 0),
  (9906093, 9906075, 9906076, 18, 'btnup', null, 9905060, 0, 0, 9907135, 0, 0, 1, 0),
  (9906094, 9906075, 9906076, 19, 'btnDown', null, 9905060, 0, 0, 9907136, 0, 0, 1, 0),
  (9906095, 9906075, 9906076, 20, 'btnClear', null, 9905060, 0, 0, 9907137, 0, 0, 1, 0),
  (9906096, 9906075, 9906076, 21, 'btnSave', null, 9905060, 0, 0, 9907138, 0, 0, 1, 0),
  (9906097, 9906075, 9906076, 22, 'btnLoad', null, 9905060, 0, 0, 9907140, 0, 0, 1, 0),
  (9906098, 9906075, 9906076, 23, 'btnOK', null, 9905060, 0, 0, 9907139, 0, 0, 1, 0),
  (9906100, 9906099, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9906101, 9906099, 9906100, 2, 'QBEGrid', 'Saved queries', 14701, 9907141, 0, 0, 0, 0, 1, 0),
  (9906104, 9906099, 9906100, 5, 'btnAddNew', null, 9905060, 0, 0, 9907147, 0, 0, 1, 0),
  (9906105, 9906099, 9906100, 6, 'btnSave', null, 9905060, 0, 0, 9907143, 0, 0, 1, 0),
  (9906106, 9906099, 9906100, 7, 'btnRemoveCurrent', null, 9905060, 0, 0, 9907145, 0, 0, 1, 0),
  (9906107, 9906099, 9906100, 8, 'btnRemoveAll', null, 9905060, 0, 0, 9907144, 0, 0, 1, 0),
  (9906108, 9906099, 9906100, 9, 'btnLoad', null, 9905060, 0, 0, 9907146, 0, 0, 1, 0),
  (9906110, 9906109, 2910101, 1, 'FieldGrid', 'Translated fields', 14701, 9907152, 0, 0, 0, 0, 1, 0),
  (9906113, 9906109, 2910101, 4, 'ValueGrid', 'Values', 14701, 9907153, 0, 0, 0, 0, 1, 0),
  (9906118, 9906109, 2910101, 9, 'btnmdCultureField_LoadValue', null, 9905060, 0, 0, 9907156, 0, 0, 1, 0),
  (9906119, 9906109, 2910101, 10, 'btnmdCultureField_SaveValue', null, 9905060, 0, 0, 9907155, 0, 0, 1, 0),
  (9906121, 9906120, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9906122, 9906120, 9906121, 2, 'Culture_ID', null, 2910022, 9907157, 9905644, 0, 0, 0, 1, 0),
  (9906123, 9906120, 9906121, 3, 'CultureField_ID', null, 2910022, 9907157, 9905645, 0, 0, 0, 1, 0),
  (9906124, 9906120, 9906121, 4, 'btnConfirm', null, 9905060, 0, 0, 9907158, 0, 0, 1, 0),
  (9906126, 9906125, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9906127, 9906125, 9906126, 2, 'Culture_ID', null, 2910022, 9907159, 9905644, 0, 0, 0, 1, 0),
  (9906128, 9906125, 9906126, 3, 'CultureField_ID', null, 2910022, 9907159, 9905645, 0, 0, 0, 1, 0),
  (9906129, 9906125, 9906126, 4, 'btnConfirm', null, 9905060, 0, 0, 9907160, 0, 0, 1, 0),
  (9906131, 9906130, 2910101, 1, 'btnIDServer', null, 9905060, 0, 0, 9907163, 0, 0, 1, 0),
  (9906133, 9906132, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9906134, 9906132, 9906133, 2, 'IDGrid', 'Next ids', 14701, 9907168, 0, 0, 0, 0, 1, 0),
  (9906138, 9906137, 2910101, 1, 'RecGrid', 'Saved records', 14701, 9907148, 0, 0, 0, 0, 1, 0),
  (9906144, 9906137, 2910101, 7, 'btnUse', null, 9905060, 0, 0, 9907149, 0, 0, 1, 0),
  (9906146, 9906145, 2910101, 1, 'CReportGrid', 'Report templates', 14701, 9907170, 0, 0, 0, 0, 1, 0),
  (9906150, 9906170, 2910102, 1, 'MainGridControl', 'Entities', 14701, 9905762, 0, 0, 0, 0, 1, 1),
  (9906153, 9906171, 2910102, 1, 'MainGridControl', 'Atoms', 14701, 9905764, 0, 0, 0, 0, 1, 1),
  (9906156, 9906172, 2910102, 1, 'MainGridControl', 'Developers', 14701, 9905766, 0, 0, 0, 0, 1, 1),
  (9906159, 9906173, 2910102, 1, 'MainGridControl', 'Assemblies', 14701, 9905768, 0, 0, 0, 0, 1, 1),
  (9906161, 9906174, 2910102, 1, 'MainGridControl', 'Plugin hosts', 14701, 9905770, 0, 0, 0, 0, 1, 1),
  (9906165, 9906175, 2910102, 1, 'MainGridControl', 'Model objects', 14701, 9905772, 0, 0, 0, 0, 1, 1),
  (9906168, 9906176, 2910102, 1, 'MainGridControl', 'Control types', 14701, 9905774, 0, 0, 0, 0, 1, 1);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown) values
  (9908013, 9908000, 9908012, 1, 'Insert', 9905061, 9907001, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9908014, 9908000, 9908012, 2, 'Form_Edit', 9905061, 9907006, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9908015, 9908000, 9908012, 3, 'Duplicate', 9905061, 9907002, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9908016, 9908000, 9908012, 4, 'Form_Open', 9905061, 9907003, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9908017, 9908000, 9908012, 5, 'Form_Menu', 9905061, 9907005, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown) values
  (9908012, 9908000, 2910401, 21, 'FunctionMenu', 'Forms', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0);
-- the designer's main menu: its entries, and the main menu form in the designer's workbench
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (9906900, 0, 9, 21, 'Group21', 'Forms and menus', 0, 0, 0, 1),
  (9906901, 9906900, 9, 2101, 'mdForm.List', 'Forms', 9908000, 0, 0, 1),
  (9905728, 9906900, 9, 2102, 'mdControlType.Edit', 'Control types', 9905783, 0, 0, 1),
  (9905729, 9906900, 9, 2103, 'mdCommandType.Edit', 'Command types', 9905800, 0, 0, 1),
  (9905730, 9906900, 9, 2104, 'mdCommand.List', 'Commands', 9905807, 0, 0, 1),
  (9905731, 9906900, 9, 2105, 'mdControl.List', 'Controls', 9905816, 0, 0, 1),
  (9905732, 9906900, 9, 2106, 'mdMenu.Edit', 'Menus', 9908070, 0, 0, 1),
  (9905733, 9906900, 9, 2107, 'mdIcon.Edit', 'Icons', 9905825, 0, 0, 1),
  (9905734, 9906900, 9, 2108, 'mdImage.Edit', 'Images', 9905835, 0, 0, 1),
  (9905735, 0, 9, 22, 'Group22', 'Plug-ins', 0, 0, 0, 1),
  (9905736, 9905735, 9, 2201, 'mdPluginType.Edit', 'Plugin types', 9905843, 0, 0, 1),
  (9905737, 9905735, 9, 2202, 'mdPluginParamType.Edit', 'Parameter types', 9905862, 0, 0, 1),
  (9905738, 9905735, 9, 2203, 'mdPlugin.Edit', 'Plugins', 9905894, 0, 0, 1),
  (9905739, 9905735, 9, 2204, 'mdPartialCode.Box', 'Partial code', 9905907, 0, 0, 1),
  (9905740, 9905735, 9, 2205, 'mdSupportPluginSocket', 'Plugin hosts', 9905931, 0, 0, 1),
  (9905741, 9905735, 9, 2206, 'mdClass.Edit', 'Classes', 9905914, 0, 0, 1),
  (9905742, 9905735, 9, 2207, 'mdClassType.Edit', 'Class types', 9905924, 0, 0, 1),
  (9905743, 0, 9, 23, 'Group23', 'Apps', 0, 0, 0, 1),
  (9905744, 9905743, 9, 2301, 'mdApp.List', 'Apps', 9905938, 0, 0, 1),
  (9905745, 9905743, 9, 2302, 'mdAssembly.Edit', 'Assemblies', 9905969, 0, 0, 1),
  (9905746, 9905743, 9, 2303, 'mdAssemblyImage.List', 'Compiled images', 9905986, 0, 0, 1),
  (9905747, 9905743, 9, 2304, 'mdDeploy', 'Deploy', 9905993, 0, 0, 1),
  (9905748, 9905743, 9, 2305, 'mdDocument.Edit', 'Documents', 9906003, 0, 0, 1),
  (9905749, 9905743, 9, 2306, 'mdTicket.Edit', 'Tickets', 98024, 0, 0, 1),
  (9905750, 9905743, 9, 2307, 'mdUser.Edit', 'Developers', 9906031, 0, 0, 1),
  (9905751, 0, 9, 24, 'Group24', 'Tools', 0, 0, 0, 1),
  (9905752, 9905751, 9, 2401, 'mdCacheManage_Client', 'Client caches', 9906054, 0, 0, 1),
  (9905753, 9905751, 9, 2402, 'mdCacheManage_Server', 'Server caches', 9906065, 0, 0, 1),
  (9905754, 9905751, 9, 2403, 'mdCultureTranslate', 'Translation', 9906109, 0, 0, 1),
  (9905755, 9905751, 9, 2404, 'mdInnerTool', 'Inner tools', 9906130, 0, 0, 1),
  (9905756, 9905751, 9, 2405, 'mymda_RecSaving_Edit', 'Saved records', 9906137, 0, 0, 1),
  (9905757, 9905751, 9, 2406, 'mdCReport', 'Report templates', 9906145, 0, 0, 1);
update mdApp set MainMenuForm_ID = 9908064 where App_ID = 9;
-- the server behaviour of the designer's functions: a plugin on each server function whose expression calls the partial code of its
-- entity (compiled into the designer's server library)
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9905052, 9907025, 'Duplicate the form', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9905045, 9907023, 'Add the form', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9905049, 9905760, 'Add the app', 13, 1, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9905053, 9905052, 9905022, 'Duplicate(e)', 0, 0, 0, 0, 0),
  (9905044, 9905052, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9905046, 9905045, 9905022, 'AddForm(e)', 0, 0, 0, 0, 0),
  (9905047, 9905045, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9905056, 9905049, 9905022, 'AddApp(e)', 0, 0, 0, 0, 0),
  (9905054, 9905049, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0);
insert into mdPartialCode (PartialCode_ID, Owner_ID, MDClass_Code, IsForClient, CodeText, IsActive) values
  (9905055, 352422, 12, 0, '// a copy of the form FromForm_ID under the id Form_ID that the box took (the form editor opens on it), name and path, with its controls and commands under new ids
private bool Duplicate(FunctionContext e)
{
    int from = e["FromForm_ID"].AsInt;
    int form = e["Form_ID"].AsInt;
    using (TConnection db = ConnectionService.GetConnection(1))
    {
        DataRow row = DBHelper.ExecuteTable(db, "select * from mdForm where Form_ID = {0}", from).Rows[0];
        row["Form_ID"] = form;
        row["Form_Name"] = e["Form_Name"].AsString;
        if (!e["Form_Title"].IsNull)
            row["Form_Title"] = e["Form_Title"].AsString;
        row["Path_ID"] = e["Path_ID"].AsInt;
        Insert(db, "mdForm", row);
        CopyItems(db, "mdControl", "Control_ID", from, form);
        CopyItems(db, "mdCommand", "Command_ID", from, form);
    }
    DBCacheService.SetStale(new string[] { "mdForm", "mdControl", "mdCommand" });
    e.SetValue("Form_ID", ParamDirection.Output, form);
    return false;
}

// the controls or commands of a form copied to another, their references to each other following the new ids
private static void CopyItems(TConnection db, string table, string key, int from, int form)
{
    DataTable items = DBHelper.ExecuteTable(db, "select * from " + table + " where Form_ID = {0}", from);
    Dictionary<int, int> ids = new Dictionary<int, int>();
    foreach (DataRow item in items.Rows)
        ids[TConvert.ToInt(item[key])] = IDServer.GetNextID(1);
    foreach (DataRow item in items.Rows)
    {
        item["Form_ID"] = form;
        foreach (string field in new string[] { key, "Parent_ID", "LinkCommand_ID" })
            if (items.Columns.Contains(field) && ids.ContainsKey(TConvert.ToInt(item[field])))
                item[field] = ids[TConvert.ToInt(item[field])];
        Insert(db, table, item);
    }
}

private static void Insert(TConnection db, string table, DataRow row)
{
    List<string> names = new List<string>();
    List<string> marks = new List<string>();
    List<object> values = new List<object>();
    foreach (DataColumn column in row.Table.Columns)
        if (column.ColumnName != "Timestamp" && row[column] != DBNull.Value)
        {
            marks.Add("{" + names.Count + "}");
            names.Add(column.ColumnName);
            values.Add(row[column]);
        }
    DBHelper.ExecuteNonQuery(db, "insert into " + table + " (" + string.Join(", ", names.ToArray()) + ") values (" + string.Join(", ", marks.ToArray()) + ")", values.ToArray());
}', 1),
  (9905048, 129077, 12, 0, '// a new form of the entity Entity_ID (in the entity''s app) under the id Form_ID that the box took (the form editor opens on it)
private bool AddForm(FunctionContext e)
{
    int form = e["Form_ID"].AsInt;
    using (TConnection db = ConnectionService.GetConnection(1))
        DBHelper.ExecuteNonQuery(db, "insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) "
            + "select {0}, {1}, {2}, Entity_ID, App_ID, {3}, {4}, 0, 0, 0, 0, 0, 0, {5} from mdEntity where Entity_ID = {6}",
            form, e["Form_Name"].AsString, e["Form_Title"].AsString, e["Path_ID"].AsInt, e["Ancestor_ID"].AsInt, e["OpenStyle_Code"].AsInt, e["Entity_ID"].AsInt);
    DBCacheService.SetStale(new string[] { "mdForm" });
    e.SetValue("Form_ID", ParamDirection.Output, form);
    return false;
}', 1),
  (9905057, 9907088, 12, 0, '// a new app under the id App_ID that the box took
private bool AddApp(FunctionContext e)
{
    using (TConnection db = ConnectionService.GetConnection(1))
        DBHelper.ExecuteNonQuery(db, "insert into mdApp (App_ID, App_Name, App_Title, ClientDll_ID, ServerDll_ID, CommDll_ID, WorkbenchForm_ID, MainMenuForm_ID) values ({0}, {1}, {2}, 0, 0, 0, 0, 0)",
            e["App_ID"].AsInt, e["App_Name"].AsString, e["App_Title"].AsString);
    DBCacheService.SetStale(new string[] { "mdApp" });
    return false;
}', 1);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (77608, 7, 'mdForm_Edit', 0, 0, 9, 43035),
  (128919, 7, 'mdForm_Add', 0, 0, 9, 43081),
  (77564, 7, 'mdControl_Edit', 0, 0, 9, 43014),
  (157074, 7, 'mdControl_List', 0, 0, 9, 43086),
  (116939, 7, 'mdCommand_Edit', 0, 0, 9, 43075),
  (192768, 7, 'mdCommand_List', 0, 0, 9, 43150),
  (196164, 12, 'mdForm_Edit_Base', 0, 0, 9, 44380),
  (167282, 12, 'mdForm_List', 0, 0, 9, 44345),
  (16290, 12, 'mdForm_Edit', 0, 0, 9, 44305),
  (129077, 12, 'mdForm_Add', 0, 0, 9, 44330),
  (352422, 12, 'mdForm_Dup', 0, 0, 9, 44422),
  (171496, 7, 'mdControlType_Edit', 0, 0, 9, 43110),
  (77566, 7, 'mdControlContainRule', 0, 0, 9, 43016),
  (77565, 7, 'mdControlAtomRule_ControlType', 0, 0, 9, 43015),
  (207284, 7, 'mdControlAtomRule', 0, 0, 9, 43155),
  (125305, 7, 'mdCommandType_Edit', 0, 0, 9, 43078),
  (77635, 7, 'mdMenu', 0, 0, 9, 43047),
  (171478, 12, 'mdControlType_Edit', 0, 0, 9, 44352),
  (171075, 12, 'mdMenu_Edit', 0, 0, 9, 44351),
  (185752, 12, 'mdMainMenu', 0, 0, 9, 44363),
  (176546, 7, 'mdImage', 0, 0, 9, 43117),
  (16299, 12, 'mdIcon_Edit', 0, 0, 9, 44307),
  (176552, 12, 'mdImage_Edit', 0, 0, 9, 44354),
  (77664, 7, 'mdPluginTypeParam', 0, 0, 9, 43059),
  (77660, 7, 'mdPluginParamType_Edit', 0, 0, 9, 43057),
  (77656, 7, 'mdPlugin_Edit', 0, 0, 9, 43055),
  (77659, 7, 'mdPluginParam_Edit', 0, 0, 9, 43056),
  (305871, 7, 'mdPluginParam_List', 0, 0, 9, 43184),
  (174186, 7, 'mdPartialCode_Edit', 0, 0, 9, 43114),
  (174948, 7, 'mdPartialCode_Plugin', 0, 0, 9, 43116),
  (333202, 7, 'mdClass_Edit', 0, 0, 9, 43206),
  (77563, 7, 'mdClassType_Edit', 0, 0, 9, 43013),
  (16325, 12, 'mdPluginType_Edit', 0, 0, 9, 44315),
  (16319, 12, 'mdPlugin_Edit', 0, 0, 9, 44313),
  (175119, 12, 'mdPartialCode_Edit', 0, 0, 9, 44353),
  (333226, 12, 'mdClass_Base', 0, 0, 9, 44419),
  (223734, 12, 'mdClass_Edit', 0, 0, 9, 44385),
  (2014555, 12, 'mdSupportPluginSocket', 0, 0, 9, 44427),
  (77639, 7, 'mdApp_Edit', 0, 0, 9, 43048),
  (119531, 7, 'mdApp_AddBox', 0, 0, 9, 43076),
  (77542, 7, 'mdAssembly_Edit', 0, 0, 9, 43009),
  (77543, 7, 'mdAssemblyImage', 0, 0, 9, 43010),
  (300058, 7, 'mdDocument', 0, 0, 9, 43183),
  (298496, 7, 'mdDocument_Edit', 0, 0, 9, 43181),
  (16310, 12, 'mdApp', 0, 0, 9, 44310),
  (333224, 12, 'mdApp.Edit', 0, 0, 9, 44418),
  (16242, 12, 'mdAssembly_Edit', 0, 0, 9, 44292),
  (16266, 12, 'mdDeploy', 0, 0, 9, 44298),
  (77691, 7, 'mdTicket_Edit', 0, 0, 9, 43068),
  (77692, 7, 'mdTicketProcess', 0, 0, 9, 43069),
  (333222, 7, 'mdTicketProcess_Add', 0, 0, 9, 43208),
  (77677, 7, 'mdResp', 0, 0, 9, 43064),
  (16349, 12, 'mdTicket', 0, 0, 9, 44317),
  (16350, 12, 'mdTicketProcess_Add', 0, 0, 9, 44318),
  (190040, 12, 'mdUser_Edit', 0, 0, 9, 44372),
  (296358, 7, 'mdDataExport_Cond', 0, 0, 9, 43178),
  (77672, 7, 'mdQueryTableField', 0, 0, 9, 43062),
  (329669, 7, 'mymda_RecSaving_Edit', 0, 0, 9, 43201),
  (77568, 7, 'mdCReport', 0, 0, 9, 43018),
  (296384, 12, 'mdDataExporter', 0, 0, 9, 44398),
  (281257, 12, 'mdCacheManage_Server', 0, 0, 9, 44391),
  (16330, 12, 'mdQueryTable', 0, 0, 9, 44316),
  (124467, 12, 'mymda_QBE', 0, 0, 9, 44328),
  (329331, 12, 'mymda_RecSaving_Edit', 0, 0, 9, 44415),
  (16287, 12, 'mdCultureTranslate', 0, 0, 9, 44304),
  (183117, 12, 'mdCultureField_LoadValue', 0, 0, 9, 44359),
  (183241, 12, 'mdCultureField_SaveValue', 0, 0, 9, 44360),
  (16276, 12, 'mymda_AppEnv', 0, 0, 9, 44301),
  (315884, 16, 'mdCommand_Helps', 0, 0, 9, 42966),
  (117687, 16, 'mdPlugin.Box', 0, 0, 9, 42877),
  (345959, 16, 'mdPlugin.Box_1', 0, 0, 9, 42985),
  (98024, 16, 'mdTicket.Edit', 0, 0, 9, 42846);
-- the designer's entities, their functions and its tables as the owners of plugins (mdObject: an object and the socket host it belongs to)
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive)
  select Entity_ID, Entity_ID, Entity_Name, Entity_Name, 0, App_ID, 1 from mdEntity where Entity_ID in (select Obj_ID from mdPluginHost where App_ID = 9)
  union all select f.Function_ID, e.Entity_ID, f.Function_Name, e.Entity_Name, f.Function_No, e.App_ID, 1 from mdFunction f join mdEntity e on e.Entity_ID = f.Entity_ID
  where e.Entity_ID in (select Obj_ID from mdPluginHost where App_ID = 9)
  union all select Table_ID, Table_ID, Table_Name, Table_Name, 0, App_ID, 1 from mdTable where Table_ID in (select Obj_ID from mdPluginHost where App_ID = 9 and MDClass_Code = 7);
-- ==== end of the designer, part 2 ====
-- ==== reports: the screens that ChildFormBase's report items open, rows 2904001-2904999 ====
-- Data -> Report manager opens mdReportFmt_Box over mdReportFmt_Edit (the form and its formats; buttons design a new format
-- or the chosen one); Data -> Report formats opens mdReportFmt_Prefer (164685, seeded with the support screens)
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (2904001, 'mdReportFmt_Box', 'Report formats', 293294, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2904011, 2904001, 2910101, 1, 'GridReportFmt', 'Report formats', 14701, 2902316, 0, 0, 0, 0, 1, 0),
  (2904012, 2904001, 2904011, 1, null, null, 2910022, 2902316, 293281, 0, 0, 0, 1, 0),
  (2904013, 2904001, 2904011, 2, null, null, 2910022, 2902316, 293283, 0, 0, 0, 1, 0),
  (2904014, 2904001, 2904011, 3, null, null, 2910022, 2902316, 293288, 0, 0, 0, 1, 0),
  (2904015, 2904001, 2910101, 2, 'btnDesignNew', null, 9905060, 0, 0, 2902406, 0, 0, 1, 0),
  (2904016, 2904001, 2910101, 3, 'btnDesign', null, 9905060, 0, 0, 2902407, 0, 0, 1, 0);
-- ==== end of reports ====
-- ==== form views: the form that FormviewManager builds to keep, list and load the grid layouts of a form
-- (mdFormView_Edit, whose sockets MDA.Support registers: entity 16294, form 91955), rows 2903500-2903999 ====
alter table mdFormView add FormView_Title nvarchar(200);
alter table mdFormView add Modified_Time datetime;
alter table mdFormView add FormatSize int;
alter table mdFormView add IsNative bit;
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, SelectExpr) values
  (2903501, 2900051, 5, 'FormView_Title', 'View', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'FormView_Title', null),
  (2903502, 2900051, 6, 'Modified_Time', 'Modified', 0, 20, 8, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Modified_Time', null),
  (2903503, 2900051, 7, 'FormatSize', 'Size', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'FormatSize', null),
  (2903504, 2900051, 8, 'IsNative', 'Built in', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNative', null),
  (2903505, 2900051, 9, 'IsPrefer', 'Preferred', 1, 21, 1, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, '0');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16294, 'mdFormView_Edit', 'Form views', 2903511, 0, 3, 0, 0, 302, 301, 0, 0, 45849);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (2903511, 16294, 2900051, 'mdFormView', 'Form views', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (2903541, 16294, 1, 'Assign', 'Assign to roles', 2902201, 2903511, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1),
  (2903542, 16294, 2, 'Add', 'Add', 2902201, 2903511, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (91955, 'mdFormView_Edit', 'Form views', 16294, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, 45595);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (16294, 12, 'mdFormView_Edit', 0, 0, 3, 45849), (91955, 16, 'mdFormView_Edit', 0, 0, 3, 45595);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2903521, 91955, 2910101, 1, 'C__16735', 'Form views', 14701, 2903511, 0, 0, 0, 0, 1, 0),
  (2903522, 91955, 2903521, 1, null, null, 2910022, 2903511, 2903505, 0, 0, 0, 1, 0),
  (2903523, 91955, 2903521, 2, null, null, 2910022, 2903511, 2903501, 0, 0, 0, 1, 0),
  (2903524, 91955, 2903521, 3, null, null, 2910022, 2903511, 2903502, 0, 0, 0, 1, 0),
  (2903525, 91955, 2903521, 4, null, null, 2910022, 2903511, 2903504, 0, 0, 0, 1, 0);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (2903531, 91955, 2910401, 2, 'FormViewFuncs', 'View', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (2903532, 91955, 2903531, 1, 'LoadFormat', 'Load the view', 9905061, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0);
-- ==== end of form views ====
-- The query window's conditions name their entity table (mdQueryTable__EntityClient.DoQuery)
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (10901001, 77672, 9, 'ETable_Name', 'ETable Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_Name');
-- System > Parameters opens mdOption.Setting (MDMainOptionForm): its tree lists the option pages, menu
-- rows under 10901020 whose Form_ID names a page (MDChildOptionForm over the option entities); OK saves each page's entity
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values
  (10901002, 2900001, 1, 'MDMainOptionForm', 'Options'), (10901003, 2900001, 1, 'MDChildOptionForm', 'Option page');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (10901011, 'mdOption_Setting', 'Options', 10901012, 0, 3, 0, 0, 302, 301, 0, 0, null);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code, SqlWhere) values
  (10901012, 10901011, 77635, 'mdMenu', 'Option pages', 0, null, 1, 1, 1, 0, 0, 0, 0, 1, 0, 'Parent_ID = 10901020');
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (10901020, 0, 0, 91, 'Options', 'Options', 0, 0, 0, 1),
  (10901021, 10901020, 0, 9101, 'CompanyInfo', 'Company information', 10901032, 0, 0, 1),
  (10901022, 10901020, 0, 9102, 'SystemInfo', 'System information', 10901033, 0, 0, 1);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (10901031, 'mdOption.Setting', 'Options', 10901011, 3, 0, 0, 0, 10901002, 0, 0, 0, 0, 4, null),
  (10901032, 'mdOption.CompanyInfo', 'Company information', 107206, 3, 0, 0, 0, 10901003, 0, 0, 0, 0, 0, null),
  (10901033, 'mdOption.SystemInfo', 'System information', 107517, 3, 0, 0, 0, 10901003, 0, 0, 0, 0, 0, null);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (10901041, 10901031, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (10901042, 10901031, 10901041, 1, 'MainTreeList', 'Pages', 14702, 10901012, 0, 0, 0, 0, 1, 1),
  (10901043, 10901031, 10901042, 1, null, null, 2910022, 10901012, 9905282, 0, 0, 0, 1, 0),
  (10901051, 10901032, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (10901052, 10901032, 10901051, 1, 'CompanyName', null, 2910022, 2902721, 2902701, 0, 0, 0, 1, 0),
  (10901053, 10901032, 10901051, 2, 'Address', null, 2910022, 2902721, 2902702, 0, 0, 0, 1, 0),
  (10901054, 10901032, 10901051, 3, 'Phone', null, 2910022, 2902721, 2902703, 0, 0, 0, 1, 0),
  (10901061, 10901033, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (10901062, 10901033, 10901061, 1, 'SYS_Title', null, 2910022, 2902722, 2902711, 0, 0, 0, 1, 0),
  (10901063, 10901033, 10901061, 2, 'SYS_DateType', null, 2910022, 2902722, 2902712, 0, 0, 0, 1, 0);
-- The permissions of the roles (form 273191 of MDA.Support's socket: the roles, and the permissions in a
-- tree whose tick column IsAssign carries a tick to the children and the parents) and the option screens (company and system
-- information), with their entries in the support app's main menu; rows 2905001-2905999
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (273191, 'mymda_RolePermission_Edit', 'Permissions of the roles', 273189, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, 45603),
  (2905001, 'Option_CompanyInfo', 'Company information', 107206, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2905002, 'Option_SystemInfo', 'System information', 107517, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (273191, 16, 'mymda_RolePermission_Edit', 0, 0, 3, 45603);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2905011, 273191, 2910101, 1, 'RolesGrid', 'Roles', 14701, 2902308, 0, 0, 0, 0, 1, 0),
  (2905012, 273191, 2905011, 1, null, null, 2910022, 2902308, 2902033, 0, 0, 0, 1, 0),
  (2905013, 273191, 2905011, 2, null, null, 2910022, 2902308, 2902034, 0, 0, 0, 1, 0),
  (2905014, 273191, 2910101, 2, 'CheckTree', 'Permissions', 14702, 2902309, 0, 0, 0, 0, 1, 0),
  (2905015, 273191, 2905014, 1, 'IsAssign', null, 2910022, 2902309, 2902055, 0, 0, 0, 1, 0),
  (2905016, 273191, 2905014, 2, null, null, 2910022, 2902309, 2902054, 0, 0, 0, 1, 0),
  (2905021, 2905001, 2910101, 1, 'CompanyName', null, 2910022, 2902721, 2902701, 0, 0, 0, 1, 0),
  (2905022, 2905001, 2910101, 2, 'Address', null, 2910022, 2902721, 2902702, 0, 0, 0, 1, 0),
  (2905023, 2905001, 2910101, 3, 'Phone', null, 2910022, 2902721, 2902703, 0, 0, 0, 1, 0),
  (2905026, 2905002, 2910101, 1, 'SYS_Title', null, 2910022, 2902722, 2902711, 0, 0, 0, 1, 0),
  (2905027, 2905002, 2910101, 2, 'SYS_DateType', null, 2910022, 2902722, 2902712, 0, 0, 0, 1, 0),
  (2905028, 2905002, 2910101, 3, 'IconMaintain', null, 2910022, 2902722, 2902713, 0, 0, 0, 1, 0);
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (2905031, 2902990, 3, 9008, 'RolePermissions', 'Permissions of the roles', 273191, 0, 0, 1),
  (2905032, 2902990, 3, 9009, 'CompanyInfo', 'Company information', 2905001, 0, 0, 1),
  (2905033, 2902990, 3, 9010, 'SystemInfo', 'System information', 2905002, 0, 0, 1);
-- the support app starts in the default workbench with the main menu form, as MyApp
update mdApp set WorkbenchForm_ID = 82, MainMenuForm_ID = 9908064 where App_ID = 3;
-- ==== end of the permissions of the roles ====
-- The server caches of the designer (mdCacheManage_Server): its server functions list (CacheTable) and clear the caches
-- that the server keeps for all sections, by the partial code of the entity
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9911001, 9907123, 'List the server caches', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9911002, 9907124, 'Clear the server caches', 13, 1, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9911003, 9911001, 9905022, 'CacheInfo(e)', 0, 0, 0, 0, 0),
  (9911004, 9911001, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9911005, 9911002, 9905022, 'ClearCaches(e)', 0, 0, 0, 0, 0),
  (9911006, 9911002, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0);
insert into mdPartialCode (PartialCode_ID, Owner_ID, MDClass_Code, IsForClient, CodeText, IsActive) values
  (9911007, 281257, 12, 0, 'private bool CacheInfo(FunctionContext e)
{
    e.SetValue("CacheTable", ParamDirection.Output, MemCacheService.GetObject(true));
    return false;
}
private bool ClearCaches(FunctionContext e)
{
    MemCacheService.RemoveAll(true);
    return false;
}', 1);
-- the designer's function menu items (command type ButtonItem) show the title of the function they run
update mdCommand set Command_Title = (select Function_Title from mdFunction f where f.Function_ID = mdCommand.Function_ID)
  where CommandType_ID = 9905061 and Command_Title is null and Function_ID <> 0;
-- The report box's Assign button and the form it opens (a format's roles), so a new format reaches the preferred-format screen
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (2906001, 'mymdaRoleReportAssign', 'Roles of a report format', 293751, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, 45870);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (2906001, 16, 'mymdaRoleReportAssign', 0, 0, 3, 45870);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2906011, 2906001, 2910101, 1, 'GridRoles', 'Roles', 14701, 2902317, 0, 0, 0, 0, 1, 0),
  (2906012, 2906001, 2906011, 1, null, null, 2910022, 2902317, 2902036, 0, 0, 0, 1, 0),
  (2906013, 2906001, 2906011, 2, null, null, 2910022, 2902317, 2902034, 0, 0, 0, 1, 0),
  (2906014, 2904001, 2910101, 4, 'btnAssign', null, 9905060, 0, 0, 2902408, 0, 0, 1, 0);
-- A CheckBox control type (builder MDCheckBoxBuilder: MDRepositoryItemCheckEdit, whose cell editor
-- MDBaseCheckBox SimpleCheckedPlugin posts) for the tick columns of the grids that plugin drives
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values (2906015, 2900001, 3, 'MDCheckBoxBuilder', 'Check box');
insert into mdControlType (ControlType_ID, ControlType_Name, Ancestor_ID, App_ID, BuilderClass_ID, PluginLoader_ID, Icon_ID, IsContainer, CanShowField, CanShowFunction, CanShowTable, Command_ID, CommandForm_ID, DefaultSubControlType_ID) values
  (2906016, 'CheckBox', 0, 2, 2906015, 0, 0, 0, 1, 0, 0, 0, 0, 0);
update mdControl set ControlType_ID = 2906016 where Control_ID in (2902949, 2902953, 2903522, 2905015, 2906012);
-- The designer's paths (app 9), the roots of the path trees of its lists
insert into mdPath (Path_ID, Parent_ID, TopParent_ID, App_ID, Path_Name, Path_Title, Short_Name, Full_Name, Tree_No, TreeLevel, Leaf_Flag) values
  (9910001, 0, 9910001, 9, 'Model', 'Model', 'Model', 'Model', '01', 1, 0),
  (9910002, 9910001, 9910001, 9, 'Tables', 'Tables and fields', 'Tables', 'Model.Tables', '0101', 2, 1),
  (9910003, 9910001, 9910001, 9, 'Entities', 'Entities and functions', 'Entities', 'Model.Entities', '0102', 2, 1);
-- The new-app box's entity is the socket host of its partial code (AddApp) and of the plugin on its Confirm
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID) values (9907088, 12, 'mdApp_AddBox', 0, 0, 9);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive)
  select Entity_ID, Entity_ID, Entity_Name, Entity_Name, 0, App_ID, 1 from mdEntity where Entity_ID = 9907088
  union all select Function_ID, Entity_ID, Function_Name, 'mdApp_AddBox', Function_No, 9, 1 from mdFunction where Entity_ID = 9907088;
-- the list of apps goes over the app entity whose socket (mdApp.Edit, 333224) fills the new-app box with a row under a new App_ID
update mdForm set Entity_ID = 333224 where Form_ID = 9905938;
update mdControl set ETable_ID = 9907083 where Form_ID = 9905938 and ETable_ID = 9907081;
update mdControl set Function_ID = 9907085 where Control_ID = 9905947;
-- The order details keep their order in Seq_No, whose atom (283, the socket of Welroren.MDA.Codes) numbers
-- new rows and lets the row context menu's record move reorder them
insert into mdAtom (Atom_ID, Atom_Name, Atom_Title, FieldType_Code, StoreLen, DecLen, Ancestor_ID, IsActive, App_ID, Timestamp) values
  (283, 'Seq_No', 'Sequence no', 5, 4, 0, 0, 1, 2, 27986);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (10902001, 10000273, 8, 'Seq_No', 'No', 0, 283, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Seq_No');
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (10902002, 10000408, 10900306, 0, null, null, 2910022, 10900202, 10902001, 0, 0, 0, 1, 0);
-- The company logos in a grid on the company pages (the grid's default editor of a binary column shows
-- the picture; a double click runs the designer's ImagePlugIn: load, delete, edit); the date format is an enumeration (the designer's
-- seek on SYS_DateType opens the enum seek form of the field's enumeration), Gregorian unless set (an empty box fails the int binding)
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2907001, 10901032, 10901051, 4, 'Logos', 'Logos', 14701, 2902721, 0, 0, 0, 0, 1, 0),
  (2907002, 10901032, 2907001, 1, 'LOGO1', null, 2910022, 2902721, 2902704, 0, 0, 0, 1, 0),
  (2907003, 10901032, 2907001, 2, 'LOGO2', null, 2910022, 2902721, 2902705, 0, 0, 0, 1, 0),
  (2907004, 2905001, 2910101, 4, 'Logos', 'Logos', 14701, 2902721, 0, 0, 0, 0, 1, 0),
  (2907005, 2905001, 2907004, 1, 'LOGO1', null, 2910022, 2902721, 2902704, 0, 0, 0, 1, 0),
  (2907006, 2905001, 2907004, 2, 'LOGO2', null, 2910022, 2902721, 2902705, 0, 0, 0, 1, 0);
insert into mdEnum (Enum_ID, EnumGroup_ID, Enum_No, Enum_Title, EnumClass_ID, IsFlags, IsDynamic, IsAppend) values (2907011, 0, 'DateType', 'Date format', 0, 0, 0, 0);
insert into mdEnumItem (EnumItem_ID, Enum_ID, EnumItem_Code, EnumItem_Name, EnumItem_Title, IsActive, Icon_ID) values
  (2907012, 2907011, 1, 'Gregorian', 'Gregorian', 1, 0), (2907013, 2907011, 2, 'ROC', 'Republic of China years', 1, 0);
update mdField set Enum_ID = 2907011, DefaultValue = '1' where Field_ID = 2902712;
-- The designer's path help (mdPath_Help, the paths' tree whose path name opens the path) as an entry of its main menu
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (9914001, 9902370, 9, 1304, 'mdPath_Help', 'Path help', 9902318, 0, 0, 1);
-- its Edit button opens the chosen path in the form that a path's name opens (mdPath.Edit), the table's form
update mdTable set RefForm_ID = 9902291, Timestamp = 43225 where Table_ID = 2017223; -- its timestamp stays the one its socket registers
-- a new software version takes a new Guid as its key (GuidExpr, MDA.Base, as the key field's default)
insert into mdClass (Class_ID, Assembly_ID, ClassType_ID, ClassName, ClassTitle) values (9914002, 3, 0, 'GuidExpr', 'A new Guid');
update mdField set DefaultExpr_ID = 9914002 where Field_ID = 9901633;
-- The class types that the seeded classes name (RegisterClassType: Form, BizServer, ClientModule, Plugin), so that a
-- class of theirs compiles from the classes form
insert into mdClassType (ClassType_ID, ClassType_Name, ClassType_Title, InterfaceName, HandleClass_ID, DynamicDll_ID, Expr_Code) values
  (1, 'Form', 'Forms', null, 0, 0, 0),
  (2, 'BizServer', 'Entity servers', null, 0, 0, 0),
  (3, 'ClientModule', 'Client modules', null, 0, 0, 0),
  (11, 'Plugin', 'Plugins', null, 0, 0, 0);
-- the option values of the model's system section (TOption mdSys), whose DBVersion the deploy form shows
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9916001, 'Option_mdSys', 'Model system', null, 3, 10, 9, 0, 0, 0, 1, 0, 0);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9916002, 9916001, 1, 'DBVersion', 'Model version', 0, 18, 100, 0, 0, 1, 1, 1, 1, 0, 1, 1, 1, null);
-- Make a user (mdUser_Edit's server function InjectUser): the developer becomes a user of the current section, by the partial code
-- of the developers' entity; a user of the same number is kept and takes the developer's password
update mdFunction set Context_Code = 1 where Function_ID = 9907116;
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9916004, 9907116, 'Make a user', 13, 1, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9916005, 9916004, 9905022, 'InjectUser(e)', 0, 0, 0, 0, 0),
  (9916006, 9916004, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0);
insert into mdPartialCode (PartialCode_ID, Owner_ID, MDClass_Code, IsForClient, CodeText, IsActive) values
  (9916003, 190040, 12, 0, '// the developer as a user of the current section; a user of the same number is kept and takes the developer''s password
private bool InjectUser(FunctionContext e)
{
    int section = AppEnv.Current.Section.ID;
    using (TConnection db = ConnectionService.GetConnection(10))
    {
        object user = DBHelper.ExecuteScalar(db, "select User_ID from mymda_User where User_No = {0} and Section_ID = {1}", e["User_No"].AsString, section);
        if (user == null || user == DBNull.Value)
        {
            int id = IDServer.GetNextID(10);
            DBHelper.ExecuteNonQuery(db, "insert into mymda_User (User_ID, Section_ID, User_No, User_Name, IsActive) values ({0}, {1}, {2}, {3}, 1)",
                id, section, e["User_No"].AsString, e["User_Name"].AsString);
            DBHelper.ExecuteNonQuery(db, "insert into mymda_UserLogin (User_ID, Section_ID, Password, DefaultRole_ID) values ({0}, {1}, {2}, 0)",
                id, section, e["Password"].AsString);
        }
        else
            DBHelper.ExecuteNonQuery(db, "update mymda_UserLogin set Password = {0} where User_ID = {1} and Section_ID = {2}", e["Password"].AsString, user, section);
    }
    return false;
}', 1);
-- The form editor's button for the commands of the ancestor (Command_Inheriting_Set opens mdCommand_Helps, whose socket
-- ticks a command with its children: the commands are a tree with a tick column, after the columns of the command)
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9915001, 9908032, 2910101, 23, 'btnCommand_Inheriting_Set', 'Commands of the ancestor', 9905060, 0, 0, 9907019, 0, 0, 1, 0);
update mdControl set ControlType_ID = 14702 where Control_ID = 315943;
update mdControl set ControlType_ID = 2906016, Control_No = 9 where Control_ID = 9905777;
update mdControl set Control_No = 10 where Control_ID = 9905778;
-- the model's option of the culture that the translation's Load/Save the values boxes start with (TOption iModel_Option.Culture_ID)
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9915002, 'iModel_Option', 'Model options', null, 3, 10, 9, 0, 0, 0, 1, 0, 0);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9915003, 9915002, 1, 'Culture_ID', 'Culture', 0, 267, 4, 0, 0, 1, 1, 0, 1, 0, 1, 1, 1, null);
-- The form views' Assign (mdFormView_Edit) opens mdFormatAssign: the views with the roles that load each one
-- (mymda_FormViewAssign, read by FormviewManager); a role is picked from the roles' seek form
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (2908001, 'mdFormatAssign', 'Form views of the roles', 2908002, 0, 3, 0, 0, 302, 301, 0, 0, null),
  (2908031, 'mymda_Role_Help', 'Roles', 2908032, 0, 3, 0, 0, 302, 301, 0, 0, null);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (2908002, 2908001, 2900051, 'mdFormView', 'Form views', 0, null, 1, 1, 1, 0, 0, 0, 1, 1, 0),
  (2908003, 2908001, 2900071, 'mymda_FormViewAssign', 'Roles of the view', 2908002, 'FormView_ID=FormView_ID,Form_ID=Form_ID', 2, 0, 1, 1, 1, 1, 1, 0, 0),
  (2908032, 2908031, 2902030, 'mymda_Role_Help', 'Roles', 0, null, 1, 1, 1, 0, 0, 0, 1, 1, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (2908010, 'mdFormatAssign', 'Form views of the roles', 2908001, 3, 0, 51, 0, 0, 0, 0, 0, 0, 1, null),
  (2908030, 'mymda_Role_Help', 'Roles', 2908031, 3, 0, 52, 0, 0, 0, 0, 0, 0, 4, null);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2908011, 2908010, 2910101, 1, 'GridViews', 'Form views', 14701, 2908002, 0, 0, 0, 0, 1, 0),
  (2908012, 2908010, 2908011, 1, null, null, 2910022, 2908002, 2903501, 0, 0, 0, 1, 0),
  (2908013, 2908010, 2908011, 2, null, null, 2910022, 2908002, 2903502, 0, 0, 0, 1, 0),
  (2908014, 2908010, 2910101, 2, 'GridRoles', 'Roles', 14701, 2908003, 0, 0, 0, 0, 1, 0),
  (2908015, 2908010, 2908014, 1, null, null, 2910022, 2908003, 2900073, 0, 0, 0, 1, 0),
  (2908033, 2908030, 2910102, 2, 'MainGridControl', 'Roles', 14701, 2908032, 0, 0, 0, 0, 1, 1),
  (2908034, 2908030, 2908033, 1, null, null, 2910022, 2908032, 2902033, 0, 0, 0, 1, 0),
  (2908035, 2908030, 2908033, 2, null, null, 2910022, 2908032, 2902034, 0, 0, 0, 1, 0);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (2908021, 91955, 2903531, 2, 'Assign', 'Assign to roles', 9905061, 2903541, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0);
update mdField set RefTable_Code = 3, RefTable_ID = 2902030, RefField_ID = 2902031, FieldFormatter_ID = 2910033, ShowField_ID = 2902034 where Field_ID = 2900073;
update mdTable set SelectForm_ID = 2908030 where Table_ID = 2902030;
-- The designer's tables and entities stand in its paths, whose tree the lists of tables and entities follow
-- (each in two steps that give the rows back their timestamps, which the libraries register: an update that leaves a timestamp as it is renews it)
update mdTable set Path_ID = 9910002, Timestamp = -Timestamp where App_ID = 9 and Path_ID = 0;
update mdTable set Timestamp = -Timestamp where Path_ID = 9910002 and Timestamp < 0;
update mdEntity set Path_ID = 9910003, Timestamp = -Timestamp where App_ID = 9 and Path_ID = 0;
update mdEntity set Timestamp = -Timestamp where Path_ID = 9910003 and Timestamp < 0;
-- A control added in the form editor is active unless unticked (a control with IsActive empty is not built)
update mdField set DefaultValue = '1' where Field_ID in (9905089, 9905662);
-- The translation's server functions, by the partial code of their entities: Import the fields makes the
-- title fields of the model's tables culture fields; a culture's Save the values keeps the model's values of a culture field as rows
-- to translate (the rows kept, with the values typed into them, stay); its Load the values writes the translated values into the model
update mdFunction set Refresh_Code = 4 where Function_ID = 9907154;
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9922013, 9906109, 2910101, 11, 'btnImportField', null, 9905060, 0, 0, 9907154, 0, 0, 1, 0);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9922001, 9907154, 'Import the fields', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9922004, 9907160, 'Save the values', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9922007, 9907158, 'Load the values', 13, 1, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9922002, 9922001, 9905022, 'ImportField(e)', 0, 0, 0, 0, 0),
  (9922003, 9922001, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9922005, 9922004, 9905022, 'SaveValue(e)', 0, 0, 0, 0, 0),
  (9922006, 9922004, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9922008, 9922007, 9905022, 'LoadValue(e)', 0, 0, 0, 0, 0),
  (9922009, 9922007, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0);
insert into mdPartialCode (PartialCode_ID, Owner_ID, MDClass_Code, IsForClient, CodeText, IsActive) values
  (9922010, 16287, 12, 0, '// the title fields of the model''s tables (their own columns of the atom Title, in a table keyed by an ID) become culture fields,
// one for each table and field; the fields imported before are kept
private bool ImportField(FunctionContext e)
{
    using (TConnection db = ConnectionService.GetConnection(1))
    {
        DataTable fields = DBHelper.ExecuteTable(db, "select t.Table_ID, f.Field_ID, t.SourceName, f.Field_Name from mdTable t join mdField f on f.Table_ID = t.Table_ID"
            + " where t.DB_ID = 1 and t.TableType_Code = 0 and f.FieldSrc_Code = 0 and f.IsTitleField = 1 and f.Atom_ID = 19"
            + " and exists (select 1 from mdField k where k.Table_ID = t.Table_ID and k.IsKeyFlag = 1 and k.Atom_ID = 17)"
            + " and not exists (select 1 from mdCultureField c where c.Table_Name = t.SourceName and c.Field_Name = f.Field_Name) order by t.Table_ID");
        Dictionary<string, int> added = new Dictionary<string, int>();
        foreach (DataRow f in fields.Rows)
        {
            string name = f["SourceName"] + "." + f["Field_Name"];
            if (added.ContainsKey(name))
                continue;
            added[name] = IDServer.GetNextID(1);
            DBHelper.ExecuteNonQuery(db, "insert into mdCultureField (CultureField_ID, Table_ID, Field_ID, Table_Name, Field_Name) values ({0}, {1}, {2}, {3}, {4})",
                added[name], f["Table_ID"], f["Field_ID"], f["SourceName"], f["Field_Name"]);
        }
    }
    return false;
}', 1),
  (9922011, 183241, 12, 0, '// the model''s values of the culture field kept for the culture: a record without a row gets one whose original and translated value
// are the model''s; the rows there (and the values typed into them) stay as they are
private bool SaveValue(FunctionContext e)
{
    int field = e["CultureField_ID"].AsInt, culture = e["Culture_ID"].AsInt;
    using (TConnection db = ConnectionService.GetConnection(1))
    {
        DataRow f = DBHelper.ExecuteTable(db, "select Table_ID, Table_Name, Field_Name from mdCultureField where CultureField_ID = {0}", field).Rows[0];
        object key = DBHelper.ExecuteScalar(db, "select Field_Name from mdField where Table_ID = {0} and IsKeyFlag = 1", f["Table_ID"]);
        DataTable recs = DBHelper.ExecuteTable(db, "select " + key + " as Rec_ID, " + f["Field_Name"] + " as Value from " + f["Table_Name"] + " where " + key
            + " not in (select Rec_ID from mdCultureValue where CultureField_ID = {0} and Culture_ID = {1})", field, culture);
        foreach (DataRow rec in recs.Rows)
            DBHelper.ExecuteNonQuery(db, "insert into mdCultureValue (CultureValue_ID, CultureField_ID, Culture_ID, Rec_ID, OrgValue, Value) values ({0}, {1}, {2}, {3}, {4}, {4})",
                IDServer.GetNextID(1), field, culture, rec["Rec_ID"], rec["Value"]);
    }
    return false;
}', 1),
  (9922012, 183117, 12, 0, '// the translated values that the culture keeps for the culture field written into the model''s records, whose caches are made stale
private bool LoadValue(FunctionContext e)
{
    int field = e["CultureField_ID"].AsInt, culture = e["Culture_ID"].AsInt;
    string table;
    using (TConnection db = ConnectionService.GetConnection(1))
    {
        DataRow f = DBHelper.ExecuteTable(db, "select Table_ID, Table_Name, Field_Name from mdCultureField where CultureField_ID = {0}", field).Rows[0];
        object key = DBHelper.ExecuteScalar(db, "select Field_Name from mdField where Table_ID = {0} and IsKeyFlag = 1", f["Table_ID"]);
        table = (string)f["Table_Name"];
        DBHelper.ExecuteNonQuery(db, "update " + table + " set " + f["Field_Name"] + " = (select v.Value from mdCultureValue v where v.CultureField_ID = {0} and v.Culture_ID = {1}"
            + " and v.Rec_ID = " + table + "." + key + ") where " + key + " in (select Rec_ID from mdCultureValue where CultureField_ID = {0} and Culture_ID = {1} and Value is not null)",
            field, culture);
    }
    DBCacheService.SetStale(new string[] { table });
    return false;
}', 1);
-- Seq_No is the order field of the order details (FieldOrder_Code ascending): the server's fetch orders them by it
update mdField set FieldOrder_Code = 1 where Field_ID = 10902001;
-- The views box (mdFormView_Edit) keeps the user's preferred view of the form in its table mymda_FormViewPrefer,
-- which MDA.Support's socket rewrites from the IsPrefer tick when the box is saved, as the preferred report format's
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (2909001, 16294, 2900061, 'mymda_FormViewPrefer', 'Preferred views', 0, null, 2, 0, 1, 1, 1, 1, 1, 0, 0);
-- The pop-up base form whose socket Welroren.MDA.Codes registers (PopupFormBaseEx1, 337571/29438): its OK
-- (BtnOKMenu) runs the entity's Confirm, if any, and closes the pop-up with OK, which hands the choice back to the form that opened
-- it; Cancel closes it; its Record menu moves among, adds, deletes, saves and drops the records. The designer's help pop-ups (the
-- commands of the ancestor) descend from it.
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (337571, 'PopupFormBaseEx1', 'Pop-up form', 0, 2, 0, 0, 1, 2900016, 0, 0, 0, 0, 4, 29438);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown, ShortCutChar) values
  (9921001, 337571, 0, 1, 'PopupToolBar', 'Tool bar', 44, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921002, 337571, 9921001, 1, 'BtnOKMenu', 'OK', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921003, 337571, 9921001, 2, 'BtnCancel', 'Cancel', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921004, 337571, 0, 2, 'PopupMenubar', 'Menu', 2900021, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921005, 337571, 9921004, 1, 'PopupRecordMenu', 'Record', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921006, 337571, 9921005, 1, 'PreRecord', 'Previous', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921007, 337571, 9921005, 2, 'NextRecord', 'Next', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921008, 337571, 9921005, 3, 'NewRecord', 'Add', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (9921009, 337571, 9921005, 4, 'DeleteRecord', 'Delete', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921010, 337571, 9921005, 5, 'SaveRecord', 'Save', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0),
  (9921011, 337571, 9921005, 6, 'DropRecord', 'Drop the changes', 2900022, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0),
  (9921012, 337571, 9921005, 7, 'CloseForm', 'Close', 2900022, 0, 0, 0, 0, 1, 1, 1, 0, 0, 0, 0, 0);
update mdForm set Ancestor_ID = 337571, Timestamp = -Timestamp where Form_ID = 315884;
update mdForm set Timestamp = -Timestamp where Form_ID = 315884;
-- The permissions (mdPermission, the host 16318/44312 of the designer's library): their tree is the
-- user database's permission table that the role permissions use (mymda_Permission, table 2902050); Select lists the functions
-- that a permission guards (mdFunction.Permission_ID, which PermissionVerifyClient checks before a function runs)
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9921101, 'mdPermission_Function', 'Functions of a permission', 'mdFunction', 0, 1, 9, 9910002, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9921102, 9921101, 1, 'Function_ID', 'Function ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Function_ID'),
  (9921103, 9921101, 2, 'Permission_ID', 'Permission', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Permission_ID'),
  (9921104, 9921101, 3, 'Function_Name', 'Function Name', 0, 18, 100, 0, 0, 1, 1, 0, 0, 1, 0, 1, 1, 'Function_Name'),
  (9921105, 9921101, 4, 'Function_Title', 'Function Title', 0, 19, 200, 0, 0, 1, 1, 1, 0, 1, 0, 1, 1, 'Function_Title'),
  (9921106, 9921101, 5, 'Timestamp', 'Timestamp', 0, 263, 8, 0, 0, 0, 1, 0, 0, 0, 1, 1, 1, 'Timestamp');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID, Timestamp) values
  (16318, 'mdPermission', 'Permissions', 9921111, 9910003, 9, 0, 0, 302, 301, 0, 0, 44312);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9921111, 16318, 2902050, 'Permission', 'Permissions', 0, null, 1, 1, 1, 1, 1, 1, 1, 1, 0),
  (9921112, 16318, 9921101, 'Select', 'Functions of the permission', 9921111, 'Permission_ID=Permission_ID', 2, 0, 1, 0, 0, 1, 1, 0, 0);
insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, IsUpdateFunc, IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive) values
  (9921121, 16318, 1, 'InsertBySeek', 'Add functions', 16, 9921112, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1),
  (9921122, 16318, 2, 'PermissionBuildByFunction', 'Build from the functions of a path', 16, 9921111, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1),
  (9921123, 16318, 3, 'PermissionImportByFunction', 'Import from the functions of paths', 16, 9921111, 0, 0, 1, 0, 0, 0, 1, 0, 0, 0, 1);
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID, Timestamp) values
  (16318, 12, 'mdPermission', 0, 0, 9, 44312);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code, Timestamp) values
  (9921131, 'mdPermission.Edit', 'Permissions', 16318, 9, 0, 51, 0, 0, 0, 0, 0, 0, 1, null);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9921132, 9921131, 2910101, 1, 'PermissionTree', 'Permissions', 14702, 9921111, 0, 0, 0, 0, 1, 0),
  (9921133, 9921131, 9921132, 1, null, null, 2910022, 9921111, 2902054, 0, 0, 0, 1, 0),
  (9921134, 9921131, 9921132, 2, null, null, 2910022, 9921111, 2902053, 0, 0, 0, 1, 0),
  (9921135, 9921131, 2910101, 2, 'FunctionGrid', 'Functions of the permission', 14701, 9921112, 0, 0, 0, 0, 1, 0),
  (9921136, 9921131, 9921135, 1, null, null, 2910022, 9921112, 9921104, 0, 0, 0, 1, 0),
  (9921137, 9921131, 9921135, 2, null, null, 2910022, 9921112, 9921105, 0, 0, 0, 1, 0);
insert into mdMenu (Menu_ID, Parent_ID, App_ID, Menu_No, Menu_Name, Menu_Title, Form_ID, Command_ID, Icon_ID, IsActive) values
  (9921138, 9902361, 9, 1209, 'mdPermission.Edit', 'Permissions', 9921131, 0, 0, 1);
-- The form editor's pop-up of the controls of the ancestor (Control_Inheriting_Set opens
-- mdControl_Helps: the ancestor's controls as a tree with a tick column; its OK adds the ticked ones to the form, unticks drop them)
insert into mdTable (Table_ID, Table_Name, Table_Title, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9921201, 'mdControl_Helps', 'Controls of the ancestor', 3, 1, 9, 9910002, 0, 0, 1, 0, 0);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9921202, 9921201, 1, 'isSelect', 'Select', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'isSelect'),
  (9921203, 9921201, 2, 'Existed', 'Existed', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Existed'),
  (9921204, 9921201, 3, 'Control_ID', 'Control ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Control_ID'),
  (9921205, 9921201, 4, 'Form_ID', 'Form ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_ID'),
  (9921206, 9921201, 5, 'Parent_ID', 'Parent ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Parent_ID'),
  (9921207, 9921201, 6, 'Control_No', 'Control No', 0, 267, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Control_No'),
  (9921208, 9921201, 7, 'Control_Name', 'Control Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Control_Name'),
  (9921209, 9921201, 8, 'Control_Title', 'Control Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Control_Title'),
  (9921210, 9921201, 9, 'ControlType_ID', 'ControlType ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ControlType_ID'),
  (9921211, 9921201, 10, 'Props', 'Props', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Props'),
  (9921212, 9921201, 11, 'IsNative', 'IsNative', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsNative'),
  (9921213, 9921201, 12, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ETable_ID'),
  (9921214, 9921201, 13, 'Field_ID', 'Field ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Field_ID'),
  (9921215, 9921201, 14, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'IsActive'),
  (9921216, 9921201, 15, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'HintText'),
  (9921217, 9921201, 16, 'Command_ID', 'Command ID', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Command_ID');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9921220, 'mdControl_Helps', 'Controls of the ancestor', 9921221, 9910003, 9, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9921221, 9921220, 9921201, 'mdControl_Helps', 'Controls of the ancestor', 0, 1, 1, 1, 1, 1, 1, 1, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9921222, 'mdControl_Helps', 'Controls of the ancestor', 9921220, 9, 0, 337571, 0, 2900016, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9921223, 9921222, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9921224, 9921222, 9921223, 2, 'ControlTree', 'Controls', 14702, 9921221, 0, 0, 0, 0, 1, 0),
  (9921225, 9921222, 9921224, 1, null, null, 2910022, 9921221, 9921208, 0, 0, 0, 1, 0),
  (9921226, 9921222, 9921224, 2, null, null, 2910022, 9921221, 9921209, 0, 0, 0, 1, 0),
  (9921227, 9921222, 9921224, 3, null, null, 2910022, 9921221, 9921210, 0, 0, 0, 1, 0),
  (9921228, 9921222, 9921224, 4, null, null, 2906016, 9921221, 9921202, 0, 0, 0, 1, 0),
  (9921229, 9921222, 9921224, 5, null, null, 2906016, 9921221, 9921203, 0, 0, 0, 1, 0),
  (9921230, 9908032, 2910101, 24, 'btnControl_Inheriting_Set', 'Controls of the ancestor', 9905060, 0, 0, 9907020, 0, 0, 1, 0);
-- chain: the entities list runs the entity's New form (Entity_CreateForm, whose plugin opens the new-form box mdForm.AddBox on the entity)
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9919001, 9902071, 2910101, 6, 'btnEntity_CreateForm', null, 9905060, 0, 0, 9901736, 0, 0, 1, 0);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown) values
  (9919002, 9902071, 9902087, 4, 'Entity_CreateForm', null, 9905061, 9901736, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0);
-- The form editor's Fields of the container (Control_ItemSet) and Functions of the entity (Command_ItemSet), and
-- the entity editor's Inherit functions (Func_Inheriter_Set) open their pop-ups mdField_Helps (the fields of the container's table) and
-- mdFunction_Helps (the functions of the entity, or of its ancestor) over the pop-up base form, whose OK hands the ticked rows back;
-- the pop-up of the commands of the ancestor has the tick column its socket names (C__4D227), where a parent's tick ticks its children
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable) values
  (9926001, 'mdField_Helps', 'Fields of the table', 'mdField', 0, 1, 9, 9910002, 61, 0, 1, 0, 1),
  (9926021, 'mdFunction_Helps', 'Functions of the entity', 'mdFunction', 0, 1, 9, 9910002, 61, 0, 1, 0, 1);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9926002, 9926001, 1, 'isSelect', 'Select', 1, 21, 1, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null),
  (9926003, 9926001, 2, 'Existed', 'Existed', 1, 21, 1, 0, 0, 1, 1, 0, 0, 0, 0, 0, 1, null),
  (9926004, 9926001, 3, 'Field_ID', 'Field ID', 0, 17, 4, 0, 1, 1, 0, 0, 0, 1, 1, 1, 1, 'Field_ID'),
  (9926005, 9926001, 4, 'Table_ID', 'Table ID', 0, 17, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Table_ID'),
  (9926006, 9926001, 5, 'Field_No', 'Field No', 0, 267, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Field_No'),
  (9926007, 9926001, 6, 'Field_Name', 'Field Name', 0, 18, 100, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Field_Name'),
  (9926008, 9926001, 7, 'Field_Title', 'Field Title', 0, 19, 200, 0, 0, 1, 1, 1, 0, 1, 1, 1, 1, 'Field_Title'),
  (9926022, 9926021, 1, 'isSelect', 'Select', 1, 21, 1, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null),
  (9926023, 9926021, 2, 'Existed', 'Existed', 1, 21, 1, 0, 0, 1, 1, 0, 0, 0, 0, 0, 1, null),
  (9926024, 9926021, 3, 'Function_ID', 'Function ID', 0, 17, 4, 0, 1, 1, 0, 0, 0, 1, 1, 1, 1, 'Function_ID'),
  (9926025, 9926021, 4, 'Entity_ID', 'Entity ID', 0, 17, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Entity_ID'),
  (9926026, 9926021, 5, 'Function_No', 'Function No', 0, 267, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Function_No'),
  (9926027, 9926021, 6, 'Function_Name', 'Function Name', 0, 18, 100, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Function_Name'),
  (9926028, 9926021, 7, 'Function_Title', 'Function Title', 0, 19, 200, 0, 0, 1, 1, 1, 0, 1, 1, 1, 1, 'Function_Title'),
  (9926029, 9926021, 8, 'FuncType_ID', 'FuncType ID', 0, 17, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'FuncType_ID'),
  (9926030, 9926021, 9, 'ETable_ID', 'ETable ID', 0, 17, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'ETable_ID'),
  (9926031, 9926021, 10, 'HintText', 'HintText', 0, 265, 0, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'HintText'),
  (9926032, 9926021, 11, 'IsUpdateFunc', 'IsUpdateFunc', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'IsUpdateFunc'),
  (9926033, 9926021, 12, 'IsTransaction', 'IsTransaction', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'IsTransaction'),
  (9926034, 9926021, 13, 'IsClientSide', 'IsClientSide', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'IsClientSide'),
  (9926035, 9926021, 14, 'IsServerSide', 'IsServerSide', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'IsServerSide'),
  (9926036, 9926021, 15, 'IsSaveFirst', 'IsSaveFirst', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'IsSaveFirst'),
  (9926037, 9926021, 16, 'Refresh_Code', 'Refresh Code', 0, 267, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Refresh_Code'),
  (9926038, 9926021, 17, 'Context_Code', 'Context Code', 0, 267, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'Context_Code'),
  (9926039, 9926021, 18, 'ParamSelect_Code', 'ParamSelect Code', 0, 267, 4, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'ParamSelect_Code'),
  (9926040, 9926021, 19, 'IsActive', 'IsActive', 0, 21, 1, 0, 0, 1, 1, 0, 0, 1, 1, 1, 1, 'IsActive');
-- the form editor's controls carry the number of their field, which a control added for a field of the container takes
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, SelectExpr) values
  (9926052, 77564, 20, 'Field_No', 'Field No', 1, 267, 4, 0, 0, 0, 1, 0, 1, 0, 0, 1, 1, null, 'select x.Field_No from mdField x where x.Field_ID = <Field_ID>');
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9926010, 'mdField_Helps', 'Fields of the table', 9926011, 9910003, 9, 0, 0, 302, 301, 0, 0),
  (9926041, 'mdFunction_Helps', 'Functions of the entity', 9926042, 9910003, 9, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9926011, 9926010, 9926001, 'mdField_Helps', 'Fields of the table', 0, 1, 1, 1, 0, 0, 1, 1, 0, 0),
  (9926042, 9926041, 9926021, 'mdFunction_Helps', 'Functions of the entity', 0, 1, 1, 1, 0, 0, 1, 1, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9926012, 'mdField_Helps', 'Fields of the table', 9926010, 9, 0, 337571, 0, 2900016, 0, 0, 0, 0, 4),
  (9926043, 'mdFunction_Helps', 'Functions of the entity', 9926041, 9, 0, 337571, 0, 2900016, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9926013, 9926012, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9926014, 9926012, 9926013, 2, 'FieldGrid', 'Fields', 14701, 9926011, 0, 0, 0, 0, 1, 0),
  (9926015, 9926012, 9926014, 1, null, null, 2906016, 9926011, 9926002, 0, 0, 0, 1, 0),
  (9926016, 9926012, 9926014, 2, null, null, 2910022, 9926011, 9926006, 0, 0, 0, 1, 0),
  (9926017, 9926012, 9926014, 3, null, null, 2910022, 9926011, 9926007, 0, 0, 0, 1, 0),
  (9926018, 9926012, 9926014, 4, null, null, 2910022, 9926011, 9926008, 0, 0, 0, 1, 0),
  (9926044, 9926043, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9926045, 9926043, 9926044, 2, 'FunctionGrid', 'Functions', 14701, 9926042, 0, 0, 0, 0, 1, 0),
  (9926046, 9926043, 9926045, 1, null, null, 2906016, 9926042, 9926022, 0, 0, 0, 1, 0),
  (9926047, 9926043, 9926045, 2, null, null, 2910022, 9926042, 9926026, 0, 0, 0, 1, 0),
  (9926048, 9926043, 9926045, 3, null, null, 2910022, 9926042, 9926027, 0, 0, 0, 1, 0),
  (9926049, 9926043, 9926045, 4, null, null, 2910022, 9926042, 9926028, 0, 0, 0, 1, 0),
  (9926019, 9908032, 2910101, 25, 'btnControl_ItemSet', 'Fields of the container', 9905060, 0, 0, 9907018, 0, 0, 1, 0),
  (9926050, 9908032, 2910101, 26, 'btnCommand_ItemSet', 'Functions of the entity', 9905060, 0, 0, 9907021, 0, 0, 1, 0),
  (9926051, 9902101, 2910101, 10, 'btnFunc_Inheriter_Set', null, 9905060, 0, 0, 9901751, 0, 0, 1, 0);
-- Inherit functions binds the ancestor of the entity (@Ancestor_ID) from the entity's row: an entity with no function of its own had no row to bind
update mdFunction set ETable_ID = 9901740 where Function_ID = 9901751;
update mdControl set Control_Name = 'CommandTree' where Control_ID = 315943;
update mdControl set Control_Name = 'C__4D227' where Control_ID = 9905777;
-- The conditions of a form's data export are the enumerations that the exporter reads (DataExportOption,
-- ExportRecordRange, ExportStyle), picked by their titles; by default the data of all the rows of the form, to Excel (empty, they
-- exported the table's structure alone, of the current row)
insert into mdEnum (Enum_ID, EnumGroup_ID, Enum_No, Enum_Title, EnumClass_ID, IsFlags, IsDynamic, IsAppend) values
  (9926060, 0, 'DataExportOption', 'What to export', 0, 0, 0, 0), (9926064, 0, 'ExportRecordRange', 'Rows to export', 0, 0, 0, 0),
  (9926068, 0, 'ExportStyle', 'Export format', 0, 0, 0, 0);
insert into mdEnumItem (EnumItem_ID, Enum_ID, EnumItem_Code, EnumItem_Name, EnumItem_Title, IsActive, Icon_ID) values
  (9926061, 9926060, 0, 'ExportStructure', 'The structure', 1, 0), (9926062, 9926060, 1, 'ExportStructureAndData', 'The structure and the data', 1, 0),
  (9926063, 9926060, 2, 'ExportDataOnly', 'The data only', 1, 0), (9926065, 9926064, 0, 'CurrentRecord', 'The current row', 1, 0),
  (9926066, 9926064, 1, 'DataSource', 'All the rows', 1, 0), (9926069, 9926068, 0, 'Excel', 'Excel', 1, 0), (9926070, 9926068, 1, 'Txt', 'Text', 1, 0),
  (9926071, 9926068, 2, 'XML', 'XML', 1, 0);
update mdField set Enum_ID = 9926060, DefaultValue = '1' where Field_ID = 9905548;
update mdField set Enum_ID = 9926064, DefaultValue = '1' where Field_ID = 9905549;
update mdField set Enum_ID = 9926068, DefaultValue = '0' where Field_ID = 9905550;
-- A developer's responsibility is a class of the message responders (class type 8, ModelClassTypeCode.MsgResp),
-- which mdResp's socket offers: Class_ID refers to the classes (picked in their seek form), with the class's title beside it
insert into mdClassType (ClassType_ID, ClassType_Name, ClassType_Title, InterfaceName, HandleClass_ID, DynamicDll_ID, Expr_Code) values
  (8, 'MsgResp', 'Message responders', null, 0, 0, 0);
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, SelectForm_ID) values
  (9926080, 'mdClass_Ref', 'Classes', 'mdClass', 0, 1, 9, 0, 61, 0, 1, 0, 1, 9926087);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, SelectExpr, Parent_ID, LookupField_ID, LookupType_Code, RefTable_ID, RefField_ID, RefTable_Code) values
  (9926081, 9926080, 1, 'Class_ID', 'Class ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Class_ID', null, null, null, null, null, null, null),
  (9926082, 9926080, 2, 'ClassType_ID', 'Class type', 0, 17, 4, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClassType_ID', null, null, null, null, null, null, null),
  (9926083, 9926080, 3, 'ClassName', 'Class name', 0, 18, 200, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'ClassName', null, null, null, null, null, null, null),
  (9926084, 9926080, 4, 'ClassTitle', 'Class title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'ClassTitle', null, null, null, null, null, null, null),
  (9926091, 77677, 6, 'ClassTitle', 'Class', 2, 19, 200, 0, 0, 1, 1, 0, 1, 1, 0, 1, 1, null, null, 9905543, 9926084, 2, null, null, null);
update mdField set RefTable_ID = 9926080, RefField_ID = 9926081, RefTable_Code = 3 where Field_ID = 9905543;
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9926085, 'mdClass_Ref_Help', 'Classes', 9926086, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9926086, 9926085, 9926080, 'mdClass_Ref', 'Classes', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9926087, 'mdClass_Ref.Help', 'Classes', 9926085, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9926088, 9926087, 2910102, 1, 'MainGridControl', 'Classes', 14701, 9926086, 0, 0, 0, 0, 1, 1),
  (9926089, 9926087, 9926088, 2, null, null, 2910022, 9926086, 9926083, 0, 0, 0, 1, 0),
  (9926090, 9926087, 9926088, 3, null, null, 2910022, 9926086, 9926084, 0, 0, 0, 1, 0),
  (9926092, 9906031, 9906036, 8, null, null, 2910022, 9907115, 9926091, 0, 0, 0, 1, 0);
-- Rows 9925001-9925999: the table form's Controls of the field (Field_Controls opens mdControl.List on the field
-- chosen) and References (FieldRef_Box opens mdFieldRef_Box, the fields list over the fields that refer to the table)
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9925001, 'mdFieldRef_Box', 'References', 155986, 9, 0, 9902028, 0, 0, 0, 0, 0, 0, 1);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9925002, 9901889, 2910101, 20, 'btnField_Controls', null, 9905060, 0, 0, 9901705, 0, 0, 1, 0),
  (9925003, 9901889, 2910101, 21, 'btnFieldRef_Box', null, 9905060, 0, 0, 9901706, 0, 0, 1, 0);
insert into mdCommand (Command_ID, Form_ID, Parent_ID, Command_No, Command_Name, Command_Title, CommandType_ID, Function_ID, LinkCommand_ID, LinkForm_ID, Icon_ID, IsActive, IsOnMenu, IsSeperate, HasChecking, IsAltDown, IsCtrlDown, IsShiftDown) values
  (9925004, 9901889, 9901933, 9, 'Field_Controls', null, 9905061, 9901705, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0),
  (9925005, 9901889, 9901933, 10, 'FieldRef_Box', null, 9905061, 9901706, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0);
-- A menu entry's form is picked in the forms' seek form (the menu's Form_ID refers to mdForm_Ref, whose select form is
-- mdForm_Ref.Help), as an entity is picked in mdEntity_Ref.Help
insert into mdTable (Table_ID, Table_Name, Table_Title, SourceName, TableType_Code, DB_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, IsActive, IsHighVolumn, IsQueriable, Timestamp, SelectForm_ID) values
  (9925010, 'mdForm_Ref', 'Forms', 'mdForm', 0, 1, 9, 0, 61, 0, 1, 0, 1, null, 9925020);
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName, Parent_ID, LookupField_ID, LookupType_Code, RefTable_ID, RefField_ID, RefTable_Code, DefaultExpr_ID) values
  (9925011, 9925010, 1, 'Form_ID', 'Form ID', 0, 17, 4, 0, 1, 1, 0, 0, 1, 1, 1, 1, 1, 'Form_ID', null, null, null, null, null, null, null),
  (9925012, 9925010, 2, 'Form_Name', 'Form Name', 0, 18, 100, 0, 0, 1, 1, 0, 1, 1, 1, 1, 1, 'Form_Name', null, null, null, null, null, null, null),
  (9925013, 9925010, 3, 'Form_Title', 'Form Title', 0, 19, 200, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 'Form_Title', null, null, null, null, null, null, null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9925014, 'mdForm_Ref_Help', 'Forms', 9925015, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9925015, 9925014, 9925010, 'mdForm_Ref', 'mdForm Ref', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9925020, 'mdForm_Ref.Help', 'Forms', 9925014, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9925021, 9925020, 2910102, 1, 'MainGridControl', 'Forms', 14701, 9925015, 0, 0, 0, 0, 1, 1),
  (9925022, 9925020, 9925021, 1, null, null, 2910022, 9925015, 9925011, 0, 0, 0, 1, 0),
  (9925023, 9925020, 9925021, 2, null, null, 2910022, 9925015, 9925012, 0, 0, 0, 1, 0),
  (9925024, 9925020, 9925021, 3, null, null, 2910022, 9925015, 9925013, 0, 0, 0, 1, 0);
update mdField set RefTable_Code = 3, RefTable_ID = 9925010, RefField_ID = 9925011 where Field_ID = 9905283;
-- A lookup field's field of the referred table (LookupField_ID, a reference to mdField_List) is picked in the fields'
-- seek form mdField.Help (mdField_List's select form); the table keeps the timestamp its socket registers
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9925030, 'mdField.Help', 'Fields', 155986, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9925031, 9925030, 2910102, 1, 'MainGridControl', 'Fields', 14701, 9901726, 0, 0, 0, 0, 1, 1),
  (9925032, 9925030, 9925031, 1, null, null, 2910022, 9901726, 9901190, 0, 0, 0, 1, 0),
  (9925033, 9925030, 9925031, 2, null, null, 2910022, 9901726, 9901231, 0, 0, 0, 1, 0),
  (9925034, 9925030, 9925031, 3, null, null, 2910022, 9901726, 9901193, 0, 0, 0, 1, 0),
  (9925035, 9925030, 9925031, 4, null, null, 2910022, 9901726, 9901194, 0, 0, 0, 1, 0);
update mdTable set SelectForm_ID = 9925030, Timestamp = -Timestamp where Table_ID = 155861;
update mdTable set Timestamp = -Timestamp where Table_ID = 155861;
-- The session manager's Login and Logout, which the server runs for each login and logout (the system's
-- too), by the partial code of their entity: Login writes the session's row into mymda_Session, Logout its logout time; the list
-- of sessions is opened again after its Delete the log
update mdFunction set Refresh_Code = 4 where Function_ID = 2901001;
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (278860, 278850, 'Login', 'mymda_Session_Manager', 1, 3, 1), (278861, 278850, 'Logout', 'mymda_Session_Manager', 2, 3, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (2909101, 278860, 'Log the session', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (2909104, 278861, 'Log the logout time', 13, 1, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (2909102, 2909101, 9905022, 'Login(e)', 0, 0, 0, 0, 0),
  (2909103, 2909101, 9905023, 'Welroren.MDA.PlugIn.MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (2909105, 2909104, 9905022, 'Logout(e)', 0, 0, 0, 0, 0),
  (2909106, 2909104, 9905023, 'Welroren.MDA.PlugIn.MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0);
insert into mdPartialCode (PartialCode_ID, Owner_ID, MDClass_Code, IsForClient, CodeText, IsActive) values
  (2909107, 278850, 12, 0, '// the session''s row: its id, user, section, computer and login time
private bool Login(FunctionContext e)
{
    SessionInfo s = (SessionInfo)e["Session"].Value;
    using (TConnection db = ConnectionService.GetConnection(10))
        DBHelper.ExecuteNonQuery(db, "insert into mymda_Session (Session_ID, User_ID, Section_ID, ComputerName, Login_Time) values ({0}, {1}, {2}, {3}, {4})",
            s.SessionID, s.UserID, s.Section.ID, s.ClientComputer, s.LoginTime);
    return false;
}
// the session''s logout time
private bool Logout(FunctionContext e)
{
    SessionInfo s = (SessionInfo)e["Session"].Value;
    using (TConnection db = ConnectionService.GetConnection(10))
        DBHelper.ExecuteNonQuery(db, "update mymda_Session set Logout_Time = {0} where Session_ID = {1}", DateTime.Now, s.SessionID);
    return false;
}', 1);
-- The designer's deploy functions, by the partial code of their entities: the assemblies' Deploy (DeployOne)
-- deploys the assembly of the current record, their Deploy all (DeployAll) and the deploy form's Deploy every dynamic assembly
update mdFunction set Context_Code = 1 where Function_ID = 9907096;
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9931001, 9907096, 'Deploy the assembly', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9931002, 9907095, 'Deploy all the assemblies', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9931003, 9907101, 'Deploy all the assemblies', 13, 1, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9931004, 9931001, 9905022, 'DeployOne(e)', 0, 0, 0, 0, 0),
  (9931005, 9931001, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9931006, 9931002, 9905022, 'DeployAll(e)', 0, 0, 0, 0, 0),
  (9931007, 9931002, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9931008, 9931003, 9905022, 'DeployAll(e)', 0, 0, 0, 0, 0),
  (9931009, 9931003, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0);
insert into mdPartialCode (PartialCode_ID, Owner_ID, MDClass_Code, IsForClient, CodeText, IsActive) values
  (9931010, 16242, 12, 0, '// the assembly of the current record compiled and its image deployed
private bool DeployOne(FunctionContext e)
{
    CompileService.Deploy(AssemblyDefine.GetByID(e["Assembly_ID"].AsInt, true));
    return false;
}
// the sockets of every dynamic assembly generated, each compiled and deployed
private bool DeployAll(FunctionContext e)
{
    CompileService.DeployAll(null);
    return false;
}', 1),
  (9931011, 16266, 12, 0, '// the sockets of every dynamic assembly generated, each compiled and deployed
private bool DeployAll(FunctionContext e)
{
    CompileService.DeployAll(null);
    return false;
}', 1);
-- Rows 9929001-9929999: an icon is picked where the model has an Icon_ID (a form, command or menu entry) in the
-- icons' seek form mdIcon.Help (the select form of mdIcon, 77625); the icon's name shows for its id
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9929001, 'mdIcon_Help', 'Icons', 9929002, 0, 9, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9929002, 9929001, 77625, 'mdIcon', 'Icons', 0, 1, 1, 1, 0, 0, 0, 1, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9929003, 'mdIcon.Help', 'Icons', 9929001, 9, 0, 52, 0, 0, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9929004, 9929003, 2910102, 1, 'MainGridControl', 'Icons', 14701, 9929002, 0, 0, 0, 0, 1, 1),
  (9929005, 9929003, 9929004, 1, null, null, 2910022, 9929002, 2900032, 0, 0, 0, 1, 0),
  (9929006, 9929003, 9929004, 2, null, null, 2910022, 9929002, 2900033, 0, 0, 0, 1, 0),
  (9929007, 9929003, 9929004, 3, null, null, 2910022, 9929002, 2900034, 0, 0, 0, 1, 0);
update mdField set RefTable_Code = 3, RefTable_ID = 77625, RefField_ID = 2900032, FieldFormatter_ID = 2910033, ShowField_ID = 2900033
  where Field_ID in (9905120, 9905195, 9905690, 9905285);
-- An enumeration value in a text box shows its item's title (the enumeration formatter): the date format of the system
-- information, the conditions of a form's data export; a title typed is parsed back by the items that EnumHelper reads (with their app)
update mdField set FieldFormatter_ID = 2910031 where Field_ID in (2902712, 9905548, 9905549, 9905550);
alter table mdEnumItem add App_ID int;
-- The permissions' Import from the functions of paths and Build from the functions of a path run on the server,
-- by the partial code of mdPermission: Import hands back a permission for each ticked path (under its parent path's) and one under
-- it for each function of the path's entities, which the client adds to the tree and links to its function; Build saves those of
-- one path and links its functions, then the form is opened again. Import's pop-up mdPath_TreeHelps lists the paths with a tick column
update mdFunction set IsServerSide = 1 where Function_ID in (9921122, 9921123);
update mdFunction set Refresh_Code = 4 where Function_ID = 9921122;
insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, FieldSrc_Code, Atom_ID, StoreLen, DecLen, IsKeyFlag, IsVisible, IsNullable, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsActive, SelectFieldName) values
  (9930001, 318821, 12, 'IsSelect', 'Select', 1, 21, 1, 0, 0, 1, 1, 0, 1, 0, 0, 0, 1, null);
insert into mdEntity (Entity_ID, Entity_Name, Entity_Title, METable_ID, Path_ID, App_ID, Ancestor_ID, IsAbstract, ClientClass_ID, ServerClass_ID, ClientPluginLoader_ID, ServerPluginLoader_ID) values
  (9930002, 'mdPath_TreeHelps_Pick', 'Paths to pick', 9930003, 9910003, 9, 0, 0, 302, 301, 0, 0);
insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsDeleteable, IsInsertable, IsUpdateable, IsQueriable, IsStrongRelation, Refresh_Code) values
  (9930003, 9930002, 318821, 'Path', 'Paths', 0, 1, 1, 1, 0, 0, 1, 1, 0, 0);
insert into mdForm (Form_ID, Form_Name, Form_Title, Entity_ID, App_ID, Path_ID, Ancestor_ID, IsAbstract, Class_ID, PluginLoader_ID, ContextMenuForm_ID, ContextMenu_ID, Icon_ID, OpenStyle_Code) values
  (9930004, 'mdPath_TreeHelps', 'Paths', 9930002, 9, 0, 337571, 0, 2900016, 0, 0, 0, 0, 4);
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (9930005, 9930004, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (9930006, 9930004, 9930005, 2, 'PathTree', 'Paths', 14702, 9930003, 0, 0, 0, 0, 1, 0),
  (9930007, 9930004, 9930006, 1, null, null, 2910022, 9930003, 9901389, 0, 0, 0, 1, 0),
  (9930008, 9930004, 9930006, 2, null, null, 2910022, 9930003, 9901388, 0, 0, 0, 1, 0),
  (9930009, 9930004, 9930006, 3, null, null, 2906016, 9930003, 9930001, 0, 0, 0, 1, 0),
  (9930010, 9921131, 2910101, 3, 'btnPermissionImportByFunction', null, 9905060, 0, 0, 9921123, 0, 0, 1, 0),
  (9930011, 9921131, 2910101, 4, 'btnPermissionBuildByFunction', null, 9905060, 0, 0, 9921122, 0, 0, 1, 0);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (9921122, 16318, 'PermissionBuildByFunction', 'mdPermission', 2, 9, 1), (9921123, 16318, 'PermissionImportByFunction', 'mdPermission', 3, 9, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9930012, 9921123, 'Import the permissions', 13, 1, 9905021, 0, 0, 0, 1, 0, 1),
  (9930015, 9921122, 'Build the permissions', 13, 1, 9905021, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9930013, 9930012, 9905022, 'Import(e)', 0, 0, 0, 0, 0),
  (9930014, 9930012, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0),
  (9930016, 9930015, 9905022, 'Build(e)', 0, 0, 0, 0, 0),
  (9930017, 9930015, 9905023, 'MDFunctionAdapterEventType.DftExecute', 0, 1, 0, 0, 0);
-- a function added to a permission (a new row of its Select table, over mdFunction) is saved as the permission that guards it
insert into mdPluginHost (Obj_ID, MDClass_Code, Obj_Name, ClientPluginLoader_ID, ServerPluginLoader_ID, App_ID) values (9921101, 7, 'mdPermission_Function', 0, 0, 9);
insert into mdObject (MDObj_ID, Container_ID, Obj_Name, Container_Name, Obj_Seq, App_ID, IsActive) values
  (9921101, 9921101, 'mdPermission_Function', 'mdPermission_Function', 0, 9, 1);
insert into mdPlugin (Plugin_ID, Owner_ID, Plugin_Title, MDClass_Code, Seq_No, PluginType_ID, IsDebug, IsDebugParam, IsStaticBuild, Replace_Code, Debugger_ID, IsActive) values
  (9930019, 9921101, 'The permission of an added function', 7, 1, 9905029, 0, 0, 0, 1, 0, 1);
insert into mdPluginParam (PluginParam_ID, Plugin_ID, PluginTypeParam_ID, ParamValue, ArrayIndex, IsConstValue, TreeLevel, Parent_ID, ParamExpr_ID) values
  (9930020, 9930019, 9905030, '{
    TableUpdateRecordContext c = e as TableUpdateRecordContext;
    if (c.UpdateKind != TUpdateKind.Insert)
        return false;
    DBHelper.ExecuteNonQuery(c.Owner.Connection, "update mdFunction set Permission_ID = {0} where Function_ID = {1}", c.Row["Permission_ID"], c.Row["Function_ID"]);
    DBCacheService.SetStale(new string[] { "mdFunction" });
    c.IsDone = true;
    return false;
}', 0, 0, 0, 0, 0),
  (9930021, 9930019, 9905031, 'MDAdapterEventType.UpdatingRecord', 0, 1, 0, 0, 0);
insert into mdPartialCode (PartialCode_ID, Owner_ID, MDClass_Code, IsForClient, CodeText, IsActive) values
  (9930018, 16318, 12, 0, '// the permissions that Import hands back: a permission (its id from the user database''s ids) under its parent, with the function it guards
private static DataTable NewPermissions()
{
    DataTable table = new DataTable("PermissionTable");
    table.Columns.Add("Permission_ID", typeof(int));
    table.Columns.Add("Parent_ID", typeof(int));
    table.Columns.Add("Permission_Name", typeof(string));
    table.Columns.Add("Permission_Title", typeof(string));
    table.Columns.Add("Function_ID", typeof(int));
    return table;
}
// the permission of a path (node, under parent) and, under it, one for each function of the path''s entities
private static DataTable AddPathPermissions(TConnection db, DataTable table, int path, int node, int parent)
{
    DataRow p = DBHelper.ExecuteTable(db, "select Path_Name, Path_Title from mdPath where Path_ID = {0}", path).Rows[0];
    table.Rows.Add(node, parent, p["Path_Name"], p["Path_Title"], 0);
    foreach (DataRow f in DBHelper.ExecuteTable(db, "select f.Function_ID, e.Entity_Name, f.Function_Name, f.Function_Title from mdFunction f"
        + " join mdEntity e on e.Entity_ID = f.Entity_ID where e.Path_ID = {0} order by e.Entity_ID, f.Function_No", path).Rows)
        table.Rows.Add(IDServer.GetNextID(10), node, f["Entity_Name"] + "." + f["Function_Name"], f["Function_Title"], f["Function_ID"]);
    return table;
}
// Import from the functions of paths: the permissions of the ticked paths (PathList: path -> parent path), a path''s under its
// parent path''s when that is ticked too, handed back for the client to add to the tree and link to their functions
private bool Import(FunctionContext e)
{
    Dictionary<int, int> paths = (Dictionary<int, int>)e["PathList"].Value;
    Dictionary<int, int> nodes = new Dictionary<int, int>();
    foreach (int path in paths.Keys)
        nodes[path] = IDServer.GetNextID(10);
    DataTable table = NewPermissions();
    using (TConnection db = ConnectionService.GetConnection(1))
        foreach (KeyValuePair<int, int> path in paths)
            AddPathPermissions(db, table, path.Key, nodes[path.Key], nodes.ContainsKey(path.Value) ? nodes[path.Value] : 0);
    e.SetValue("PermissionTable", ParamDirection.Output, table);
    return false;
}
// Build from the functions of a path: the path''s permissions saved, each function of its entities linked to its own
private bool Build(FunctionContext e)
{
    using (TConnection db = ConnectionService.GetConnection(1))
    using (TConnection users = ConnectionService.GetConnection(10))
        foreach (DataRow row in AddPathPermissions(db, NewPermissions(), e["Path_ID"].AsInt, IDServer.GetNextID(10), 0).Rows)
        {
            DBHelper.ExecuteNonQuery(users, "insert into mymda_Permission (Permission_ID, Parent_ID, Permission_Name, Permission_Title) values ({0}, {1}, {2}, {3})",
                row["Permission_ID"], row["Parent_ID"], row["Permission_Name"], row["Permission_Title"]);
            if ((int)row["Function_ID"] > 0)
                DBHelper.ExecuteNonQuery(db, "update mdFunction set Permission_ID = {0} where Function_ID = {1}", row["Permission_ID"], row["Function_ID"]);
        }
    DBCacheService.SetStale(new string[] { "mdFunction" });
    return false;
}', 1);
-- Rows 9933001-9933999: a control's type in the form editor is picked in the control types' seek form
-- (mdControlType_Edit.Help, the select form of mdControlType_Edit), which lists the types its parent's containment rules allow
update mdField set RefTable_Code = 3, RefTable_ID = 171496, RefField_ID = 9905234 where Field_ID = 9905152;
insert into mdControlContainRule (ControlContainRule_ID, ControlType_ID, SubControlType_ID) values
  (9933001, 2910021, 2910021), (9933002, 2910021, 2910022), (9933003, 2910021, 14701), (9933004, 2910021, 14702),
  (9933005, 2910021, 9905060), (9933006, 2910021, 2906016), (9933007, 14701, 2910022), (9933008, 14701, 2906016),
  (9933009, 14702, 2910022), (9933010, 14702, 2906016);
-- The tables list's Edit opens the current table (its Where names @Table_ID), so it needs the current record:
-- without one (a path with no tables) the function is cancelled (Function_ParamsCollector) instead of binding its Where to no row
update mdFunction set Context_Code = 1 where Function_ID = 9901688;
-- the permissions are fetched again after a save (the main table's Refresh_Code): the functions added to a permission (by Import
-- or Add functions, which set only the function's id) then show the name and title of their function
update mdETable set Refresh_Code = 1 where ETable_ID = 9921111;
-- The designer functions that read the current record (an opener whose Where names an @field of it, or a
-- dialog that copies it) need it: without one (an empty list) they are cancelled instead of failing (Object reference not set,
-- or the table has no current record): Edit of atoms, entities, enums and forms, Fields and Atoms of an enum, Duplicate of
-- tables, entities and forms, Open the form and Menus of the form, the table's Tables of the interface and References, and
-- the Controls of a field
update mdFunction set Context_Code = 1 where Function_ID in (9901775, 9901739, 9901782, 9901783, 9901785, 9907006, 9901685, 9901734,
  9907002, 9907003, 9907005, 9901703, 9901706, 9901705);
-- The about box (mdApp_About, a pop-up form over the apps) shows the apps that its entity holds in a
-- grid under its layout: id, name, title and version (the row's Timestamp) of each
insert into mdControl (Control_ID, Form_ID, Parent_ID, Control_No, Control_Name, Control_Title, ControlType_ID, ETable_ID, Field_ID, Function_ID, Command_ID, CommandForm_ID, IsActive, IsNative) values
  (2900092, 2900091, 0, 1, 'MainLayout', 'Layout', 2910021, 0, 0, 0, 0, 0, 1, 1),
  (2900093, 2900091, 2900092, 1, 'AppGrid', 'Applications', 14701, 2900087, 0, 0, 0, 0, 1, 0),
  (2900094, 2900091, 2900093, 1, null, null, 2910022, 2900087, 2900083, 0, 0, 0, 1, 0),
  (2900095, 2900091, 2900093, 2, null, null, 2910022, 2900087, 2900084, 0, 0, 0, 1, 0),
  (2900096, 2900091, 2900093, 3, null, null, 2910022, 2900087, 2900085, 0, 0, 0, 1, 0),
  (2900097, 2900091, 2900093, 4, null, null, 2910022, 2900087, 2900086, 0, 0, 0, 1, 0);

-- The order bills are fetched again after a save (the main table's Refresh_Code), so a bill saved
-- new shows the Timestamp and the other values that the server set
update mdETable set Refresh_Code = 1 where ETable_ID = 10900201;
