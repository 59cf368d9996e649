-- Stock written off as lost or damaged (moid 304, recordid = refno "LD/CC/n") and the daily issue of stock to work
-- (moid 306, recordid = tranno "DI/CC/n"). Lines are drafted per cost centre; the stock goes down when approved.

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (304, 'LostDamaged', 'Lost or Damaged Items', 'Purchase/VerifyLostorDamagedItems'),
    (306, 'DailyIssue', 'Daily Issue', 'Purchase/VerifyDailyIssue')
on conflict (moid) do nothing;

create table lostdamaged (
    refno       varchar(40) primary key,
    cccode      varchar(20) not null references costcenters (cc_code),
    date        date not null default current_date,
    reporttype  varchar(20),
    stocktype   varchar(20),
    remarks     text,
    roleid      int,
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

create table lostdamageditems (
    id       serial primary key,
    refno    varchar(40) references lostdamaged (refno),
    cccode   varchar(20) not null,
    itemcode varchar(20) not null references itemcodes (itemcode),
    lost     numeric(18,3) not null default 0,
    damaged  numeric(18,3) not null default 0,
    amount   numeric(18,2) not null default 0,
    remarks  text
);

create table dailyissues (
    tranno      varchar(40) primary key,
    cccode      varchar(20) not null references costcenters (cc_code),
    date        date not null default current_date,
    remarks     text,
    roleid      varchar(10),
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

create table dailyissueitems (
    rid      serial primary key,
    tranno   varchar(40) references dailyissues (tranno),
    cccode   varchar(20) not null,
    itemcode varchar(20) not null references itemcodes (itemcode),
    qty      numeric(18,3) not null,
    basic    numeric(18,2) not null default 0
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 80 + m.sortorder
from userroles r cross join (values
    ('Lost or damaged items', 'Purchase/LostOrDamagedItems', 'LostOrDamagedItems', 1),
    ('Verify lost or damaged items', 'Purchase/VerifyLostorDamagedItems', 'VerifyLostorDamagedItems', 2),
    ('Daily issue', 'Purchase/DailyIssue', 'DailyIssue', 3),
    ('Verify daily issues', 'Purchase/VerifyDailyIssue', 'VerifyDailyIssue', 4)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108, 112);

-- Supplier invoices booked on vendor MRRs (moid 308, recordid = invoiceno "SINV/n"; vendorinvoiceno: the vendor's bill
-- number). invoicevalue = items + their GST + transport (with its GST) + charges; netamount = invoicevalue - deductions
-- - advance. Once approved, transport and charges come off their heads' budgets and the net amount is left to pay.
insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (308, 'SupplierInvoice', 'Supplier Invoice', 'Purchase/VerifySupplierInvoice')
on conflict (moid) do nothing;

create table supplierinvoices (
    invoiceid         serial primary key,
    invoiceno         varchar(40) unique,
    vendorinvoiceno   varchar(50) not null,
    mrrno             varchar(40) not null references mrrs (mrrno),
    pono              varchar(40) not null,
    vendorcode        varchar(20) not null,
    cccode            varchar(20) not null,
    invoicedate       date,
    invoicemakingdate date not null default current_date,
    vendorgst         varchar(50),
    companygst        varchar(50),
    gsttype           varchar(20),
    basicvalue        numeric(18,2) not null default 0,
    cgsttotal         numeric(18,2) not null default 0,
    sgsttotal         numeric(18,2) not null default 0,
    igsttotal         numeric(18,2) not null default 0,
    transportdca      varchar(20),
    transportsubdca   varchar(20),
    transportamount   numeric(18,2) not null default 0,
    transportgst      numeric(18,2) not null default 0,
    invoicevalue      numeric(18,2) not null default 0,
    netamount         numeric(18,2) not null default 0,
    advance           numeric(18,2) not null default 0,
    balance           numeric(18,2) not null default 0,
    roleid            int,
    status            varchar(20) not null,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

create table supplierinvoiceitems (
    invoiceno   varchar(40) not null references supplierinvoices (invoiceno),
    itemcode    varchar(20) not null,
    amount      numeric(18,2) not null,
    cgstpercent numeric(5,2) not null default 0,
    sgstpercent numeric(5,2) not null default 0,
    igstpercent numeric(5,2) not null default 0
);

-- Other charges ('Charge') and deductions ('Deduction') of a supplier invoice.
create table supplierinvoicelines (
    invoiceno  varchar(40) not null references supplierinvoices (invoiceno),
    kind       varchar(10) not null,
    dcacode    varchar(20),
    subdcacode varchar(20),
    amount     numeric(18,2) not null
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 90 + m.sortorder
from userroles r cross join (values
    ('Supplier invoice', 'Purchase/SupplierPOInvoice', 'SupplierPOInvoice', 1),
    ('Verify supplier invoices', 'Purchase/VerifySupplierInvoice', 'VerifySupplierInvoice', 2)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108, 112);
