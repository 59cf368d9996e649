-- Closing master records (Home Close*/VerifyClose*): a close request of a record goes up the approval hierarchy of
-- its closing operation; the last approval closes the record (a bank account is closed afterwards, by CloseBankAccounts).

insert into masteroperations (moid, operationcode, operationdescription) values
    (900, 'CloseBank', 'Bank Account Closing'),
    (901, 'CloseCostCenter', 'Cost Center Closing'),
    (902, 'CloseDCA', 'Account Head Closing'),
    (903, 'CloseSubDCA', 'Sub Account Head Closing'),
    (904, 'CloseIT', 'IT Code Closing'),
    (905, 'CloseClient', 'Client Closing'),
    (906, 'CloseSubClient', 'Sub Client Closing'),
    (907, 'CloseTermLoanAgency', 'Term Loan Agency Closing')
on conflict (moid) do nothing;

update masteroperations set notificationpath = p.path
from (values
    (900, 'Home/VerifyCloseBank'), (901, 'Home/VerifyCloseCostCenter'), (902, 'Home/VerifyCloseDCA'), (903, 'Home/VerifyCloseSubDCA'),
    (904, 'Home/VerifyCloseIT'), (905, 'Home/VerifyCloseClient'), (906, 'Home/VerifyCloseSubClient'), (907, 'Home/VerifyCloseTLAgency')) as p (moid, path)
where masteroperations.moid = p.moid;

-- closingfor: the master ('Bank', 'CostCenter', 'DCA', 'SubDCA', 'IT', 'Client', 'SubClient', 'TermLoanAgency'), recordcode
-- its code. status: '0' waiting, 'Active' approved (a bank account waiting for its final close), 'Closed', 'Returned', 'Rejected'.
create table closerequests (
    closeid     serial primary key,
    closingfor  varchar(20) not null,
    moid        int not null references masteroperations (moid),
    recordcode  varchar(50) not null,
    recordname  varchar(200),
    closingdate date,
    remarks     text,
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 4, 'Closing', 'Closing', 'Closing', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Close bank accounts', 'Home/VerifyCloseBank', 'VerifyCloseBank', 30),
    ('Close cost centers', 'Home/VerifyCloseCostCenter', 'VerifyCloseCostCenter', 31),
    ('Close account heads', 'Home/VerifyCloseDCA', 'VerifyCloseDCA', 32),
    ('Close sub account heads', 'Home/VerifyCloseSubDCA', 'VerifyCloseSubDCA', 33),
    ('Close IT codes', 'Home/VerifyCloseIT', 'VerifyCloseIT', 34),
    ('Close clients', 'Home/VerifyCloseClient', 'VerifyCloseClient', 35),
    ('Close sub clients', 'Home/VerifyCloseSubClient', 'VerifyCloseSubClient', 36),
    ('Close term loan agencies', 'Home/VerifyCloseTLAgency', 'VerifyCloseTLAgency', 37)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Report', 4, 'Closing', 'Closing', 'Reports', 'Closing requests', 'Home/CloseDetailsForAll', 'CloseDetailsForAll', 10);
