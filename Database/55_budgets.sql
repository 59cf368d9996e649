-- Budgets: a cost centre's yearly budget (ccbudgets, MOID 134), its split over account heads (dcabudgets, MOID 136, approved
-- per cost centre and year: the approval record is the ccbudgetid), and amendments of both (MOIDs 140 and 142).
-- Status: '0' waiting for approval, 'Active', 'Returned', 'Rejected'; a staged DCA amendment is 'Temp'.
-- balancebudget: the cost centre's budget not given to its account heads.

alter table ccbudgets
    add column remarks      text,
    add column modifiedby   varchar(100),
    add column modifieddate timestamp;

alter table dcabudgets
    add column remarks      text,
    add column modifiedby   varchar(100),
    add column modifieddate timestamp;

create table ccbudgetamendments (
    ccbudgetamendmentid serial primary key,
    budgetid            int not null references ccbudgets (ccbudgetid),
    amendmenttype       varchar(20) not null,
    amendedvalue        numeric(18,2) not null,
    oldbudget           numeric(18,2),
    oldbudgetbalance    numeric(18,2),
    newbudget           numeric(18,2),
    newbudgetbalance    numeric(18,2),
    status              varchar(20) not null,
    createdby           varchar(100),
    createddate         timestamp not null default now(),
    modifiedby          varchar(100),
    modifieddate        timestamp
);

create table dcabudgetamendments (
    dcabudgetamendmentid serial primary key,
    ccbudgetid           int not null references ccbudgets (ccbudgetid),
    dcacode              varchar(20) not null,
    amendmenttype        varchar(20) not null,
    amendedvalue         numeric(18,2) not null,
    status               varchar(20) not null,
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

-- The budget screens: the hub for Super Admin, the approval screens for the approving roles.
insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', m.areaid, m.area, m.area, m.area, m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    (3, 'Budgets', 'Budgets', 'Budget/Index', 'Index', 40),
    (2, 'Approvals', 'Approve CC budgets', 'AccountsApproval/CostCenterBudgetApproval', 'CostCenterBudgetApproval', 41),
    (2, 'Approvals', 'Verify DCA budgets', 'AccountsApproval/VerifyDCABudget', 'VerifyDCABudget', 42),
    (2, 'Approvals', 'Verify CC budget amendments', 'AccountsApproval/VerifyCCAmendBudget', 'VerifyCCAmendBudget', 43),
    (2, 'Approvals', 'Verify DCA budget amendments', 'AccountsApproval/VerifyDCABudgetAmend', 'VerifyDCABudgetAmend', 44)) as m (areaid, area, li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108) and (r.roleid = 100 or m.area = 'Approvals');
