-- Rows a first start needs: the fixed roles and the first login (see README).
insert into userroles (roleid, rolecode, rolename, applicableforcc) values
    (100, 'SuperAdmin', 'Super Admin', 'No'),
    (102, 'ChiefDirector', 'Chief Director', 'No'),
    (104, 'SalesManager', 'Sales Manager', 'Yes'),
    (106, 'OfficeStaff', 'Office Staff', 'Yes'),
    (108, 'HRManager', 'HR Manager', 'No');

insert into employees (username, password, isfirsttimelogin, firstname, lastname, workemail, status, createdby)
values ('admin', 'admin123', true, 'System', 'Administrator', 'admin@lanromex.local', 'Active', 'setup');

insert into users (username, password, roleid, isfirsttimelogin, status, createdby)
values ('admin', 'admin123', 100, false, 'Active', 'setup');
