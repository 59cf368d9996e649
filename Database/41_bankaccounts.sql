-- The firm's bank accounts (Home/AddBankDetails; approval 240 AccountsApproval/VerifyBankAccounts).
-- status: '0' waiting (approvals, moid 240, recordid bankid), 'Active', 'Returned', 'Rejected'.
create table bankdetails (
    bankid            serial primary key,
    bankname          varchar(200) not null,
    accountholdername varchar(200),
    accountno         varchar(50) not null,
    accopeningdate    date,
    accounttype       varchar(30),
    openingbalance    numeric(18,2) not null default 0,
    minimumbalance    numeric(18,2) not null default 0,
    balanceason       date,
    banklocation      varchar(200),
    naturegroupid     varchar(20),
    groupid           varchar(20),
    subgroupid        varchar(20),
    status            varchar(20) not null default 'Active',
    createdby         varchar(100),
    createddate       timestamp not null default now(),
    modifiedby        varchar(100),
    modifieddate      timestamp
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Bank accounts', 'Home/AddBankDetails', 'AddBankDetails', 21);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', 'Verify bank accounts', 'AccountsApproval/VerifyBankAccounts', 'VerifyBankAccounts', 21
from userroles r where r.roleid in (100, 102, 104, 106, 108);
