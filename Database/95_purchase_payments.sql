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

-- TDS withheld on service invoices: their deduction lines of tax type 'TDS'. A TDS payment (moid 312, recordid =
-- transactionrefno "TDS/n") remits amounts of such lines; once approved they are paid (tdspaid).
insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (312, 'TDSPayment', 'Vendor TDS Payment', 'Purchase/VerifyTDSPayment')
on conflict (moid) do nothing;

alter table sppoinvoicelines add column lineid serial, add column tdspaid numeric(18,2) not null default 0;

create table tdspayments (
    transactionrefno varchar(40) primary key,
    costcenter       varchar(20),
    bankid           int,
    modeofpay        varchar(30),
    number           varchar(50),
    transactiondate  date not null default current_date,
    amount           numeric(18,2) not null,
    remarks          text,
    roleid           int,
    status           varchar(20) not null,
    createdby        varchar(100),
    createddate      timestamp not null default now()
);

create table tdspaymentlines (
    transactionrefno varchar(40) not null references tdspayments (transactionrefno),
    lineid           int not null,
    amount           numeric(18,2) not null
);

-- Assets issued to employees from a cost centre's stock, one unit a line (allocation moid 314, recordid "AA/n";
-- de-allocation 316, "AD/n"). Lines are drafted per employee (allocationrefno null).
insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (314, 'AssetAllocation', 'Employee Asset Allocation', 'Purchase/VerifyEmployeeAssetAllocation'),
    (316, 'AssetDeAllocation', 'Employee Asset De-Allocation', 'Purchase/VerifyEmployeeAssetDeAllocation')
on conflict (moid) do nothing;

create table assetallocations (
    refno       varchar(40) primary key,
    kind        varchar(15) not null check (kind in ('Allocation', 'DeAllocation')),
    employeeid  varchar(20) not null,
    remarks     text,
    roleid      varchar(10),
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

create table employeeassets (
    rid                 serial primary key,
    employeeid          varchar(20) not null,
    itemcode            varchar(20) not null references itemcodes (itemcode),
    empcccode           varchar(20) not null,
    validfrom           date,
    validupto           date,
    allocationrefno     varchar(40) references assetallocations (refno),
    allocationstatus    varchar(20),
    deallocationrefno   varchar(40) references assetallocations (refno),
    deallocationstatus  varchar(20),
    createdby           varchar(100)
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 97 + m.sortorder
from userroles r cross join (values
    ('Vendor TDS payment', 'Purchase/VendorTDSPayment', 'VendorTDSPayment', 1),
    ('Verify TDS payments', 'Purchase/VerifyTDSPayment', 'VerifyTDSPayment', 2),
    ('Asset allocation', 'Purchase/EmployeeAssetAllocation', 'EmployeeAssetAllocation', 3),
    ('Verify asset allocations', 'Purchase/VerifyEmployeeAssetAllocation', 'VerifyEmployeeAssetAllocation', 4),
    ('Asset de-allocation', 'Purchase/EmployeeAssetDeAllocation', 'EmployeeAssetDeAllocation', 5),
    ('Verify asset de-allocations', 'Purchase/VerifyEmployeeAssetDeAllocation', 'VerifyEmployeeAssetDeAllocation', 6),
    ('Asset allocation report', 'Purchase/AssetAllocationandDeAllocationReport', 'AssetAllocationandDeAllocationReport', 7)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108, 112);

-- Third-party payments: a term loan's agency pays the vendor (loanno, agency).
alter table vendorpayments add column loanno varchar(40), add column agency varchar(20);

