-- Account heads (DCA, Home DCA screens; approval 108) and sub account heads (sub-DCA, approval 110).

-- The kinds of tax a tax DCA carries (GetTypeOfTaxes) and which way it runs (GetNatureOfTaxes).
create table typeoftaxes (
    typeoftaxid   int primary key,
    typeoftaxname varchar(50) not null unique
);

insert into typeoftaxes (typeoftaxid, typeoftaxname) values
    (1, 'GST'),
    (2, 'TDS'),
    (3, 'General');

create table natureoftaxes (
    natureoftaxid   int primary key,
    natureoftaxname varchar(50) not null unique
);

insert into natureoftaxes (natureoftaxid, natureoftaxname) values
    (1, 'Payable'),
    (2, 'Receivable');

-- A DCA: dcatypeid 1 general, 2 tax; the cost-centre types and tax numbers it applies to; status '0' waits for approval,
-- then 'Active', 'Returned', 'Rejected'.
alter table dcas
    add column dcatypeid     int not null default 1,
    add column typeoftaxid   int references typeoftaxes (typeoftaxid),
    add column natureoftaxid int references natureoftaxes (natureoftaxid),
    add column itcodeid      int,
    add column itcheck       varchar(3),
    add column cctypeids     int[] not null default '{}',
    add column taxnoids      int[] not null default '{}',
    add column createdby     varchar(100),
    add column createddate   timestamp not null default now(),
    add column modifiedby    varchar(100),
    add column modifieddate  timestamp;

create table subdcas (
    subdcaid     serial primary key,
    dcaid        int not null references dcas (dcaid),
    subdcacode   varchar(20) not null unique,
    subdcaname   varchar(200) not null,
    itcodeid     int,
    status       varchar(20) not null default 'Active',
    createdby    varchar(100),
    createddate  timestamp not null default now(),
    modifiedby   varchar(100),
    modifieddate timestamp
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Account heads (DCA)', 'Home/DCA', 'DCA', 28),
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Sub account heads', 'Home/SubDCA', 'SubDCA', 29);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify DCA', 'AccountsApproval/VerifyDCA', 'VerifyDCA', 34),
    ('Verify sub DCA', 'AccountsApproval/VerifySubDCA', 'VerifySubDCA', 35)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
