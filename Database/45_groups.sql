-- Account groups and ledgers (LedgerController; approvals 126 groups, 128 sub groups, 130 child groups, 132 ledgers).

-- The natures a group belongs to (GetNatureofGroups).
create table naturofgroups (
    naturegroupid   int primary key,
    naturegroupname varchar(50) not null unique
);

insert into naturofgroups (naturegroupid, naturegroupname) values
    (1, 'Assets'),
    (2, 'Liabilities'),
    (3, 'Income'),
    (4, 'Expenditure');

-- Where an income or expenditure group goes in the accounts (GetIncomeExpenditureAccountHeads).
create table incomeexpaccountheads (
    incomeexpenditureid int primary key,
    incomeexpenditure   varchar(100) not null unique,
    naturegroupid       int not null references naturofgroups (naturegroupid)
);

insert into incomeexpaccountheads (incomeexpenditureid, incomeexpenditure, naturegroupid) values
    (1, 'Direct Income', 3),
    (2, 'Indirect Income', 3),
    (3, 'Direct Expenditure', 4),
    (4, 'Indirect Expenditure', 4);

-- Master groups (MasterGroup; GroupId is id as text). status: '0' waits for approval, then 'Active', 'Returned', 'Rejected'.
create table mastergroups (
    id                  serial primary key,
    naturegroupid       int not null references naturofgroups (naturegroupid),
    groupname           varchar(100) not null,
    groupdesc           varchar(200),
    grossprofitcalc     varchar(3),
    incomeexpenditureid int references incomeexpaccountheads (incomeexpenditureid),
    status              varchar(20) not null default 'Active',
    createdby           varchar(100),
    createddate         timestamp not null default now(),
    modifiedby          varchar(100),
    modifieddate        timestamp
);

-- Sub groups of a master group (parentid null) and child groups (parentid: the sub group or child group above).
create table subgroups (
    id           serial primary key,
    groupid      int not null references mastergroups (id),
    parentid     int references subgroups (id),
    name         varchar(100) not null,
    description  varchar(200),
    status       varchar(20) not null default 'Active',
    createdby    varchar(100),
    createddate  timestamp not null default now(),
    modifiedby   varchar(100),
    modifieddate timestamp
);

-- What a ledger is kept for: its account heads come from the DCAs, the sub-DCAs, or none (general).
create table ledgertypes (
    ledgertypeid   int primary key,
    ledgertypename varchar(50) not null unique
);

insert into ledgertypes (ledgertypeid, ledgertypename) values
    (1, 'DCA'),
    (2, 'Sub DCA'),
    (3, 'General');

create table ledgers (
    ledgerid        serial primary key,
    ledgertypeid    int not null references ledgertypes (ledgertypeid),
    accounthead     varchar(50),
    accountheadref  varchar(200),
    groupid         int not null references mastergroups (id),
    subgroupid      int references subgroups (id),
    ledgervaluetype varchar(10),
    ledgername      varchar(200) not null,
    openingbalance  numeric(18,2) not null default 0,
    balanceasondate date,
    status          varchar(20) not null default 'Active',
    createdby       varchar(100),
    createddate     timestamp not null default now(),
    modifiedby      varchar(100),
    modifieddate    timestamp
);

insert into masteroperations (moid, operationcode, operationdescription) values
    (132, 'Ledger', 'Ledger Creation')
on conflict (moid) do nothing;

update masteroperations set notificationpath = 'AccountsApproval/VerifyLedger' where moid = 132;

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Groups', 'Ledger/GroupAndSubGroup', 'GroupAndSubGroup', 25),
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Ledgers', 'Ledger/Index', 'Index', 26),
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Groups tree', 'Ledger/GroupsTreeView', 'GroupsTreeView', 27);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify groups', 'AccountsApproval/VerifyMasterGroups', 'VerifyMasterGroups', 30),
    ('Verify sub groups', 'AccountsApproval/VerifySubGroups', 'VerifySubGroups', 31),
    ('Verify child groups', 'AccountsApproval/VerifyChildGroups', 'VerifyChildGroups', 32),
    ('Verify ledgers', 'AccountsApproval/VerifyLedger', 'VerifyLedger', 33)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
