-- User database (DB_ID 10, catalog MDA_User, connection string UserDB): databases, sections, users, roles, logins,
-- sessions and ids. Batches are separated by GO.
create table mymda_AppDB (DB_ID int primary key, RealDB_Name nvarchar(100), Timestamp rowversion);
create table mymda_Section (Section_ID int primary key, Section_Name nvarchar(50), Section_Title nvarchar(200), HintText nvarchar(max), DesignOn bit,
  DB_Name nvarchar(100), UUID uniqueidentifier, Timestamp rowversion);
create table mymda_User (User_ID int primary key, Section_ID int, User_No nvarchar(50), User_Name nvarchar(100), IsActive bit, Timestamp rowversion);
create table mymda_UserLogin (User_ID int, Section_ID int, Password nvarchar(100), DefaultRole_ID int, Timestamp rowversion, primary key (User_ID, Section_ID));
create table mymda_Role (Role_ID int, Section_ID int, Role_No nvarchar(50), Role_Title nvarchar(200), IsActive bit, Timestamp rowversion, primary key (Role_ID, Section_ID));
create table mymda_UserRole (User_ID int, Role_ID int, Section_ID int, Timestamp rowversion, primary key (User_ID, Role_ID, Section_ID));
create table mymda_Session (Session_ID uniqueidentifier primary key, User_ID int, Section_ID int, ComputerName nvarchar(100), Login_Time datetime default getdate(),
  Logout_Time datetime, Timestamp rowversion);
create table mymda_AppEnv (AppEnv_ID int primary key, AppEnv_Name nvarchar(100), AppEnv_Value nvarchar(200), Timestamp rowversion);
create table mymda_FormViewPrefer (Form_ID int, User_ID int, FormView_ID int, Timestamp rowversion, primary key (Form_ID, User_ID));
create table mymda_FormViewAssign (Form_ID int, Role_ID int, FormView_ID int, Timestamp rowversion, primary key (Form_ID, Role_ID));
create table mymda_ID (Section_ID int primary key, NextID int not null);
create table mymda_ReportFmtPrefer (User_ID int, Form_ID int, ReportFmt_ID int, Timestamp rowversion, primary key (User_ID, Form_ID));
GO
insert into mymda_AppDB (DB_ID, RealDB_Name) values (1, 'MDA_Model'), (10, 'MDA_User'), (11, 'MDA_Data');
insert into mymda_Section (Section_ID, Section_Name, Section_Title, HintText, DesignOn, DB_Name, UUID) values
  (1, 'Main', 'Main section', '', 1, 'MDA_Data', '0b6a3f0e-52a4-4c36-9d42-6f3a2a6c1001');
-- "System" is the account of the server's own session (SessionService.SystemLogin, empty password); "admin" logs in from the client
insert into mymda_User (User_ID, Section_ID, User_No, User_Name, IsActive) values (1, 1, 'System', 'System', 1), (2, 1, 'admin', 'Administrator', 1);
insert into mymda_UserLogin (User_ID, Section_ID, Password, DefaultRole_ID) values (1, 1, '', 1), (2, 1, 'admin', 1);
insert into mymda_Role (Role_ID, Section_ID, Role_No, Role_Title, IsActive) values (1, 1, 'admin', 'Administrators', 1);
insert into mymda_UserRole (User_ID, Role_ID, Section_ID) values (1, 1, 1), (2, 1, 1);
insert into mymda_ID (Section_ID, NextID) values (1, 3000000);
-- an application setting (entity mymda_AppEnv; the server fetches its rows through the plugin DataFetcherFromDB)
insert into mymda_AppEnv (AppEnv_ID, AppEnv_Name, AppEnv_Value) values (1, 'Section', 'Main');
-- ==== the designer, part 2 (issue 16): the queries that the users save (mymda_QBE) and the records they keep to fill new records from ====
create table mymda_QBE (QBE_ID int primary key, Entity_ID int, Role_ID int, User_ID int, UserRank_Code int, QBE_Title nvarchar(200), QBEValue nvarchar(max),
  Timestamp rowversion);
create table mymda_RecSaving (RecSaving_ID int primary key, Table_ID int, User_ID int, RecType_Code int, SavingProj_Title nvarchar(200),
  RecValue nvarchar(max), IsPrefer bit, Timestamp rowversion);
-- ==== end of the designer, part 2 ====
