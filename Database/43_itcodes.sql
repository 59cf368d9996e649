-- IT codes that account heads (DCAs) name (Home/AddNewITCode; approval 114 AccountsApproval/ApproveIT).
-- status: '0' waiting (approvals, moid 114, recordid itid), 'Active', 'Returned', 'Rejected'.
create table itcodes (
    itid          serial primary key,
    itcode        varchar(20) not null unique,
    itname        varchar(200) not null,
    naturegroupid varchar(20),
    groupid       varchar(20),
    subgroupid    varchar(20),
    date          timestamp not null default now(),
    status        varchar(20) not null default 'Active',
    createdby     varchar(100),
    modifiedby    varchar(100),
    modifieddate  timestamp
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'IT codes', 'Home/AddNewITCode', 'AddNewITCode', 23);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', 'Approve IT codes', 'AccountsApproval/ApproveIT', 'ApproveIT', 24
from userroles r where r.roleid in (100, 102, 104, 106, 108);
