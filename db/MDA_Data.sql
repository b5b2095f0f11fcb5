-- Business database (DB_ID 11, catalog MDA_Data, the section's database): the ids of its sections.
create table mymda_ID (Section_ID int primary key, NextID int not null);
GO
insert into mymda_ID (Section_ID, NextID) values (0, 3000000), (1, 3000000);
GO
-- MyApp (app 10, client library MyApp): the business tables of the sample application and a few rows. Products sit under their
-- group (ProductGroupID), order details under their bill (OrderBillID); SubTotal = Price * Quatity, Amount = sum of SubTotal.
create table ProductGroups (ID int primary key, Name nvarchar(100), Parent_ID int, Timestamp rowversion);
create table Products (ID int primary key, ProductGroupID int, Name nvarchar(100), Price decimal(18, 2), Unit int, Timestamp rowversion);
create table OrderBills (ID int primary key, BillNo nvarchar(50), Amount decimal(18, 2), Timestamp rowversion);
create table OrderDetails (ID int primary key, OrderBillID int, ProductID int, Price decimal(18, 2), Quatity decimal(18, 2),
  SubTotal decimal(18, 2), Timestamp rowversion);
create table Sample1 (ID int primary key, Name nvarchar(100), Timestamp rowversion);
GO
insert into ProductGroups (ID, Name, Parent_ID) values (1, 'Fruit', null), (2, 'Drinks', null), (3, 'Citrus', 1);
insert into Products (ID, ProductGroupID, Name, Price, Unit) values (1, 1, 'Apple', 3.50, 2), (2, 1, 'Pear', 4.00, 2), (3, 2, 'Tea', 12.00, 3),
  (4, 3, 'Orange', 5.00, 1);
insert into OrderBills (ID, BillNo, Amount) values (1, 'B0001', 19.00);
insert into OrderDetails (ID, OrderBillID, ProductID, Price, Quatity, SubTotal) values (1, 1, 1, 3.50, 2, 7.00), (2, 1, 3, 12.00, 1, 12.00);
insert into Sample1 (ID, Name) values (1, 'Sample one'), (2, 'Sample two');
GO
-- The order of the order details
alter table OrderDetails add Seq_No int;
GO
update OrderDetails set Seq_No = ID;
