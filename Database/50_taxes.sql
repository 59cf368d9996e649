-- Tax master (Accounts/CreateTaxes: general taxes, MOID 118; GST taxes, MOID 120) and term-loan agencies (Home/TermLoanAgency, MOID 236).

insert into masteroperations (moid, operationcode, operationdescription) values
    (118, 'GeneralTax', 'General Tax Creation'),
    (120, 'GSTTax', 'GST Tax Creation')
on conflict (moid) do nothing;

update masteroperations set notificationpath = p.path
from (values
    (118, 'AccountsApproval/VerifyTaxGeneral'),
    (120, 'AccountsApproval/VerifyTaxGST')) as p (moid, path)
where masteroperations.moid = p.moid;

-- A tax head: taxtype 'General' (MOID 118) or 'GST' (MOID 120), against an account head (dcaid, taxfor = its code)
-- and sub account head; GST taxes carry a state. status: '0' waiting for approval, then 'Active', 'Returned', 'Rejected'.
create table taxes (
    taxid          serial primary key,
    taxtype        varchar(10) not null check (taxtype in ('General', 'GST')),
    moid           int not null references masteroperations (moid),
    dcaid          int,
    taxfor         varchar(20),
    subdca         varchar(50),
    taxname        varchar(200),
    taxno          varchar(100),
    stateid        int references states (state_id),
    applicablefrom date,
    remarks        text,
    status         varchar(20) not null,
    createdby      varchar(100),
    createddate    timestamp not null default now()
);

-- Lending agencies of term loans: agencyid is the agency's code ('TLA-001'); the nature/group/sub group it is
-- accounted under; status 'Closed' once its close is approved (52_closing.sql).
create table termloanagencies (
    id              serial primary key,
    agencyid        varchar(20) not null unique,
    agencyname      varchar(200) not null,
    agencyaddress   text,
    naturegroupid   varchar(20),
    groupid         varchar(20),
    subgroupid      varchar(20),
    status          varchar(20) not null,
    createdby       varchar(100),
    createddate     timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Taxes', 'Accounts/CreateTaxes', 'CreateTaxes', 20),
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Term loan agencies', 'Home/TermLoanAgency', 'TermLoanAgency', 21);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify general taxes', 'AccountsApproval/VerifyTaxGeneral', 'VerifyTaxGeneral', 20),
    ('Verify GST taxes', 'AccountsApproval/VerifyTaxGST', 'VerifyTaxGST', 21),
    ('Verify term loan agencies', 'AccountsApproval/VerifyTermLoanAgency', 'VerifyTermLoanAgency', 22)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
