-- Role design (Home/BusinessInfoRolesDesign): the cost-centre types a role may be tied to, and what a role design adds
-- to the roles a role login signs in as.

-- Cost-centre types (the names the cost centres and the Budget screens use).
create table cctypes (
    cctypeid   int primary key,
    cctypename varchar(50) not null unique
);

insert into cctypes (cctypeid, cctypename) values
    (1, 'Performing'),
    (2, 'Non Performing'),
    (3, 'Capital');

-- reportingto: the role this role reports to; applicablecctypes: CSV of cctypeid, set when applicableforcc = 'Yes'.
alter table userroles
    add column reportingto       int references userroles (roleid),
    add column applicablecctypes varchar(100),
    add column createdby         varchar(100),
    add column createddate       timestamp not null default now(),
    add column modifiedby        varchar(100),
    add column modifieddate      timestamp;
