-- Vendor payments (moid 310, recordid = transactionrefno "VP/n"): of approved invoices (service PO invoices and supplier
-- invoices, seen together as vendorpayables), of their retention or hold, or an advance on a PO; by bank or in cash.
-- Once approved, what each invoice got comes off its balance (its retention or hold balance for those).

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (310, 'VendorPayment', 'Vendor Payment', 'Purchase/VerifyVendorPayment')
on conflict (moid) do nothing;

create view vendorpayables as
    select i.invoiceno, i.sppoinvoiceno as vendorinvoiceno, 'Service Provider' as vendortype, i.vendorcode, i.sppono as pono, i.cccode, i.dcacode,
           i.sppoinvoicedate as invoicedate, i.netamount, i.balance, i.retentionbalance, i.holdbalance
    from sppoinvoices i where i.status = 'Active'
    union all
    select s.invoiceno, s.vendorinvoiceno, 'Supplier', s.vendorcode, s.pono, s.cccode, null, s.invoicedate, s.netamount, s.balance, 0, 0
    from supplierinvoices s where s.status = 'Active';

create table vendorpayments (
    transactionrefno varchar(40) primary key,
    vendorcode       varchar(20) not null references vendors (vendorcode),
    vendortype       varchar(30) not null,
    paytype          varchar(20) not null,
    bankorcash       varchar(10) not null,
    pono             varchar(200),
    bankid           int,
    modeofpay        varchar(30),
    number           varchar(50),
    transactiondate  date not null default current_date,
    amount           numeric(18,2) not null,
    cccode           varchar(20),
    othercccode      varchar(20),
    cashtransmode    int,
    remarks          text,
    roleid           int,
    status           varchar(20) not null,
    createdby        varchar(100),
    createddate      timestamp not null default now()
);

-- What a payment gives each invoice.
create table vendorpaymentinvoices (
    transactionrefno varchar(40) not null references vendorpayments (transactionrefno),
    invoiceno        varchar(40) not null,
    amount           numeric(18,2) not null
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 95 + m.sortorder
from userroles r cross join (values
    ('Vendor payments', 'Purchase/SPPOPayments', 'SPPOPayments', 1),
    ('Verify vendor payments', 'Purchase/VerifyVendorPayment', 'VerifyVendorPayment', 2)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108, 112);
