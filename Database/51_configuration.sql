-- Accounts configuration screens (AccountsController): page-level configuration, cost-centre day limits, company and
-- asset depreciation rates, TDS names and their account heads.

-- Page-level configuration: the pages that can be configured (configuration for), the kinds of code each is set per
-- (type), and the value set for one code of that kind.
create table pageconfigpages (
    pfconfigid    varchar(50) primary key,
    pfconfigvalue varchar(100) not null
);

create table pageconfigcodetypes (
    pfconfigid varchar(50) not null references pageconfigpages (pfconfigid),
    codeid     varchar(50) not null check (codeid in ('CostCenter', 'DCA')),
    codevalue  varchar(100) not null,
    primary key (pfconfigid, codeid)
);

insert into pageconfigpages (pfconfigid, pfconfigvalue) values
    ('CashPayment', 'Cash payment'),
    ('BankPayment', 'Bank payment'),
    ('GeneralInvoice', 'General invoice');

insert into pageconfigcodetypes (pfconfigid, codeid, codevalue)
select p.pfconfigid, t.codeid, t.codevalue from pageconfigpages p
cross join (values ('CostCenter', 'Cost center'), ('DCA', 'Account head')) as t (codeid, codevalue);

-- configurationfor: the page; code: the kind of code; allcode: the cost centre or account head; configvalue: the setting.
create table pageconfigurations (
    configid         serial primary key,
    configurationfor varchar(50) not null references pageconfigpages (pfconfigid),
    code             varchar(50) not null,
    allcode          varchar(20) not null,
    configvalue      varchar(100),
    configcategories varchar(200),
    roleid           varchar(10),
    createdby        varchar(100),
    createddate      timestamp not null default now(),
    unique (configurationfor, code, allcode)
);

-- The cash a cost centre may be given in a day.
create table ccdaylimits (
    cc_code     varchar(20) primary key references costcenters (cc_code),
    daylimit    numeric(18,2) not null,
    createddate timestamp not null default now()
);

-- Depreciation percentage of a sub account head (asset) in a financial year; type 'Company' or 'IT' (income tax).
create table companydepreciations (
    id          serial primary key,
    fyear       varchar(9) not null,
    subdcacode  varchar(20) not null,
    type        varchar(20) not null,
    percentage  numeric(7,2) not null,
    createdby   varchar(100),
    createddate timestamp not null default now(),
    unique (fyear, subdcacode, type)
);

-- The asset depreciation rate (%) and value; the latest row is the current one.
create table assetdepreciationrates (
    id                  serial primary key,
    depreciationrate    varchar(20),
    depreciationvalue   varchar(20),
    createddate         timestamp not null default now()
);

-- TDS (withholding tax) names, and their rates against an account head and sub account head from a date.
create table tdsnames (
    tdsid   varchar(20) primary key,
    tdsname varchar(100) not null
);

create table tdsconfigurations (
    tdsconfigid serial primary key,
    tdscode     varchar(20) not null references tdsnames (tdsid),
    dcacode     varchar(20) not null,
    sdcacode    varchar(20),
    tdsdate     date,
    hufrate     varchar(10),
    otherrate   varchar(10),
    createdby   varchar(100),
    createddate timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'Page-level configuration', 'Accounts/PageLevelconfig', 'PageLevelconfig', 20),
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'Cost center day limit', 'Accounts/CostCenterDayLimitconfig', 'CostCenterDayLimitconfig', 21),
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'Company depreciation', 'Accounts/CompanyDepreciationConfigure', 'CompanyDepreciationConfigure', 22),
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'Asset depreciation %', 'Accounts/AssetDepPercentageConfigure', 'AssetDepPercentageConfigure', 23),
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'TDS configuration', 'Accounts/TDSConfigure', 'TDSConfigure', 24);
