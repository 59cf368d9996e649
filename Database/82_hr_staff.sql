-- HR staff records (HR/StaffRegistration, VerifyStaffRegistration, StaffDetailsView): the employee registration, its
-- detail lists and documents, its salary heads, and its approval (master operation 400 Staff Registration).

insert into masteroperations (moid, operationcode, operationdescription, notificationpath)
values (400, 'StaffRegistration', 'Staff Registration', 'HR/VerifyStaffRegistration') on conflict (moid) do nothing;

create table empdegrees (degreename varchar(100) primary key);
insert into empdegrees values ('SSC'), ('Intermediate'), ('Diploma'), ('B.Tech'), ('B.Com'), ('MBA'), ('M.Tech');

create table empdocuments (documentname varchar(100) primary key);
insert into empdocuments values ('Photo'), ('BankDetails'), ('Aadhar Card'), ('PAN Card'), ('Resume');

-- The role that sees and sets staff salaries on registration and verification.
create table staffsalaryaccessrole (roleid int primary key references userroles (roleid));
insert into staffsalaryaccessrole values (108);

create sequence employeeregistrations_seq;
create table employeeregistrations (
    emprefno           varchar(20) primary key default 'EMP' || lpad(nextval('employeeregistrations_seq')::text, 5, '0'),
    joiningtype        varchar(20),
    categoryid         int references empcategorys (categoryid),
    appointmenttype    varchar(20),
    oldempusername     varchar(100),
    firstname          varchar(100),
    middlename         varchar(100),
    lastname           varchar(100),
    dateofbirth        varchar(10),
    gender             varchar(10),
    martialstatus      varchar(20),
    dateofmarriage     varchar(10),
    nomineename        varchar(100),
    nomineerelation    varchar(50),
    nomineedateofbirth varchar(10),
    permanentaddress   varchar(500),
    presentaddress     varchar(500),
    contactworkphone   varchar(20),
    contactmobile      varchar(20),
    placeofbirth       varchar(100),
    workemail          varchar(200),
    experience         varchar(20),
    designationid      int,
    joiningdate        varchar(10),
    jobtype            varchar(50),
    joiningcostcenter  varchar(20),
    transitday         varchar(5),
    reportto           varchar(20),
    departmentid       int,
    bankaccountno      varchar(50),
    bankname           varchar(100),
    ifsccode           varchar(20),
    bankaddress        varchar(300),
    pfnumber           varchar(50),
    esinumber          varchar(50),
    uannumber          varchar(50),
    adharno            varchar(20),
    panno              varchar(20),
    username           varchar(100),
    status             varchar(20) not null,
    approvalnote       text not null default '',
    createdby          varchar(100),
    createddate        timestamp not null default now()
);

create table familymembers (
    emprefno varchar(20) not null references employeeregistrations (emprefno) on delete cascade,
    fmname varchar(100), fmdateofbirth varchar(10), fmage varchar(5), fmgender varchar(10), fmrelation varchar(50), fmwork varchar(100), fmmobileno varchar(20)
);
create table childrens (
    emprefno varchar(20) not null references employeeregistrations (emprefno) on delete cascade,
    childname varchar(100), childdateofbirth varchar(10), childage varchar(5), childgender varchar(10), childmaritalstatus varchar(20)
);
create table academicqualifications (
    emprefno varchar(20) not null references employeeregistrations (emprefno) on delete cascade,
    academicclass varchar(100), nameofuniversity varchar(200), fromyear varchar(4), toyear varchar(4), percentage varchar(10)
);
create table technicalqualifications (
    emprefno varchar(20) not null references employeeregistrations (emprefno) on delete cascade,
    technicalskill varchar(100), experienceyears numeric(5,1)
);
create table experiencehistorys (
    emprefno varchar(20) not null references employeeregistrations (emprefno) on delete cascade,
    organisationname varchar(200), fromyear varchar(4), toyear varchar(4), role varchar(100)
);
create table empdocument (
    id            serial primary key,
    employeeid    varchar(20) not null references employeeregistrations (emprefno) on delete cascade,
    docname       varchar(100) not null,
    docbinarydata bytea,
    path          varchar(300),
    filetype      varchar(20)
);

-- The salary an employee is registered with: its heads and their monthly amounts.
create table employeesalaryheads (
    emprefno varchar(20) not null references employeeregistrations (emprefno) on delete cascade,
    headname varchar(100) not null,
    headtype varchar(20) not null,
    amount   numeric(18,2) not null default 0
);

-- The registration as the screens read it, with the names of the things it refers to. Dates are kept as 'YYYY-MM-DD'.
create view employeeregistrationview as
select e.*, c.categoryname as category, d.designationname as designatedas, d.designationname, p.departmentname as department,
       cc.cc_name as joiningccname, r.firstname as reporttoname
from employeeregistrations e
     left join empcategorys c on c.categoryid = e.categoryid
     left join designations d on d.designationid = e.designationid
     left join departments p on p.departmentid = e.departmentid
     left join costcenters cc on cc.cc_code = e.joiningcostcenter
     left join employeeregistrations r on r.emprefno = e.reportto;

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify staff', 'HR/VerifyStaffRegistration', 'VerifyStaffRegistration', 24),
    ('Staff directory', 'HR/StaffDetailsView', 'StaffDetailsView', 25)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 108);
