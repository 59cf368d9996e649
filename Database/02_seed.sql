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

-- Master operations whose records go through the approval hierarchy (ids as the screens name them).
insert into masteroperations (moid, operationcode, operationdescription) values
    (102, 'RoleDesign', 'Role Design'),
    (106, 'CostCenter', 'Cost Center Creation'),
    (108, 'DCA', 'Account Head Creation'),
    (110, 'SubDCA', 'Sub Account Head Creation'),
    (114, 'ITCode', 'IT Code Creation'),
    (116, 'Client', 'Client Creation'),
    (126, 'Group', 'Group Creation'),
    (128, 'SubGroup', 'Sub Group Creation'),
    (130, 'ChildGroup', 'Child Group Creation'),
    (134, 'CCBudget', 'Cost Center Budget Assignment'),
    (136, 'DCABudget', 'Account Head Budget Assignment'),
    (140, 'CCBudgetAmend', 'Cost Center Budget Amendment'),
    (142, 'DCABudgetAmend', 'Account Head Budget Amendment'),
    (176, 'SubClient', 'Sub Client Creation'),
    (192, 'UserCreation', 'User Creation'),
    (196, 'EmployeeRoleAssign', 'Employee Role Assignment'),
    (236, 'TermLoanAgency', 'Term Loan Agency Creation'),
    (240, 'BankAccount', 'Bank Account Creation'),
    (260, 'Taxes', 'Taxes Creation');
