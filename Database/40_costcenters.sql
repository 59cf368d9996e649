-- Cost centres (Home/CostCenter, AddCostCenter, EditCostCenter; approval 106 AccountsApproval/ApproveCostCenter):
-- the costcenters table of 01_schema.sql, extended with the cost-centre form's fields; the lists the form offers.

-- States (State_ID, State_Name): cost centres, clients and their GST lines name one.
create table states (
    state_id   serial primary key,
    state_name varchar(100) not null unique
);

insert into states (state_name) values
    ('Andhra Pradesh'), ('Arunachal Pradesh'), ('Assam'), ('Bihar'), ('Chhattisgarh'), ('Goa'), ('Gujarat'), ('Haryana'),
    ('Himachal Pradesh'), ('Jharkhand'), ('Karnataka'), ('Kerala'), ('Madhya Pradesh'), ('Maharashtra'), ('Manipur'),
    ('Meghalaya'), ('Mizoram'), ('Nagaland'), ('Odisha'), ('Punjab'), ('Rajasthan'), ('Sikkim'), ('Tamil Nadu'),
    ('Telangana'), ('Tripura'), ('Uttar Pradesh'), ('Uttarakhand'), ('West Bengal'), ('Delhi');

-- Sub-types of a cost centre (plant, depot), office types of a non-performing one, and store types.
create table ccsubtypes (
    cc_subtype varchar(30) primary key
);

insert into ccsubtypes (cc_subtype) values ('Plant'), ('Depot');

create table npccofficetypes (
    npcctypeid int primary key,
    cctypename varchar(50) not null unique
);

insert into npccofficetypes (npcctypeid, cctypename) values (1, 'Head Office'), (2, 'Regional Office'), (3, 'Branch Office');

-- A new cost centre's store types; CentralStore is offered only where a cost centre already has it (the edit screen adds it).
create table storetypes (
    value     varchar(30) primary key,
    typename  varchar(50) not null,
    sortorder int not null default 0
);

insert into storetypes (value, typename, sortorder) values ('SiteStore', 'Site Store', 1), ('NoStore', 'No Store', 2);

-- status: '0' waiting for approval (approvals, moid 106, recordid cc_code), 'Active', 'Returned', 'Rejected', 'Closed';
-- cc_status: the running state UpdateCCStatus sets.
alter table costcenters
    add column npccofficetype              varchar(50),
    add column zenletrofinalofferno        varchar(100),
    add column finalofferdate              date,
    add column clientacceptancereferenceno varchar(100),
    add column clientacceptancedate        date,
    add column groupid                     int,
    add column ccinchargename              varchar(100),
    add column inchargephno                varchar(20),
    add column siteaddress                 text,
    add column phoneno                     varchar(20),
    add column voucherlimit                numeric(18,2) not null default 0,
    add column daylimit                    numeric(18,2) not null default 0,
    add column stateid                     int references states (state_id),
    add column storetype                   varchar(30),
    add column isstoreapplicable           varchar(3),
    add column clientinchargename          varchar(100),
    add column clientinchargephno          varchar(20),
    add column clientinchargemailid        varchar(200),
    add column cc_status                   varchar(20) not null default 'Running',
    add column closingdate                 date,
    add column closeremarks                text,
    add column createdby                   varchar(100),
    add column createddate                 timestamp not null default now(),
    add column modifiedby                  varchar(100),
    add column modifieddate                timestamp;

-- Menus: the cost-centre screen for Super Admin; the approval screen for the approving roles.
insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Cost centres', 'Home/CostCenter', 'CostCenter', 20);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', 'Approve cost centres', 'AccountsApproval/ApproveCostCenter', 'ApproveCostCenter', 20
from userroles r where r.roleid in (100, 102, 104, 106, 108);
