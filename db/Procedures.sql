-- Stored procedures of every database (run after each database's script). Batches are separated by GO.

-- Hands out @Nums consecutive ids of a section (an app in the model database) and returns the first in @NextId.
create procedure mymda_ID_Get @Section_ID int, @Nums int, @NextId int output
as
begin
  if not exists (select * from mymda_ID where Section_ID = @Section_ID)
    insert into mymda_ID (Section_ID, NextID) values (@Section_ID, 3000000);
  update mymda_ID set NextID = NextID + @Nums where Section_ID = @Section_ID;
  select @NextId = NextID - @Nums from mymda_ID where Section_ID = @Section_ID;
end
GO
-- Switches the foreign keys of the tables off ('disable') or on while a model is imported.
create procedure mymda_triggerFK_Set @Table_Name nvarchar(128), @Action nvarchar(20), @Level int
as
begin
  if @Action = 'disable'
    exec sp_msforeachtable 'alter table ? nocheck constraint all';
  else
    exec sp_msforeachtable 'alter table ? check constraint all';
end
GO
-- Switches the foreign keys of the tables on (@Enable = 1) or off.
create procedure tool_FK_Enable @Table_Name nvarchar(128), @Enable bit
as
begin
  if @Enable = 1
    exec sp_msforeachtable 'alter table ? check constraint all';
  else
    exec sp_msforeachtable 'alter table ? nocheck constraint all';
end
GO
-- Numbers a tree table after an update: a root row (no Parent_ID) gets its key as Tree_No and TreeLevel 1, every other
-- row its parent's Tree_No, a dot and its key, and its parent's TreeLevel + 1 (the columns that mdPath also uses).
create procedure iModel_TreeNoGenerate @Table_Name nvarchar(128), @Key_Field nvarchar(128), @IsAll bit, @Name_Field nvarchar(128)
as
begin
  declare @Level int, @sql nvarchar(max);
  set @Level = 1;
  set @sql = 'update ' + @Table_Name + ' set TreeLevel = 1, Tree_No = cast(' + @Key_Field + ' as nvarchar(20)) where isnull(Parent_ID, 0) = 0';
  exec (@sql);
  while @Level < 32
  begin
    set @sql = 'update ' + @Table_Name + ' set TreeLevel = ' + cast(@Level + 1 as nvarchar(10)) + ', Tree_No = (select p.Tree_No from '
      + @Table_Name + ' p where p.' + @Key_Field + ' = ' + @Table_Name + '.Parent_ID) + ''.'' + cast(' + @Key_Field + ' as nvarchar(20))'
      + ' where Parent_ID in (select ' + @Key_Field + ' from ' + @Table_Name + ' where TreeLevel = ' + cast(@Level as nvarchar(10)) + ')';
    exec (@sql);
    set @Level = @Level + 1;
  end
end
GO
-- ==== the designer: the server functions of its tables and entities ====
-- Compares the model table @Table_ID with its physical table in its database (mdDB): MDTableDiffStruct gets a row a data field of
-- a stored type (Diff_Code 1 where the column is missing) and a row a column that no field names (Diff_Code 2), Diff_Code 0 where both
-- stand. With @Apply the physical table is created when missing, else the missing columns are added (the column types as
-- TConnection.GetSQLDefine gives them for a field type).
create procedure mdTable_DBStruct @Table_ID int, @Apply bit
as
begin
  declare @DB nvarchar(100), @Name nvarchar(200), @No int, @ID int, @Col nvarchar(100), @Type nvarchar(100), @Key bit, @Cols nvarchar(max), @sql nvarchar(max);
  select @DB = d.DB_Name, @Name = isnull(t.SourceName, t.Table_Name) from mdTable t join mdDB d on d.DB_ID = t.DB_ID where t.Table_ID = @Table_ID;
  delete from MDTableDiffStruct where Table_ID = @Table_ID;
  if @Name is null return;
  set @Cols = '';
  set @No = -1;
  while exists (select * from mdField f where f.Table_ID = @Table_ID and f.FieldSrc_Code = 0 and f.IsActive = 1 and f.Field_No > @No)
  begin
    select top 1 @No = f.Field_No, @ID = f.Field_ID, @Col = f.Field_Name, @Key = f.IsKeyFlag,
      @Type = case a.FieldType_Code when 1 then 'integer' when 5 then 'integer' when 51 then 'integer' when 13 then 'int'
        when 2 then 'nvarchar(' + case when isnull(nullif(f.StoreLen, 0), isnull(a.StoreLen, 0)) = 0 then '256'
          when isnull(nullif(f.StoreLen, 0), a.StoreLen) > 2048 then 'max' else cast(isnull(nullif(f.StoreLen, 0), a.StoreLen) as nvarchar(10)) end + ')'
        when 3 then 'nvarchar(max)' when 4 then 'smallint' when 7 then 'smallint' when 6 then 'bigint' when 8 then 'bit'
        when 10 then 'datetime' when 11 then 'datetime' when 12 then 'datetime' when 20 then 'money' when 30 then 'money' when 31 then 'float'
        when 32 then 'decimal(' + cast(isnull(nullif(f.StoreLen, 0), a.StoreLen) as nvarchar(10)) + ',' + cast(isnull(nullif(f.DecLen, 0), isnull(a.DecLen, 0)) as nvarchar(10)) + ')'
        when 40 then 'varbinary(max)' when 41 then 'uniqueidentifier' when 42 then 'timestamp' else null end
    from mdField f join mdAtom a on a.Atom_ID = f.Atom_ID
    where f.Table_ID = @Table_ID and f.FieldSrc_Code = 0 and f.IsActive = 1 and f.Field_No > @No order by f.Field_No;
    if @Type is not null
    begin
      insert into MDTableDiffStruct (Table_ID, Field_Name, Field_ID, Field_No, ModelType, Diff_Code) values (@Table_ID, @Col, @ID, @No, @Type, 1);
      if @Cols <> '' set @Cols = @Cols + ', ';
      set @Cols = @Cols + @Col + ' ' + @Type + case when @Key = 1 then ' primary key' else '' end;
      if @Apply = 1 and @Key = 0 and @Type <> 'timestamp'
      begin
        set @sql = 'if exists (select * from ' + @DB + '..sysobjects where name = ''' + @Name + ''' and type = ''U'') and not exists (select * from '
          + @DB + '.sys.columns where object_id = object_id(''' + @DB + '..' + @Name + ''') and name = ''' + @Col + ''') alter table '
          + @DB + '..' + @Name + ' add ' + @Col + ' ' + @Type;
        exec (@sql);
      end
    end
  end
  if @Apply = 1 and @Cols <> ''
  begin
    set @sql = 'if not exists (select * from ' + @DB + '..sysobjects where name = ''' + @Name + ''' and type = ''U'') create table '
      + @DB + '..' + @Name + ' (' + @Cols + ')';
    exec (@sql);
  end
  set @sql = 'update MDTableDiffStruct set DBColumn = Field_Name, Diff_Code = 0 where Table_ID = ' + cast(@Table_ID as nvarchar(20))
    + ' and Field_Name in (select c.name from ' + @DB + '.sys.columns c where c.object_id = object_id(''' + @DB + '..' + @Name + '''))';
  exec (@sql);
  set @sql = 'insert into MDTableDiffStruct (Table_ID, Field_Name, DBColumn, Diff_Code) select ' + cast(@Table_ID as nvarchar(20))
    + ', c.name, c.name, 2 from ' + @DB + '.sys.columns c where c.object_id = object_id(''' + @DB + '..' + @Name + ''') and not exists '
    + '(select * from MDTableDiffStruct d where d.Table_ID = ' + cast(@Table_ID as nvarchar(20)) + ' and d.Field_Name = c.name)';
  exec (@sql);
end
GO
-- Completes the table @Table_ID that duplicates @FromTable_ID (its name, title and path are the user's): the other columns of the
-- table, its fields and its interfaces are copied from @FromTable_ID, with new ids of the table's app.
create procedure mdTable_Duplicate @FromTable_ID int, @Table_ID int
as
begin
  declare @App int, @No int, @Old int, @New int;
  update mdTable set DB_ID = isnull(DB_ID, (select b.DB_ID from mdTable b where b.Table_ID = @FromTable_ID)),
    SourceName = isnull(SourceName, Table_Name) where Table_ID = @Table_ID;
  update mdTable set TableType_Code = (select b.TableType_Code from mdTable b where b.Table_ID = @FromTable_ID),
    Ancestor_ID = (select b.Ancestor_ID from mdTable b where b.Table_ID = @FromTable_ID),
    IsAbstract = (select b.IsAbstract from mdTable b where b.Table_ID = @FromTable_ID),
    IsActive = (select b.IsActive from mdTable b where b.Table_ID = @FromTable_ID),
    IsHighVolumn = (select b.IsHighVolumn from mdTable b where b.Table_ID = @FromTable_ID),
    IsQueriable = (select b.IsQueriable from mdTable b where b.Table_ID = @FromTable_ID),
    RefForm_ID = (select b.RefForm_ID from mdTable b where b.Table_ID = @FromTable_ID),
    SelectForm_ID = (select b.SelectForm_ID from mdTable b where b.Table_ID = @FromTable_ID),
    SqlWhere = (select b.SqlWhere from mdTable b where b.Table_ID = @FromTable_ID)
  where Table_ID = @Table_ID;
  select @App = App_ID from mdTable where Table_ID = @Table_ID;
  set @No = -1;
  while exists (select * from mdField where Table_ID = @FromTable_ID and Field_No > @No)
  begin
    select top 1 @No = Field_No, @Old = Field_ID from mdField where Table_ID = @FromTable_ID and Field_No > @No order by Field_No;
    exec mymda_ID_Get @App, 1, @New output;
    insert into mdField (Field_ID, Table_ID, Field_No, Field_Name, Field_Title, Category, FieldSrc_Code, Atom_ID, StoreLen, DecLen, Enum_ID, IsKeyFlag,
      IsVisible, IsNullable, IsUnique, IsSearchField, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsDisplayZero, IsReserveField,
      IsExport, IsImport, IsActive, FieldFormatter_ID, Replicate_Code, MaxValue, MinValue, RegExpr_ID, FieldOrder_Code, DefaultExpr_ID, DefaultValue,
      SelectFieldName, SelectExpr_ID, SelectExpr, RefTable_Code, RefTable_ID, RefField_ID, ShowField_ID, RefWhere, Parent_ID, LookupField_ID,
      LookupType_Code, LastSourceName, FieldRight_ID, HintText)
    select @New, @Table_ID, Field_No, Field_Name, Field_Title, Category, FieldSrc_Code, Atom_ID, StoreLen, DecLen, Enum_ID, IsKeyFlag,
      IsVisible, IsNullable, IsUnique, IsSearchField, IsTitleField, IsUpdatable, IsQueriable, IsNeedSave, IsNeedLoad, IsDisplayZero, IsReserveField,
      IsExport, IsImport, IsActive, FieldFormatter_ID, Replicate_Code, MaxValue, MinValue, RegExpr_ID, FieldOrder_Code, DefaultExpr_ID, DefaultValue,
      SelectFieldName, SelectExpr_ID, SelectExpr, RefTable_Code, RefTable_ID, RefField_ID, ShowField_ID, RefWhere, Parent_ID, LookupField_ID,
      LookupType_Code, LastSourceName, FieldRight_ID, HintText
    from mdField where Field_ID = @Old;
  end
  set @No = -1;
  while exists (select * from mdTableInterface where Table_ID = @FromTable_ID and TableInterface_ID > @No)
  begin
    select top 1 @No = TableInterface_ID from mdTableInterface where Table_ID = @FromTable_ID and TableInterface_ID > @No order by TableInterface_ID;
    exec mymda_ID_Get @App, 1, @New output;
    insert into mdTableInterface (TableInterface_ID, Table_ID, FromTable_ID) select @New, @Table_ID, FromTable_ID from mdTableInterface where TableInterface_ID = @No;
  end
end
GO
-- Gives the new entity @Entity_ID its main table: an entity table over the model table @Table_ID (named and titled as the table).
create procedure mdEntity_FromTable @Entity_ID int, @Table_ID int
as
begin
  declare @App int, @New int;
  if @Table_ID is null or exists (select * from mdETable where Entity_ID = @Entity_ID) return;
  select @App = App_ID from mdEntity where Entity_ID = @Entity_ID;
  exec mymda_ID_Get @App, 1, @New output;
  insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, Seq_No, IsMainTable, IsActive, IsChgAsChildChg,
    IsDeleteable, IsInsertable, IsUpdateable, IsHighVolumn, IsQueriable, IsStrongRelation, Refresh_Code)
  select @New, @Entity_ID, Table_ID, Table_Name, Table_Title, 0, 1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0 from mdTable where Table_ID = @Table_ID;
  update mdEntity set METable_ID = @New where Entity_ID = @Entity_ID;
end
GO
-- Completes the entity @Entity_ID that duplicates @FromEntity_ID (its name, title and path are the user's): the other columns of the
-- entity, its tables (their masters and the main table kept by name), its functions and its interfaces are copied with new ids of its app.
create procedure mdEntity_Duplicate @FromEntity_ID int, @Entity_ID int
as
begin
  declare @App int, @No int, @New int;
  update mdEntity set Ancestor_ID = (select b.Ancestor_ID from mdEntity b where b.Entity_ID = @FromEntity_ID),
    IsAbstract = (select b.IsAbstract from mdEntity b where b.Entity_ID = @FromEntity_ID),
    ClientClass_ID = (select b.ClientClass_ID from mdEntity b where b.Entity_ID = @FromEntity_ID),
    ServerClass_ID = (select b.ServerClass_ID from mdEntity b where b.Entity_ID = @FromEntity_ID),
    ClientPluginLoader_ID = (select b.ClientPluginLoader_ID from mdEntity b where b.Entity_ID = @FromEntity_ID),
    ServerPluginLoader_ID = (select b.ServerPluginLoader_ID from mdEntity b where b.Entity_ID = @FromEntity_ID)
  where Entity_ID = @Entity_ID;
  select @App = App_ID from mdEntity where Entity_ID = @Entity_ID;
  set @No = -1;
  while exists (select * from mdETable where Entity_ID = @FromEntity_ID and ETable_ID > @No)
  begin
    select top 1 @No = ETable_ID from mdETable where Entity_ID = @FromEntity_ID and ETable_ID > @No order by ETable_ID;
    exec mymda_ID_Get @App, 1, @New output;
    insert into mdETable (ETable_ID, Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive,
      IsChgAsChildChg, IsDeleteable, IsInsertable, IsUpdateable, IsHighVolumn, IsQueriable, IsStrongRelation, Refresh_Code, SqlWhere)
    select @New, @Entity_ID, Table_ID, ETable_Name, ETable_Title, MasterETable_ID, MasterFieldMap, Seq_No, IsMainTable, IsActive,
      IsChgAsChildChg, IsDeleteable, IsInsertable, IsUpdateable, IsHighVolumn, IsQueriable, IsStrongRelation, Refresh_Code, SqlWhere
    from mdETable where ETable_ID = @No;
  end
  update mdETable set MasterETable_ID = (select m.ETable_ID from mdETable m, mdETable o where o.ETable_ID = mdETable.MasterETable_ID
    and m.Entity_ID = @Entity_ID and m.ETable_Name = o.ETable_Name)
  where Entity_ID = @Entity_ID and MasterETable_ID <> 0;
  update mdEntity set METable_ID = (select m.ETable_ID from mdETable m, mdETable o, mdEntity f where f.Entity_ID = @FromEntity_ID
    and o.ETable_ID = f.METable_ID and m.Entity_ID = @Entity_ID and m.ETable_Name = o.ETable_Name)
  where Entity_ID = @Entity_ID;
  set @No = -1;
  while exists (select * from mdFunction where Entity_ID = @FromEntity_ID and Function_ID > @No)
  begin
    select top 1 @No = Function_ID from mdFunction where Entity_ID = @FromEntity_ID and Function_ID > @No order by Function_ID;
    exec mymda_ID_Get @App, 1, @New output;
    insert into mdFunction (Function_ID, Entity_ID, Function_No, Function_Name, Function_Title, FuncType_ID, ETable_ID, HintText, IsUpdateFunc,
      IsTransaction, IsClientSide, IsServerSide, IsSaveFirst, Refresh_Code, Context_Code, ParamSelect_Code, ParamTable_ID, Permission_ID, IsActive)
    select @New, @Entity_ID, f.Function_No, f.Function_Name, f.Function_Title, f.FuncType_ID,
      (select m.ETable_ID from mdETable m, mdETable o where o.ETable_ID = f.ETable_ID and m.Entity_ID = @Entity_ID and m.ETable_Name = o.ETable_Name),
      f.HintText, f.IsUpdateFunc, f.IsTransaction, f.IsClientSide, f.IsServerSide, f.IsSaveFirst, f.Refresh_Code, f.Context_Code, f.ParamSelect_Code,
      f.ParamTable_ID, f.Permission_ID, f.IsActive
    from mdFunction f where f.Function_ID = @No;
  end
  set @No = -1;
  while exists (select * from mdEntityInterface where Entity_ID = @FromEntity_ID and EntityInterface_ID > @No)
  begin
    select top 1 @No = EntityInterface_ID from mdEntityInterface where Entity_ID = @FromEntity_ID and EntityInterface_ID > @No order by EntityInterface_ID;
    exec mymda_ID_Get @App, 1, @New output;
    insert into mdEntityInterface (EntityInterface_ID, Entity_ID, FromEntity_ID) select @New, @Entity_ID, FromEntity_ID from mdEntityInterface where EntityInterface_ID = @No;
  end
end
