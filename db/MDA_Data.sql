-- Business database (DB_ID 11, catalog MDA_Data, the section's database): the ids of its sections.
create table mymda_ID (Section_ID int primary key, NextID int not null);
GO
insert into mymda_ID (Section_ID, NextID) values (0, 3000000), (1, 3000000);
