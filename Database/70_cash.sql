-- Cash: general payments by cash (operation 146), cost-centre cash transfers (148), the central day book
-- (cash given to a cost centre or a bank).
insert into masteroperations (moid, operationcode, operationdescription) values
    (146, 'GeneralPayableByCash', 'General Payable by Cash'),
    (148, 'CCCashTransfer', 'Cost Center Cash Transfer'),
    (1316, 'CentralDayBook', 'Central Day Book')
on conflict (moid) do nothing;

update masteroperations set notificationpath = p.path
from (values (146, 'AccountsApproval/VerifyGeneralPayablebyCash'), (148, 'AccountsApproval/VerifyCCCashTransfer'),
             (1316, 'AccountsApproval/VerifyCentralDayBook')) as p (moid, path)
where masteroperations.moid = p.moid;

-- status: '0' waiting (approvals, moid 146, recordid voucherno), 'Active', 'Returned', 'Rejected'.
-- transactionmode '1' self debit (paid from selfcccode), '2' debit from the other cost centre paidagainstcccode.
create table cashpayments (
    cid               serial primary key,
    voucherno         varchar(20) unique,
    transactionmode   varchar(2) not null,
    selfcccode        varchar(20) not null references costcenters (cc_code),
    paidagainstcccode varchar(20) not null references costcenters (cc_code),
    invoiceno         varchar(50),
    invoicedate       date,
    paymentdate       date not null default current_date,
    dcacode           varchar(20),
    subdcacode        varchar(20),
    name              varchar(200),
    remarks           text,
    amount            numeric(18,2) not null,
    status            varchar(20) not null,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

-- Cash moved from one cost centre to another (status as above, moid 148, recordid voucherno).
create table cccashtransfers (
    transferid  serial primary key,
    voucherno   varchar(20) unique,
    fromcccode  varchar(20) not null references costcenters (cc_code),
    tocccode    varchar(20) not null references costcenters (cc_code),
    amount      numeric(18,2) not null,
    remarks     text,
    transferdate date not null default current_date,
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

-- Central day book: cash handed to a cost centre (mode '2') or to a bank (mode '1'); status as above, moid 1316, recordid rowid.
create table centraldaybook (
    rowid       serial primary key,
    mode        varchar(2) not null,
    cccode      varchar(20) references costcenters (cc_code),
    bankid      int,
    amount      numeric(18,2) not null,
    remarks     text,
    transactiondate date not null default current_date,
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'Accounts', 'Accounts/Index', 'Index', 70),
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'Cash payments', 'Accounts/CashPayments', 'CashPayments', 71),
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'Central day book', 'Accounts/CentralDayBook', 'CentralDayBook', 78);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify cash payments', 'AccountsApproval/VerifyGeneralPayablebyCash', 'VerifyGeneralPayablebyCash', 70),
    ('Verify cash transfers', 'AccountsApproval/VerifyCCCashTransfer', 'VerifyCCCashTransfer', 70),
    ('Verify central day book', 'AccountsApproval/VerifyCentralDayBook', 'VerifyCentralDayBook', 70)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
