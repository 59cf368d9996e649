-- Purchase masters: HSN/SAC codes, item codes (categories, major and sub groups, units) and vendors.

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (286, 'HSNCode', 'HSN Code Creation', 'Purchase/VerifyHSNCreation'),
    (288, 'ItemCode', 'Item Code Creation', 'Purchase/VerifyItemCodeCreation'),
    (290, 'Vendor', 'Vendor Creation', 'Purchase/VerifyVendor')
on conflict (moid) do nothing;

create table hsncategorys (
    categoryid    serial primary key,
    categoryvalue varchar(100) not null unique
);

insert into hsncategorys (categoryvalue) values ('Construction Materials'), ('Iron and Steel'), ('Electrical Goods'), ('Works Contract Services');

-- An HSN/SAC code; status '0' waits for approval, 'Active' once approved (Approvals, moid 286, recordid = rowid).
create table hsns (
    rowid           serial primary key,
    transactiontype varchar(20),
    category        varchar(20) not null,
    hsncategory     varchar(100),
    hsncode         varchar(20) not null unique,
    cgstrate        varchar(10),
    sgstrate        varchar(10),
    igstrate        varchar(10),
    remarks         text,
    roleid          varchar(10),
    status          varchar(20) not null,
    createdby       varchar(100),
    createddate     timestamp not null default now()
);

-- Item codes: category (one digit) + major group (2) + sub group (2) + specification (3).
create table itemcategorys (
    categoryid   serial primary key,
    categorycode varchar(5) not null unique,
    categoryname varchar(100) not null,
    dcacode      varchar(20),
    subdcacode   varchar(20),
    hsncode      varchar(20)
);

create table itemmajorgroups (
    categorycode   varchar(5) not null,
    majorgroupcode varchar(5) not null,
    majorgroupname varchar(100) not null,
    primary key (categorycode, majorgroupcode)
);

create table itemsubgroups (
    categorycode   varchar(5) not null,
    majorgroupcode varchar(5) not null,
    subgroupcode   varchar(5) not null,
    subgroupname   varchar(100) not null,
    primary key (categorycode, majorgroupcode, subgroupcode)
);

create table units (
    unitid    serial primary key,
    unitsname varchar(30) not null unique
);

insert into units (unitsname) values ('Nos'), ('Kg'), ('MT'), ('Cum'), ('Sqm'), ('Rmt'), ('Ltr'), ('Bags');

create table itemcodes (
    rowid             serial primary key,
    itemcode          varchar(20) not null unique,
    itemname          varchar(200),
    itemcategorycode  varchar(5) not null,
    majorgroupcode    varchar(5) not null,
    subgroupcode      varchar(5) not null,
    specificationcode varchar(5) not null,
    specification     varchar(200),
    units             varchar(30),
    basicprice        numeric(18,2),
    itemcodetype      varchar(20),
    itemdca           varchar(20),
    itemsdca          varchar(20),
    hsncode           varchar(20),
    roleid            varchar(10),
    status            varchar(20) not null,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 40 + m.sortorder
from userroles r cross join (values
    ('Purchase', 'Purchase/Index', 'Index', 1),
    ('HSN codes', 'Purchase/HSNCreation', 'HSNCreation', 2),
    ('Verify HSN codes', 'Purchase/VerifyHSNCreation', 'VerifyHSNCreation', 3),
    ('Item codes', 'Purchase/ItemCodeCreation', 'ItemCodeCreation', 4),
    ('Verify item codes', 'Purchase/VerifyItemCodeCreation', 'VerifyItemCodeCreation', 5),
    ('Vendors', 'Purchase/VendorCreation', 'VendorCreation', 6),
    ('Verify vendors', 'Purchase/VerifyVendor', 'VerifyVendor', 7)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);

-- Vendors (master operation 290, recordid = vendorcode), with their ledger group (naturofgroups, mastergroups,
-- subgroups) and their GST numbers per state.
create table tdscodes (
    tdscode varchar(10) primary key,
    tdsname varchar(100) not null
);

insert into tdscodes (tdscode, tdsname) values ('194C', 'Payment to contractors'), ('194J', 'Professional or technical fees'),
    ('194I', 'Rent'), ('194Q', 'Purchase of goods');

create table vendors (
    vendorid      serial primary key,
    vendorcode    varchar(20) unique,
    type          varchar(30) not null,
    vendorname    varchar(200) not null,
    address       varchar(500),
    phoneno       varchar(20),
    mobileno      varchar(20),
    panno         varchar(20),
    cstno         varchar(30),
    pfregno       varchar(30),
    gstapplicable varchar(5),
    bankname      varchar(100),
    accountno     varchar(30),
    ifscode       varchar(20),
    naturegroupid varchar(10),
    groupid       varchar(10),
    subgroupid    int,
    state         varchar(100),
    tdsapplicable varchar(5),
    tdscode       varchar(10),
    remarks       text,
    roleid        int,
    status        varchar(20) not null,
    createdby     varchar(100),
    createddate   timestamp not null default now()
);

create table vendorgst (
    vendorcode varchar(20) not null references vendors (vendorcode),
    statename  varchar(100) not null,
    taxno      varchar(20) not null,
    primary key (vendorcode, statename)
);

-- Where an invoice's GST goes, per configuration type (Purchase, Service, Sales): the account head and its sub heads.
create table gstconfigs (
    configtype varchar(20) primary key,
    dcacode    varchar(20) not null,
    cgstsubdca varchar(20),
    sgstsubdca varchar(20),
    igstsubdca varchar(20)
);
