-- Clients and sub-clients (Home/AddClient; approvals 116 AccountsApproval/VerifyClient, 176 VerifySubClient) and their
-- GST lines, one a state. status: '0' waiting (approvals, recordid the code), 'Active', 'Returned', 'Rejected'.
create table clients (
    clientid            serial primary key,
    client_code         varchar(20) not null unique,
    client_name         varchar(200) not null,
    category            varchar(50),
    tinno               varchar(50),
    panno               varchar(50),
    tanno               varchar(50),
    contact_person_name varchar(100),
    person_phoneno      varchar(20),
    address             text,
    gst_applicable      varchar(3),
    naturegroupid       varchar(20),
    groupid             varchar(20),
    subgroupid          varchar(20),
    status              varchar(20) not null default 'Active',
    createdby           varchar(100),
    createddate         timestamp not null default now(),
    modifiedby          varchar(100),
    modifieddate        timestamp
);

create table subclients (
    subclientid    serial primary key,
    subclientcode  varchar(20) not null unique,
    clientcode     varchar(20) not null references clients (client_code),
    branch         varchar(200) not null,
    sc_person_name varchar(100),
    sc_phone_no    varchar(20),
    sc_tinno       varchar(50),
    sc_panno       varchar(50),
    sc_tanno       varchar(50),
    address        text,
    gst_applicable varchar(3),
    naturegroupid  varchar(20),
    status         varchar(20) not null default 'Active',
    createdby      varchar(100),
    createddate    timestamp not null default now(),
    modifiedby     varchar(100),
    modifieddate   timestamp
);

-- A client's (or sub-client's, when subclientcode is set) GST number in a state.
create table clientgst (
    clientgstid   serial primary key,
    clientcode    varchar(20) not null references clients (client_code),
    subclientcode varchar(20) references subclients (subclientcode),
    stateid       int not null references states (state_id),
    gstno         varchar(50) not null,
    status        varchar(20) not null default 'Active',
    createdby     varchar(100),
    createddate   timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Masters', 'Masters', 'Masters', 'Clients', 'Home/AddClient', 'AddClient', 22);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify clients', 'AccountsApproval/VerifyClient', 'VerifyClient', 22),
    ('Verify sub-clients', 'AccountsApproval/VerifySubClient', 'VerifySubClient', 23)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
