-- Service purchase orders (SPPO, moid 292), their amendments (294), close requests (296) and service invoices (298).
-- A PO's value is taken from its cost centre's account-head budget (dcabudgets, this financial year) when it is
-- approved; an amendment takes or gives back its net change; a close gives back the balance not invoiced.

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (292, 'SPPO', 'Service PO Creation', 'Purchase/VerifySPPO'),
    (294, 'SPPOAmend', 'Service PO Amendment', 'Purchase/VerifySPPOAmend'),
    (296, 'SPPOClose', 'Service PO Close', 'Purchase/VerifySPPOClose'),
    (298, 'SPPOInvoice', 'Service PO Invoice', 'Purchase/VerifySPPOInvoice')
on conflict (moid) do nothing;

-- status: the approval ('0', 'Active', 'Returned', 'Rejected'); postatus: 'Open', 'Close Requested', 'Closed'.
create table sppos (
    sppoid        serial primary key,
    sppono        varchar(40) unique,
    vendorcode    varchar(20) not null references vendors (vendorcode),
    cccode        varchar(20) not null references costcenters (cc_code),
    dcacode       varchar(20) not null,
    subdcacode    varchar(20),
    sppostartdate date,
    sppoenddate   date,
    totalvalue    numeric(18,2) not null default 0,
    balance       numeric(18,2) not null default 0,
    remarks       text not null default '',
    roleid        int,
    status        varchar(20) not null,
    postatus      varchar(20) not null default 'Open',
    createdby     varchar(100),
    createddate   timestamp not null default now()
);

-- PO lines; amendid: the amendment that adds the line (active once it is approved).
create table sppoitems (
    sppoitemid  serial primary key,
    sppono      varchar(40) not null references sppos (sppono),
    description varchar(500) not null,
    unit        varchar(30),
    quantity    numeric(18,3) not null,
    rate        numeric(18,2) not null,
    clientrate  numeric(18,2) not null default 0,
    prwrate     numeric(18,2) not null default 0,
    amount      numeric(18,2) not null,
    amendid     int,
    itemstatus  varchar(20) not null default 'Active'
);

-- An amendment: amendamount adds (new lines), substractamount takes off (reduced quantities of old lines).
create table sppoamends (
    amendid         serial primary key,
    sppono          varchar(40) not null references sppos (sppono),
    amenddate       date not null default current_date,
    amendamount     numeric(18,2) not null default 0,
    substractamount numeric(18,2) not null default 0,
    terms           text not null default '',
    oldterms        text not null default '',
    roleid          int,
    status          varchar(20) not null,
    createdby       varchar(100),
    createddate     timestamp not null default now()
);

-- Old lines an amendment changes: their new quantity and amount.
create table sppoamendchanges (
    amendid    int not null references sppoamends (amendid),
    sppoitemid int not null references sppoitems (sppoitemid),
    quantity   numeric(18,3) not null,
    amount     numeric(18,2) not null
);

create table sppocloses (
    sppono      varchar(40) primary key references sppos (sppono),
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 50 + m.sortorder
from userroles r cross join (values
    ('Service PO', 'Purchase/SPPOCreation', 'SPPOCreation', 1),
    ('Verify service PO', 'Purchase/VerifySPPO', 'VerifySPPO', 2),
    ('Amend service PO', 'Purchase/SPPOAmend', 'SPPOAmend', 3),
    ('Verify service PO amendments', 'Purchase/VerifySPPOAmend', 'VerifySPPOAmend', 4),
    ('Close service PO', 'Purchase/SPPOClose', 'SPPOClose', 5),
    ('Verify service PO close', 'Purchase/VerifySPPOClose', 'VerifySPPOClose', 6),
    ('Service PO invoice', 'Purchase/SPPOInvoice', 'SPPOInvoice', 7),
    ('Verify service PO invoices', 'Purchase/VerifySPPOInvoice', 'VerifySPPOInvoice', 8)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);

-- A vendor's service invoice against a PO (moid 298, recordid = invoiceno). invoicevalue = basic + taxes + charges;
-- netamount = invoicevalue - deductions - retention - hold - advance. Once approved the basic value comes off the PO's
-- balance, taxes and charges off their heads' budgets; balance, retentionbalance and holdbalance are then left to pay.
create table sppoinvoices (
    invoiceid             serial primary key,
    invoiceno             varchar(40) unique,
    sppono                varchar(40) not null references sppos (sppono),
    vendorcode            varchar(20) not null,
    cccode                varchar(20) not null,
    dcacode               varchar(20),
    subdcacode            varchar(20),
    sppoinvoiceno         varchar(50) not null,
    sppoinvoicedate       date,
    sppoinvoicemakingdate date,
    sppobasicvalue        numeric(18,2) not null,
    invoicevalue          numeric(18,2) not null default 0,
    netamount             numeric(18,2) not null default 0,
    retention             numeric(18,2) not null default 0,
    hold                  numeric(18,2) not null default 0,
    advance               numeric(18,2) not null default 0,
    description           text,
    vendorgst             varchar(50),
    companygst            varchar(50),
    gsttype               varchar(20),
    taxapplicable         varchar(5),
    balance               numeric(18,2) not null default 0,
    retentionbalance      numeric(18,2) not null default 0,
    holdbalance           numeric(18,2) not null default 0,
    roleid                int,
    status                varchar(20) not null,
    createdby             varchar(100),
    createddate           timestamp not null default now()
);

-- An invoice's taxes, other charges and deductions (kind 'Tax', 'Charge', 'Deduction').
create table sppoinvoicelines (
    invoiceno  varchar(40) not null references sppoinvoices (invoiceno),
    kind       varchar(10) not null,
    taxtype    varchar(30),
    dcacode    varchar(20),
    subdcacode varchar(20),
    taxno      varchar(50),
    amount     numeric(18,2) not null
);

-- Supplier POs raised on an approved indent's lines to purchase (moid 300, recordid = pono "PO/CC/n"). Saving one
-- reserves the lines' quantities (indentitems.purchasedqty); approval takes the value from the lines' account-head
-- budgets; a return or rejection frees the quantities. poexpiredate: the delivery (transit) period's end.
insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (300, 'SupplierPO', 'Supplier PO Creation', 'Purchase/VerifySupplierPO')
on conflict (moid) do nothing;

create table supplierpos (
    poid                 serial primary key,
    pono                 varchar(40) unique,
    indentno             varchar(40) not null references indents (indentno),
    vendorcode           varchar(20) not null references vendors (vendorcode),
    cccode               varchar(20) not null,
    podate               date not null default current_date,
    refno                varchar(50),
    refdate              date,
    invaddress1          varchar(200),
    invaddress2          varchar(200),
    gstno                varchar(30),
    mobileno             varchar(20),
    siteaddress1         varchar(200),
    siteaddress2         varchar(200),
    contact              varchar(100),
    sitemobileno         varchar(20),
    poexpiredate         date,
    mrrtype              varchar(5),
    paymenttype          varchar(20),
    remarks              text not null default '',
    standardpricepototal numeric(18,2) not null default 0,
    newpricepototal      numeric(18,2) not null default 0,
    roleid               int,
    status               varchar(20) not null,
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

create table supplierpoitems (
    poitemid      serial primary key,
    pono          varchar(40) not null references supplierpos (pono),
    indentlistid  int not null references indentitems (indentlistid),
    itemcode      varchar(20) not null,
    quantity      numeric(18,3) not null,
    standardprice numeric(18,2) not null,
    purchaseprice numeric(18,2) not null,
    amount        numeric(18,2) not null,
    receivedqty   numeric(18,3) not null default 0
);

-- Extensions of a PO's transit period.
create table transitextensions (
    pono        varchar(40) not null references supplierpos (pono),
    days        int not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 60 + m.sortorder
from userroles r cross join (values
    ('Supplier PO', 'Purchase/SupplierPOCreation', 'SupplierPOCreation', 1),
    ('Verify supplier PO', 'Purchase/VerifySupplierPO', 'VerifySupplierPO', 2),
    ('Transit days', 'Purchase/TransitDays', 'TransitDays', 3)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108, 112);
