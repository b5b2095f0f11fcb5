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
