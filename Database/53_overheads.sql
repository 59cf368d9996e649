-- Cost-centre overheads (Home CCOverheadAndDepreciation and the three configuration screens): per cost centre, an
-- accrued-interest rate, an overhead percentage or a depreciation (a value or a percentage), each from a date. Every save
-- adds a row; the latest (by wefdate, then id) of a cost centre and report type is the current one.
create table ccoverheads (
    id          serial primary key,
    cc_code     varchar(20) not null references costcenters (cc_code),
    reporttype  varchar(20) not null check (reporttype in ('Accrued', 'Overhead', 'Depreciation')),
    interestrate numeric(9,2),
    value       numeric(18,2),
    deptype     varchar(30) check (deptype in ('DepreciationValue', 'DepreciationPercentage')),
    wefdate     date not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

create view currentccoverheads as
    select distinct on (cc_code, reporttype) * from ccoverheads order by cc_code, reporttype, wefdate desc, id desc;

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'Accrued interest', 'Home/AccruedInterestConfig', 'AccruedInterestConfig', 25),
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'Overhead %', 'Home/OverHeadPercentageConfig', 'OverHeadPercentageConfig', 26),
    (100, 'Configuration', 3, 'Accounts', 'Accounts', 'Configuration', 'Depreciation', 'Home/DepreciationConfig', 'DepreciationConfig', 27),
    (100, 'Report', 3, 'Accounts', 'Accounts', 'Reports', 'Overheads and depreciation', 'Home/CCOverheadAndDepreciation', 'CCOverheadAndDepreciation', 11);
