-- HR masters and rules (HR/HRRules and its tabs): holidays, leave, advance, notice-period, salary-head, minimum-wage,
-- gratuity, professional-tax, PF/ESI rules, payroll days, and the banks employees are paid into.

create table holidays (
    holidayid   serial primary key,
    holidayname varchar(100) not null,
    holidaydate date not null,
    holidaytype varchar(20) not null,
    stateid     int not null references states (state_id),
    createdby   varchar(100),
    createddate timestamp not null default now(),
    unique (holidayname, holidaydate, stateid)
);

create table leavetypes (
    leavetypeid   int primary key,
    leavetypename varchar(50) not null unique
);
insert into leavetypes (leavetypeid, leavetypename) values (1, 'EL/Paid Leave'), (2, 'Sick Leave'), (3, 'Casual Leave'), (4, 'Maternity Leave');

-- Leave entitlements per leave type, employee category and state.
create table leaverules (
    elpaidid                serial primary key,
    leavetypeid             int not null references leavetypes (leavetypeid),
    categoryid              int not null references empcategorys (categoryid),
    stateid                 int not null references states (state_id),
    noofleaves              int not null,
    carryforwardtonextyear  varchar(10),
    effectivedate           date,
    creditedby              varchar(20),
    nofleavesforcredited    int not null default 0,
    createdby               varchar(100),
    createddate             timestamp not null default now(),
    unique (leavetypeid, categoryid, stateid)
);

create table advancerules (
    advanceid            serial primary key,
    categoryid           int not null unique references empcategorys (categoryid),
    empserviceyears      int not null default 0,
    ltaamountlimitexceed varchar(10),
    ltaapplicablefornp   varchar(10),
    saamountlimitexceed  varchar(10),
    saapplicablefornp    varchar(10),
    effectivedate        date,
    ltadca               varchar(20),
    ltasubdca            varchar(20),
    sadca                varchar(20),
    sasubdca             varchar(20),
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

create table noticeperiodrules (
    noticeperiodid               serial primary key,
    noticeperiodcategoryid       int not null unique references empcategorys (categoryid),
    inprobservingnoticeperiod    int not null default 0,
    afterprobservingnoticeperiod int not null default 0,
    probationage                 int not null default 0,
    npeffectivedate              date,
    createdby                    varchar(100),
    createddate                  timestamp not null default now()
);

-- Staff salary structure per category and state, and its heads (Type: Percentage of basic or Amount).
create table staffsalaryrules (
    salaryruleid  serial primary key,
    categoryid    int not null references empcategorys (categoryid),
    stateid       int not null references states (state_id),
    effectivedate date,
    dca           varchar(20),
    subdca        varchar(20),
    createdby     varchar(100),
    createddate   timestamp not null default now(),
    unique (categoryid, stateid)
);

create table staffsalaryheads (
    salaryruleid int not null references staffsalaryrules (salaryruleid) on delete cascade,
    headname     varchar(100) not null,
    headtype     varchar(20) not null,
    type         varchar(20) not null,
    amount       numeric(18,2) not null default 0
);

-- Labour minimum wages per state and skill type.
create table minwages (
    labourwageid  serial primary key,
    stateid       int not null references states (state_id),
    skilltype     varchar(30) not null,
    amount        numeric(18,2) not null,
    da            numeric(18,2) not null default 0,
    effectivedate date,
    dca           varchar(20),
    subdca        varchar(20),
    createdby     varchar(100),
    createddate   timestamp not null default now(),
    unique (stateid, skilltype)
);

-- Firm-wide rules kept as history: the latest row is the one in force.
create table gratuityrules (
    gratutityruleid  serial primary key,
    elgibilityinyear int not null,
    indays           int not null,
    effectivedate    date,
    dca              varchar(20),
    subdca           varchar(20),
    createdby        varchar(100),
    createddate      timestamp not null default now()
);

create table professionaltaxrules (
    professionaltaxid  serial primary key,
    categoryid         int not null references empcategorys (categoryid),
    stateid            int not null references states (state_id),
    applicaletowhome   varchar(30),
    percentageinsalary numeric(9,2) not null default 0,
    effectivedate      date,
    dca                varchar(20),
    subdca             varchar(20),
    createdby          varchar(100),
    createddate        timestamp not null default now(),
    unique (categoryid, stateid)
);

create table pfesirules (
    ruleid                serial primary key,
    employeecontribution  numeric(9,2) not null default 0,
    employercontribution  numeric(9,2) not null default 0,
    pfadmincharge         numeric(9,2) not null default 0,
    pfeffectdate       date,
    esisalarylimit        numeric(18,2) not null default 0,
    esipercentage         numeric(9,2) not null default 0,
    esiemployerpercentage numeric(9,2) not null default 0,
    esieffectdate      date,
    pfdca                 varchar(20),
    pfsubdca              varchar(20),
    esidca                varchar(20),
    esisubdca             varchar(20),
    pfemployeedca         varchar(20),
    pfemployeesubdca      varchar(20),
    createdby             varchar(100),
    createddate           timestamp not null default now()
);

-- Payroll days per financial year: key PayRollGenerationDay / PaymentDay.
create table otherconfigurations (
    key           varchar(50) not null,
    year          varchar(9) not null,
    value         varchar(50) not null,
    effectivedate date,
    createdby     varchar(100),
    createddate   timestamp not null default now(),
    primary key (key, year)
);

create table employeebanks (
    bankid      serial primary key,
    bankname    varchar(100) not null unique,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('HR home', 'HR/Index', 'Index', 20),
    ('HR rules', 'HR/HRRules', 'HRRules', 21),
    ('Employee masters', 'HR/ShowEmployeeGrid', 'ShowEmployeeGrid', 22),
    ('Employee registration', 'HR/EmployeeRegistration', 'EmployeeRegistration', 23)) as m (li, path, page, sortorder)
where r.roleid in (100, 108);
