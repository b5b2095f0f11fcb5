-- User database (DB_ID 10, catalog MDA_User, connection string UserDB): databases, sections, users, roles, logins,
-- sessions and ids. Batches are separated by GO.
create table mymda_AppDB (DB_ID int primary key, RealDB_Name nvarchar(100), Timestamp rowversion);
create table mymda_Section (Section_ID int primary key, Section_Name nvarchar(50), Section_Title nvarchar(200), HintText nvarchar(max), DesignOn bit,
  DB_Name nvarchar(100), UUID uniqueidentifier, Timestamp rowversion);
create table mymda_User (User_ID int, Section_ID int, User_No nvarchar(50), User_Name nvarchar(100), IsActive bit, Timestamp rowversion,
  primary key (User_ID, Section_ID));
create table mymda_UserLogin (User_ID int, Section_ID int, Password nvarchar(100), DefaultRole_ID int, Timestamp rowversion, primary key (User_ID, Section_ID));
create table mymda_Role (Role_ID int, Section_ID int, Role_No nvarchar(50), Role_Title nvarchar(200), IsActive bit, IsUser bit default 0, Timestamp rowversion, primary key (Role_ID, Section_ID));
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
-- ==== MDA.Support: the tables that the support screens read and write, and their rows (ids 2902001-2903999) ====
-- permissions (a tree by Parent_ID) and the permissions of each role (PermissionManage reads Permission_ID by Role_ID); the
-- report formats assigned to each role (mymda_ReportFmtAssign, read by ChildFormBase's ReportDesign); the option values of the
-- option screens (FieldValueHelper: a value a field, for a section and optionally a role or a user)
create table mymda_Permission (Permission_ID int primary key, Parent_ID int, Permission_Name nvarchar(100), Permission_Title nvarchar(200), Timestamp rowversion);
create table mymda_RolePermission (Role_ID int, Permission_ID int, Timestamp rowversion, primary key (Role_ID, Permission_ID));
create table mymda_ReportFmtAssign (Role_ID int, ReportFmt_ID int, Timestamp rowversion, primary key (Role_ID, ReportFmt_ID));
-- a section records the section it was copied from
alter table mymda_Section add FromSection_ID int;
create table mymda_PreferFieldValue (PreferFieldValue_ID int primary key, Table_ID int, Field_ID int, Role_ID int, User_ID int, Section_ID int,
  RecSrc_Code int, ValueStr nvarchar(max), Timestamp rowversion);
GO
-- a second role, which the administrator has too, and a user who has it ("user1", password "user1")
insert into mymda_Role (Role_ID, Section_ID, Role_No, Role_Title, IsActive) values (2902001, 1, 'user', 'Users', 1);
insert into mymda_User (User_ID, Section_ID, User_No, User_Name, IsActive) values (2902002, 1, 'user1', 'User one', 1);
insert into mymda_UserLogin (User_ID, Section_ID, Password, DefaultRole_ID) values (2902002, 1, 'user1', 2902001);
insert into mymda_UserRole (User_ID, Role_ID, Section_ID) values (2902002, 2902001, 1), (2, 2902001, 1);
insert into mymda_Permission (Permission_ID, Parent_ID, Permission_Name, Permission_Title) values
  (2902011, 0, 'System', 'System'), (2902012, 2902011, 'Users', 'Users'), (2902013, 2902011, 'Sections', 'Sections'),
  (2902014, 2902011, 'Sessions', 'Sessions'), (2902015, 0, 'Reports', 'Reports'), (2902016, 2902015, 'ReportDesign', 'Design reports');
insert into mymda_RolePermission (Role_ID, Permission_ID) values (1, 2902011), (1, 2902012), (1, 2902013), (1, 2902014);
-- the session log: two old sessions
insert into mymda_Session (Session_ID, User_ID, Section_ID, ComputerName, Login_Time, Logout_Time) values
  ('5c0a7d3e-1f2b-4c8d-9e6f-2902000000a1', 2, 1, 'localhost', '2020-01-06 09:00:00', '2020-01-06 17:00:00'),
  ('5c0a7d3e-1f2b-4c8d-9e6f-2902000000a2', 2902002, 1, 'localhost', '2021-03-01 09:00:00', '2021-03-01 12:00:00');
-- ==== end of MDA.Support ====
-- ==== the designer, part 2: the queries that the users save (mymda_QBE) and the records they keep to fill new records from ====
create table mymda_QBE (QBE_ID int primary key, Entity_ID int, Role_ID int, User_ID int, UserRank_Code int, QBE_Title nvarchar(200), QBEValue nvarchar(max),
  Timestamp rowversion);
create table mymda_RecSaving (RecSaving_ID int primary key, Table_ID int, User_ID int, RecType_Code int, SavingProj_Title nvarchar(200),
  RecValue nvarchar(max), IsPrefer bit, Timestamp rowversion);
-- ==== end of the designer, part 2 ====
