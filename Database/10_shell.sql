-- Site shell: the menus of each role and the approval screen each master operation's notifications lead to.

-- A role's menu items; type says which menu: 'Main' (GetMenuItems), 'Report' (GetMenuReportItems),
-- 'Configuration' (GetMenuConfigurationItems). ul = the menu heading, li = the link text, path = Controller/Action.
create table menuitems (
    menuitemid             serial primary key,
    roleid                 int not null references userroles (roleid),
    type                   varchar(20) not null check (type in ('Main', 'Report', 'Configuration')),
    firmfunctionalareaid   int not null default 0,
    firmfunctionalareaname varchar(100),
    groupname              varchar(100),
    ul                     varchar(100),
    li                     varchar(100) not null,
    subli                  varchar(100),
    path                   varchar(200) not null,
    page                   varchar(100),
    sortorder              int not null default 0
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 0, 'Home', 'Home', 'Home', 'Dashboard', 'Login/LandingPage', 'LandingPage', 1),
    (100, 'Main', 1, 'Business set-up', 'Set-up', 'Business set-up', 'Set-up status', 'Home/BasicBusinessInfoSetup', 'BasicBusinessInfoSetup', 2),
    (100, 'Main', 1, 'Business set-up', 'Set-up', 'Business set-up', 'Masters status', 'Home/MasterViews', 'MasterViews', 3),
    (100, 'Main', 1, 'Business set-up', 'Set-up', 'Business set-up', 'Firm profile', 'BusinessInfo/BasicBusinessInfo', 'BasicBusinessInfo', 4),
    (100, 'Main', 1, 'Business set-up', 'Set-up', 'Business set-up', 'Approval hierarchy', 'Home/BusinessInfoApprovalHierarchy', 'BusinessInfoApprovalHierarchy', 5),
    (100, 'Main', 1, 'Business set-up', 'Set-up', 'Business set-up', 'Role operations', 'Home/BusinessInfoRoleOperations', 'BusinessInfoRoleOperations', 6),
    (100, 'Main', 1, 'Business set-up', 'Set-up', 'Business set-up', 'Role design', 'Home/BusinessInfoRolesDesign', 'BusinessInfoRolesDesign', 7),
    (100, 'Main', 1, 'Business set-up', 'Users', 'Business set-up', 'Users', 'Home/AddBusinessUsers', 'AddBusinessUsers', 8),
    (100, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', 'Approvals', 'AccountsApproval/Index', 'Index', 9),
    (100, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', 'Verify users', 'AccountsApproval/VerifyUsers', 'VerifyUsers', 10),
    (100, 'Report', 1, 'Business set-up', 'Workflow status', 'Reports', 'Set-up workflow status', 'Home/BasicBusinessInfoSetup', 'BasicBusinessInfoSetup', 1),
    (100, 'Report', 1, 'Business set-up', 'Workflow status', 'Reports', 'Masters workflow status', 'Home/MasterViews', 'MasterViews', 2),
    (100, 'Configuration', 1, 'Business set-up', 'Configuration', 'Configuration', 'Approval hierarchy', 'Home/BusinessInfoApprovalHierarchy', 'BusinessInfoApprovalHierarchy', 1),
    (100, 'Configuration', 1, 'Business set-up', 'Configuration', 'Configuration', 'Role operations', 'Home/BusinessInfoRoleOperations', 'BusinessInfoRoleOperations', 2),
    (100, 'Configuration', 1, 'Business set-up', 'Configuration', 'Configuration', 'Role design', 'Home/BusinessInfoRolesDesign', 'BusinessInfoRolesDesign', 3);

-- The other fixed roles approve what the hierarchy gives them.
insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', m.areaid, m.area, m.area, m.area, m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    (0, 'Home', 'Dashboard', 'Login/LandingPage', 'LandingPage', 1),
    (2, 'Approvals', 'Approvals', 'AccountsApproval/Index', 'Index', 2),
    (2, 'Approvals', 'Verify users', 'AccountsApproval/VerifyUsers', 'VerifyUsers', 3)) as m (areaid, area, li, path, page, sortorder)
where r.roleid in (102, 104, 106, 108);

-- The screen where a master operation's waiting records are approved (the notifications link there).
alter table masteroperations add column notificationpath varchar(200);

update masteroperations set notificationpath = p.path
from (values
    (102, 'Home/BusinessInfoRolesDesign'),
    (106, 'AccountsApproval/ApproveCostCenter'),
    (108, 'AccountsApproval/VerifyDCA'),
    (110, 'AccountsApproval/VerifySubDCA'),
    (114, 'AccountsApproval/ApproveIT'),
    (116, 'AccountsApproval/VerifyClient'),
    (126, 'AccountsApproval/VerifyMasterGroups'),
    (128, 'AccountsApproval/VerifySubGroups'),
    (130, 'AccountsApproval/VerifyChildGroups'),
    (134, 'AccountsApproval/CostCenterBudgetApproval'),
    (136, 'AccountsApproval/VerifyDCABudget'),
    (140, 'AccountsApproval/VerifyCCAmendBudget'),
    (142, 'AccountsApproval/VerifyDCABudgetAmend'),
    (176, 'AccountsApproval/VerifySubClient'),
    (192, 'AccountsApproval/VerifyUsers'),
    (196, 'AccountsApproval/VerifyUsers'),
    (236, 'AccountsApproval/VerifyTermLoanAgency'),
    (240, 'AccountsApproval/VerifyBankAccounts'),
    (260, 'AccountsApproval/VerifyTaxGeneral')) as p (moid, path)
where masteroperations.moid = p.moid;
