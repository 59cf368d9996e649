-- General payment invoices (approval 1308 keyed by invoiceno), general invoices (1310, keyed by invoiceno) and
-- their payments by cash (1312) or bank (1314), keyed by transactionrefno. status: '0' waiting, 'Active', 'Returned', 'Rejected'.
insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (1308, 'GeneralPaymentInvoice', 'General Payment Invoice', 'AccountsApproval/VerifyGeneralPayInvoice'),
    (1310, 'GeneralInvoice', 'General Invoice', 'Accounts/VerifyGeneralInvoice'),
    (1312, 'GeneralInvoiceCashPayment', 'General Invoice Cash Payment', 'Accounts/VerifyGenInvPay?Paytype=Cash'),
    (1314, 'GeneralInvoiceBankPayment', 'General Invoice Bank Payment', 'Accounts/VerifyGenInvPay?Paytype=Bank')
on conflict (moid) do nothing;

create table gpinvoices (
    id              serial primary key,
    invoiceno       varchar(20) unique,
    cctype          varchar(50),
    ccsubtype       varchar(30),
    cccode          varchar(20) not null references costcenters (cc_code),
    dca             varchar(20),
    creditsubdca    varchar(20),
    debitsubdca     varchar(20),
    partyname       varchar(200),
    invoicedate     date,
    remarks         text,
    invoiceamount   numeric(18,2) not null,
    gstno           varchar(50),
    status          varchar(20) not null,
    createdby       varchar(100),
    createddate     timestamp not null default now()
);

create table generalinvoices (
    invoiceno         bigserial primary key,
    costcentertype    varchar(50),
    costcentersubtype varchar(30),
    costcenter        varchar(20) not null references costcenters (cc_code),
    dcacode           varchar(20),
    creditsubdca      varchar(20),
    debitsubdca       varchar(20),
    name              varchar(200),
    remarks           text,
    invoiceamount     numeric(18,2) not null,
    invoicedate       date,
    status            varchar(20) not null,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

-- transactiontype 'Cash' (from a cost centre's cash: selfcc, or othercc on debittype 'OtherCC') or 'Bank'.
create table generalinvoicepayments (
    transactionrefno serial primary key,
    invoiceno        bigint not null references generalinvoices (invoiceno),
    transactiontype  varchar(10) not null,
    debittype        varchar(10),
    selfcc           varchar(20),
    othercc          varchar(20),
    dcacode          varchar(20),
    subdca           varchar(20),
    bankid           int,
    modeofpay        varchar(20),
    transactionno    varchar(50),
    paiddate         date not null default current_date,
    paidamount       numeric(18,2) not null,
    name             varchar(200),
    remarks          text,
    status           varchar(20) not null,
    createdby        varchar(100),
    createddate      timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'General payment invoice', 'Accounts/GeneralPaymentInvoice', 'GeneralPaymentInvoice', 75),
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'General invoices', 'Accounts/GeneralInvoiceCreation', 'GeneralInvoiceCreation', 76),
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'General invoice payment', 'Accounts/GeneralInvoicePayment', 'GeneralInvoicePayment', 77),
    -- the cash branch of the payment screen is for roles that keep cost-centre cash (userroles.applicableforcc)
    (104, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'General invoice payment', 'Accounts/GeneralInvoicePayment', 'GeneralInvoicePayment', 77),
    (106, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'General invoice payment', 'Accounts/GeneralInvoicePayment', 'GeneralInvoicePayment', 77);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify general payment invoices', 'AccountsApproval/VerifyGeneralPayInvoice', 'VerifyGeneralPayInvoice', 74),
    ('Verify general invoices', 'Accounts/VerifyGeneralInvoice', 'VerifyGeneralInvoice', 75),
    ('Verify general invoice cash payments', 'Accounts/VerifyGenInvPay?Paytype=Cash', 'VerifyGenInvPay', 76),
    ('Verify general invoice bank payments', 'Accounts/VerifyGenInvPay?Paytype=Bank', 'VerifyGenInvPay', 77)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
