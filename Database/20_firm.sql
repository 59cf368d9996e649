-- Firm set-up (HomeController/BusinessInfoController BasicBusinessInfo, SaveFirmInfo) and role-operation permissions.

-- The functional areas and regions the firm set-up screens list.
create table firmfunctionalareas (
    firmfunctionalareaid   int primary key,
    firmfunctionalareaname varchar(100) not null unique
);

create table firmregions (
    firmregionid   int primary key,
    firmregionname varchar(100) not null unique
);

insert into firmfunctionalareas (firmfunctionalareaid, firmfunctionalareaname) values
    (1, 'Accounts'),
    (2, 'Purchase'),
    (3, 'Human Resources'),
    (4, 'Sales'),
    (5, 'Administration');

insert into firmregions (firmregionid, firmregionname) values
    (1, 'North'),
    (2, 'South'),
    (3, 'East'),
    (4, 'West'),
    (5, 'Central');

-- The firm profile (BasicFirmInfo): one row, updated by later saves. The CSV fields keep the screen's entries aligned.
alter table firminfo
    add column firmdescription              text,
    add column firmregionid                 varchar(50),
    add column firmfunctionalareaid         int,
    add column selectedfunarea              text,
    add column regionslist                  text,
    add column natureofbusiness             varchar(200),
    add column promoternames                text,
    add column promoteraddress              text,
    add column shareholdernames             text,
    add column shareholderprecent           text,
    add column shareholdernoofshares        text,
    add column shareholdershareprice        text,
    add column shareholdertotal             text,
    add column dirnames                     text,
    add column diraddresses                 text,
    add column dirdesignations              text,
    add column dirmailids                   text,
    add column dirissuperuser               text,
    add column accountcapitalnoofshare      int not null default 0,
    add column accountcapitaleachshareprice numeric(18,2) not null default 0,
    add column accountcapitalamount         numeric(18,2) not null default 0,
    add column issuedcapitalnoofshare       int not null default 0,
    add column issuedcapitaleachshareprice  numeric(18,2) not null default 0,
    add column issuedcapitalamount          numeric(18,2) not null default 0,
    add column paidcapitalnoofshare         int not null default 0,
    add column paidcapitaleachshareprice    numeric(18,2) not null default 0,
    add column paidcapitalamount            numeric(18,2) not null default 0,
    add column capitaltype                  varchar(50),
    add column modifiedby                   varchar(100),
    add column modifieddate                 timestamp;

-- Which roles may create, update, read or delete the records of a master operation (RoleOperationDetails).
create table roleoperations (
    masteroperationid int primary key references masteroperations (moid),
    createstatus      int not null default 0,
    updatestatus      int not null default 0,
    readstatus        int not null default 0,
    deletestatus      int not null default 0,
    createoperroleids varchar(200),
    updateoperroleids varchar(200),
    readoperroleids   varchar(200),
    deleteoperroleids varchar(200),
    workflowtype      int not null default 0,
    createdby         varchar(100),
    createddate       timestamp not null default now()
);
