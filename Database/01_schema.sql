-- LanroMex database: tables are named after the domain entities, columns after their properties.

-- Roles a role login signs in as (the approval hierarchy orders these).
create table userroles (
    roleid          int primary key,
    rolecode        varchar(50) not null unique,
    rolename        varchar(100) not null,
    applicableforcc varchar(3) not null default 'No',
    status          varchar(20) not null default 'Active'
);

-- Employees: the employee sign-in and the employee record.
create table employees (
    userid            serial primary key,
    username          varchar(100) not null unique,
    password          varchar(100) not null,
    isfirsttimelogin  boolean not null default true,
    firstname         varchar(100),
    middlename        varchar(100),
    lastname          varchar(100),
    gender            varchar(10),
    dob               date,
    mobile            varchar(20),
    workemail         varchar(200),
    category          varchar(50),
    department        varchar(100),
    designationid     int,
    reportto          varchar(100),
    joiningcostcenter varchar(20),
    status            varchar(20) not null default 'Active',
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

-- Role logins: an employee's sign-in to a role (same user name as the employee).
create table users (
    uid              serial primary key,
    username         varchar(100) not null unique references employees (username),
    password         varchar(100) not null,
    roleid           int not null references userroles (roleid),
    isfirsttimelogin boolean not null default true,
    status           varchar(20) not null default 'Active',
    createdby        varchar(100),
    createddate      timestamp not null default now()
);

create table costcenters (
    cc_id      serial primary key,
    cc_code    varchar(20) not null unique,
    cc_name    varchar(200) not null,
    cc_type    varchar(30) not null,
    cc_subtype varchar(30),
    status     varchar(20) not null default 'Active'
);

-- Cost centres a role login works in.
create table usercostcenters (
    uid     int not null references users (uid),
    cc_code varchar(20) not null references costcenters (cc_code),
    primary key (uid, cc_code)
);

-- The firm's profile; its first row ends the first-run set-up.
create table firminfo (
    firmid    serial primary key,
    firmname  varchar(200) not null,
    createdby varchar(100),
    createddate timestamp not null default now()
);

-- Account heads (DCA) and the budgets of cost centres and of their account heads, per financial year ("2026-27").
create table dcas (
    dcaid   serial primary key,
    dcacode varchar(20) not null unique,
    dcaname varchar(200) not null,
    status  varchar(20) not null default 'Active'
);

create table ccbudgets (
    ccbudgetid    serial primary key,
    cc_code       varchar(20) not null references costcenters (cc_code),
    fyyear        varchar(9) not null,
    budgetvalue   numeric(18,2) not null,
    balancebudget numeric(18,2) not null,
    status        varchar(20) not null default 'Active',
    createdby     varchar(100),
    createddate   timestamp not null default now(),
    unique (cc_code, fyyear)
);

create table dcabudgets (
    dcabudgetid      serial primary key,
    cccode           varchar(20) not null references costcenters (cc_code),
    dcacode          varchar(20) not null references dcas (dcacode),
    fyyear           varchar(9) not null,
    dcabudgetvalue   numeric(18,2) not null,
    dcabudgetbalance numeric(18,2) not null,
    consumedbudget   numeric(18,2) not null default 0,
    status           varchar(20) not null default 'Active',
    createdby        varchar(100),
    createddate      timestamp not null default now(),
    unique (cccode, dcacode, fyyear)
);

-- Approvals. The approval hierarchy: per master operation (MOID), the ordered roles that must approve it.
create table masteroperations (
    moid                 int primary key,
    operationcode        varchar(50) not null unique,
    operationdescription varchar(200) not null,
    functionalareaid     int,
    status               varchar(20) not null default 'Active'
);

create table workflowlevels (
    moid            int not null references masteroperations (moid),
    levelofapproval int not null,
    roleid          int not null references userroles (roleid),
    createdby       varchar(100),
    createddate     timestamp not null default now(),
    primary key (moid, levelofapproval)
);

-- Where each record of a master operation stands: status '0' waits at level workflowlevelid;
-- then 'Active' (last level approved), 'Returned' or 'Rejected'.
create table approvals (
    moid            int not null references masteroperations (moid),
    recordid        varchar(50) not null,
    workflowlevelid int not null,
    status          varchar(20) not null,
    createdby       varchar(100),
    createddate     timestamp not null default now(),
    primary key (moid, recordid)
);

-- Every decision taken on a record: the approval trail.
create table approvalhistory (
    historyid       serial primary key,
    moid            int not null,
    recordid        varchar(50) not null,
    levelofapproval int not null,
    roleid          int not null,
    action          varchar(20) not null,
    remarks         text,
    createdby       varchar(100),
    createddate     timestamp not null default now()
);

-- Records waiting for a role: join on moid and recordid, filter on roleid.
create view pendingapprovals as
    select a.moid, a.recordid, a.workflowlevelid, w.roleid
    from approvals a join workflowlevels w on w.moid = a.moid and w.levelofapproval = a.workflowlevelid
    where a.status = '0';
