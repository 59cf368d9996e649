-- Client side of accounts: client POs and their amendments, client invoices, receipts against them (receivables),
-- client advances, and the release of retention and hold money. Each record goes through the approval hierarchy of
-- its master operation (status '0' waiting, 'Active', 'Returned', 'Rejected').

create table paymenttypes (
    paytypeid   int primary key,
    paymenttype varchar(30) not null
);
insert into paymenttypes values (1, 'Cheque'), (2, 'RTGS/E-Trans'), (3, 'DD');

create table clientpos (
    clientpoid        serial primary key,
    pono              varchar(50) not null unique,
    costcenter        varchar(20) not null,
    clientid          varchar(30) not null,
    subclientid       varchar(30),
    postartdate       date,
    pocompletiondate  date,
    povalue           numeric(18,2) not null default 0,
    gst               numeric(18,2) not null default 0,
    total             numeric(18,2) not null default 0,
    mobilizeadvance   varchar(10),
    rabill            varchar(100),
    rabilldues        varchar(100),
    advancesettelment varchar(100),
    status            varchar(20) not null,
    roleid            int,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

create table clientpoamends (
    rowid                 serial primary key,
    amendpono             varchar(50) not null unique,
    oldpono               varchar(50) not null references clientpos (pono),
    amendcostcenter       varchar(20),
    amendpocompletiondate date,
    presentpovalue        numeric(18,2) not null default 0,
    amendpovalue          numeric(18,2) not null default 0,
    amendegst             numeric(18,2) not null default 0,
    amendtotalvalue       numeric(18,2) not null default 0,
    status                varchar(20) not null,
    roleid                int,
    createdby             varchar(100),
    createddate           timestamp not null default now()
);

create table clientinvoices (
    clientinvoiceid   serial primary key,
    clientinvoiceno   varchar(50) not null unique,
    invoicetype       varchar(30),
    invoicesubtype    varchar(30),
    cccode            varchar(20) not null,
    clientcode        varchar(30) not null,
    subclientcode     varchar(30),
    ponumber          varchar(50) not null,
    rano              varchar(50),
    invoicedate       date,
    invoicemakingdate date,
    basicvalue        numeric(18,2) not null default 0,
    total             numeric(18,2) not null default 0,
    invoiceremarks    text,
    isgstapplicable   varchar(5),
    companygst        varchar(50),
    clientgst         varchar(50),
    gsttype           varchar(20),
    istcsapplicable   varchar(5),
    tcsdca            varchar(20),
    tcssdca           varchar(20),
    tcsamount         numeric(18,2) not null default 0,
    retentionbalance  numeric(18,2) not null default 0,
    holdbalance       numeric(18,2) not null default 0,
    status            varchar(20) not null,
    roleid            int,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

-- Tax lines of an invoice (refno = invoice no) or of an advance (refno = its transaction ref no).
create table clienttaxes (
    clienttaxid    serial primary key,
    refno          varchar(50) not null,
    typesoftaxname varchar(50),
    cccode         varchar(20),
    dcacode        varchar(20),
    subdcacode     varchar(20),
    taxno          varchar(50),
    taxvalue       numeric(18,2) not null default 0
);

-- Money received on an invoice; advance, retention and hold are what the client kept back.
create table clientrecievables (
    banktransactionid    serial primary key,
    banktransactionrefno varchar(50) unique,
    invoicecategory      varchar(30),
    paytypeid            int,
    cccode               varchar(20),
    client               varchar(30),
    subclient            varchar(30),
    pono                 varchar(50),
    invoiceno            varchar(50) not null references clientinvoices (clientinvoiceno),
    advance              numeric(18,2) not null default 0,
    rentention           numeric(18,2) not null default 0,
    hold                 numeric(18,2) not null default 0,
    bankid               int,
    transactiondate      date,
    number               varchar(50),
    amount               numeric(18,2) not null default 0,
    remarks              text,
    status               varchar(20) not null,
    roleid               int,
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

-- Deductions on a receipt or an advance (refno = its transaction ref no).
create table clientdeductions (
    clientdeducationsid serial primary key,
    refno               varchar(50) not null,
    clientinvoiceno     varchar(50),
    cccode              varchar(20),
    dcacode             varchar(20),
    subdcacode          varchar(20),
    deducationvalue     numeric(18,2) not null default 0
);

create table advancepayments (
    banktransactionid    serial primary key,
    banktransactionrefno varchar(50) unique,
    client               varchar(30),
    subclient            varchar(30),
    cccode               varchar(20),
    pono                 varchar(50),
    requestdate          date,
    rano                 varchar(50),
    basicvalue           numeric(18,2) not null default 0,
    invtotalvalue        numeric(18,2) not null default 0,
    paytypeid            int,
    bankid               int,
    transactiondate      date,
    number               varchar(50),
    amount               numeric(18,2) not null default 0,
    remarks              text,
    status               varchar(20) not null,
    roleid               int,
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

-- Release of retention (or hold) money: the invoices and the amount paid on each, as the form posts them.
create table retentionpayments (
    banktransactionid serial primary key,
    clientcode        varchar(30),
    subclientcode     varchar(30),
    cccode            varchar(20),
    po                varchar(50),
    bankid            int,
    modeofpay         varchar(30),
    no                varchar(50),
    paymentdate       date,
    paymentamount     numeric(18,2) not null default 0,
    remarks           text,
    invoicenos        text,
    paidamounts       text,
    status            varchar(20) not null,
    roleid            int,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

create table holdpayments (like retentionpayments including all);

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (122, 'ClientPOAmend', 'Client PO Amendment', 'AccountsApproval/VerifyClientPOAmend'),
    (124, 'ClientPO', 'Client PO Creation', 'AccountsApproval/VerifyClientPO'),
    (1102, 'ClientInvoice', 'Client Invoice Creation', 'AccountsApproval/VerifyClientInvoice'),
    (1104, 'ClientRecievable', 'Client Receivable', 'AccountsApproval/VerifyClientRecievable'),
    (1106, 'ClientAdvancePayment', 'Client Advance Payment', 'AccountsApproval/VerifyAdvancePayment'),
    (1108, 'ClientRetentionPayment', 'Client Retention Payment', 'AccountsApproval/VerifyRetentionPayment'),
    (1110, 'ClientHoldPayment', 'Client Hold Payment', 'AccountsApproval/VerifyHoldPayment')
on conflict (moid) do nothing;

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select 100, 'Main', 6, 'Accounts', 'Client accounts', 'Client accounts', m.li, m.path, m.page, 20 + m.n
from (values
    (1, 'Client POs', 'Accounts/ClientNewAndAmendPO', 'ClientNewAndAmendPO'),
    (2, 'Client invoice', 'Accounts/ClientInvoiceCreation', 'ClientInvoiceCreation'),
    (3, 'Client receivables', 'Accounts/ClientRecievables', 'ClientRecievables'),
    (4, 'Client advance', 'Accounts/ClientAdvancePayment', 'ClientAdvancePayment'),
    (5, 'Retention payment', 'Accounts/ClientRetentionPayment?TransRefno=000', 'ClientRetentionPayment'),
    (6, 'Hold payment', 'Accounts/HoldPayment?TransRefno=000', 'HoldPayment')) as m (n, li, path, page);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, 30 + m.n
from userroles r cross join (values
    (1, 'Verify client POs', 'AccountsApproval/VerifyClientPO', 'VerifyClientPO'),
    (2, 'Verify PO amendments', 'AccountsApproval/VerifyClientPOAmend', 'VerifyClientPOAmend'),
    (3, 'Verify client invoices', 'AccountsApproval/VerifyClientInvoice', 'VerifyClientInvoice'),
    (4, 'Verify client receivables', 'AccountsApproval/VerifyClientRecievable', 'VerifyClientRecievable'),
    (5, 'Verify client advances', 'AccountsApproval/VerifyAdvancePayment', 'VerifyAdvancePayment'),
    (6, 'Verify retention payments', 'AccountsApproval/VerifyRetentionPayment', 'VerifyRetentionPayment'),
    (7, 'Verify hold payments', 'AccountsApproval/VerifyHoldPayment', 'VerifyHoldPayment')) as m (n, li, path, page)
where r.roleid in (100, 102, 104, 106, 108);
