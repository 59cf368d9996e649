-- Users: departments, designations and employee categories for the user form; cost centres to work in.
create table departments (
    departmentid   serial primary key,
    departmentname varchar(100) not null unique,
    status         varchar(20) not null default 'Active',
    createdby      varchar(100),
    createddate    timestamp not null default now()
);

create table designations (
    designationid   serial primary key,
    designationname varchar(100) not null unique,
    status          varchar(20) not null default 'Active',
    createdby       varchar(100),
    createddate     timestamp not null default now()
);

-- Employee categories; an employee of a category reports to one of the category named by reporttoid.
create table empcategorys (
    categoryid   serial primary key,
    categorycode varchar(20) not null unique,
    categoryname varchar(100) not null unique,
    reporttoid   int references empcategorys (categoryid),
    roleid       int references userroles (roleid)
);

insert into departments (departmentname, createdby) values ('Administration', 'setup'), ('Accounts', 'setup'), ('Projects', 'setup');
insert into designations (designationname, createdby) values ('Manager', 'setup'), ('Accountant', 'setup'), ('Engineer', 'setup');
insert into empcategorys (categorycode, categoryname, reporttoid) values ('MGMT', 'Management', null);
insert into empcategorys (categorycode, categoryname, reporttoid) values ('STAFF', 'Staff', 1), ('WORKER', 'Worker', 2);

insert into costcenters (cc_code, cc_name, cc_type) values
    ('CC-01', 'Head Office', 'Non Performing'),
    ('CC-02', 'Site North', 'Performing'),
    ('CC-03', 'Site South', 'Performing');
