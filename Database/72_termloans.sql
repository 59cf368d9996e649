-- Term loans from a term-loan agency, credited to a bank (approval 1304 keyed by termloanid), and their
-- instalment payments from a bank (approval 1306 keyed by tno). status: '0' waiting, 'Active', 'Returned', 'Rejected'.
insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (1304, 'TermLoan', 'Term Loan Creation', 'AccountsApproval/VerifyTermLoan'),
    (1306, 'TermLoanPayment', 'Term Loan Payment', 'AccountsApproval/VerifyTermLoanPayment')
on conflict (moid) do nothing;

create table termloans (
    termloanid           serial primary key,
    loanno               varchar(20) unique,
    loantype             varchar(30),
    agencyno             varchar(20) not null references termloanagencies (agencyid),
    loanapplieddate      date,
    disbursalamt         numeric(18,2) not null default 0,
    processingamt        numeric(18,2) not null default 0,
    totalamt             numeric(18,2) not null default 0,
    installmentstartdate date,
    installmentenddate   date,
    installmentnos       int,
    intrestrate          numeric(8,2),
    loanpurpose          text,
    bankname             varchar(20),
    bankdate             date,
    modeofpay            varchar(20),
    instrumentno         varchar(50),
    emitype              varchar(20),
    emifrequency         varchar(20),
    status               varchar(20) not null default 'Active',
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

create table termloanpayments (
    tno          serial primary key,
    loanno       varchar(20) not null references termloans (loanno),
    paymenttype  varchar(20),
    instno       int,
    principleamt numeric(18,2) not null,
    intrestamt   numeric(18,2) not null default 0,
    bank         varchar(20),
    modeofpay    varchar(20),
    instrumentno varchar(50),
    bankdate     date,
    remarks      text,
    status       varchar(20) not null,
    createdby    varchar(100),
    createddate  timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'Term loans', 'Accounts/TermLoanCreation', 'TermLoanCreation', 73),
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'Term-loan payments', 'Accounts/TLPayments', 'TLPayments', 74);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify term loans', 'AccountsApproval/VerifyTermLoan', 'VerifyTermLoan', 72),
    ('Verify term-loan payments', 'AccountsApproval/VerifyTermLoanPayment', 'VerifyTermLoanPayment', 73)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
