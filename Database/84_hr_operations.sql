-- HR operations: attendance, leave, advances, payroll, transfers, each approved through its master operation.

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (402, 'StaffAttendance', 'Staff Attendance', 'HR/VerifyStaffAttendance'),
    (404, 'LeaveApplication', 'Leave Application', 'HR/VerifyLeaveApplication'),
    (406, 'LongTermAdvance', 'Staff Advance', 'HR/LongTermAdvanceVerification'),
    (408, 'PayRoll', 'Pay Roll', 'HR/VerifyPayRoll'),
    (410, 'EmployeeTransfer', 'Employee Transfer', 'HR/VerifyEmployeeTransfer')
on conflict (moid) do nothing;

-- Daily attendance of a cost centre's staff (AttendanceType P present, A absent, L leave, H holiday).
create table attendances (
    attendanceid   serial primary key,
    transactionno  varchar(20) generated always as ('ATT' || lpad(attendanceid::text, 5, '0')) stored,
    costcenter     varchar(20) not null,
    attendancedate varchar(10) not null,
    status         varchar(20) not null,
    approvalnote   text not null default '',
    createdby      varchar(100),
    createddate    timestamp not null default now(),
    unique (costcenter, attendancedate)
);
create table attendancedetails (
    attendanceid   int not null references attendances (attendanceid) on delete cascade,
    empid          varchar(20) not null references employeeregistrations (emprefno),
    attendancetype varchar(10) not null
);

-- Leave an employee applies for against the leave rules of the category in the state of the employee's cost centre.
create table leaveapplications (
    lid          serial primary key,
    employeeid   varchar(20) not null references employeeregistrations (emprefno),
    leavetypeid  int not null references leavetypes (leavetypeid),
    fromdate     varchar(10),
    todate       varchar(10),
    noofleaves   numeric(5,1) not null,
    remarks      varchar(500),
    status       varchar(20) not null,
    approvalnote text not null default '',
    createdby    varchar(100),
    createddate  timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Attendance', 'HR/StaffAttendance', 'StaffAttendance', 30),
    ('Attendance report', 'HR/StaffAttendenceView', 'StaffAttendenceView', 32),
    ('Leave report', 'HR/LeaveReport', 'LeaveReport', 35)) as m (li, path, page, sortorder)
where r.roleid in (100, 108);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify attendance', 'HR/VerifyStaffAttendance', 'VerifyStaffAttendance', 31),
    ('Leave application', 'HR/LeaveApplication', 'LeaveApplication', 33),
    ('Verify leave', 'HR/VerifyLeaveApplication', 'VerifyLeaveApplication', 34)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);

-- Staff advances: long-term (LTA) or salary (SA). The reporting manager reviews the request (reporttomgrstatus), then it
-- goes through operation 406 (requeststatus); once active it is a running loan recovered from pay until closed.
create table ltarequests (
    ltaid                   serial primary key,
    transactionrefno        varchar(20) generated always as ('LTA' || lpad(ltaid::text, 5, '0')) stored,
    employeeid              varchar(20) not null references employeeregistrations (emprefno),
    advancetype             varchar(5) not null,
    ltaamount               numeric(18,2) not null,
    ltabalance              numeric(18,2) not null default 0,
    noofinstallments        int not null,
    noofbalanceinstallments int not null default 0,
    empremarks              varchar(500),
    reportingmgrremarks     varchar(500),
    reporttomgrstatus       varchar(20) not null default 'Pending',
    paymentrequestdate      varchar(10),
    disbursementdate        varchar(10),
    cccode                  varchar(20),
    ltadca                  varchar(20),
    ltasubdca               varchar(20),
    requeststatus           varchar(20),
    loanstatus              varchar(20),
    closingdate             varchar(10),
    closingremarks          varchar(500),
    approvalnote            text not null default '',
    createdby               varchar(100),
    createddate             timestamp not null default now()
);

-- What each payroll recovered of an advance.
create table ltarecoveries (
    transactionrefno varchar(20) not null,
    salarypaydate    varchar(10) not null,
    amount           numeric(18,2) not null
);

-- A move of an employee to another cost centre; the approval moves the employee.
create table employeetransfers (
    lid           serial primary key,
    employeeid    varchar(20) not null references employeeregistrations (emprefno),
    fromcc        varchar(20),
    tocc          varchar(20) not null,
    relievingdate varchar(10),
    joiningdate   varchar(10),
    remarks       varchar(500),
    status        varchar(20) not null,
    approvalnote  text not null default '',
    createdby     varchar(100),
    createddate   timestamp not null default now()
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Advance request', 'HR/LongTermAdvanceEmpRequest', 'LongTermAdvanceEmpRequest', 40),
    ('Advances to review', 'HR/LongTermAdvanceReportToMgrRequest', 'LongTermAdvanceReportToMgrRequest', 41)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify advances', 'HR/LongTermAdvanceVerification', 'LongTermAdvanceVerification', 42),
    ('Verify transfers', 'HR/VerifyEmployeeTransfer', 'VerifyEmployeeTransfer', 46)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Advance report', 'HR/LTAReport', 'LTAReport', 43),
    ('Transfer', 'HR/EmployeeTransfer', 'EmployeeTransfer', 45),
    ('Transfer report', 'HR/EmployeeTransferReport', 'EmployeeTransferReport', 47)) as m (li, path, page, sortorder)
where r.roleid in (100, 108);

-- A month's payroll: generated as a draft ('Generated'), then submitted to operation 408; paid from a bank account
-- when approved. Per employee: the days paid and the amounts, and the heads they come from.
create table payrolls (
    transactionrefno  bigserial primary key,
    payrollforthedate varchar(10) not null,
    status            varchar(20) not null,
    approvalnote      text not null default '',
    remarks           varchar(500),
    bankid            int,
    modeofpay         varchar(20),
    transactiondate   varchar(10),
    number            varchar(50),
    createdby         varchar(100),
    createddate       timestamp not null default now()
);
create table payrollemployees (
    transactionrefno  bigint not null references payrolls (transactionrefno) on delete cascade,
    employeeid        varchar(20) not null references employeeregistrations (emprefno),
    joiningcostcenter varchar(20),
    categoryid        int,
    noofpresentdays   int not null,
    noofpldays        int not null,
    noofsundays       int not null,
    totalsalarydays   int not null,
    gross             numeric(18,2) not null,
    totaldeduction    numeric(18,2) not null,
    netamount         numeric(18,2) not null,
    originalgross          numeric(18,2) not null,
    originaltotaldeduction numeric(18,2) not null,
    originalnetamount      numeric(18,2) not null,
    primary key (transactionrefno, employeeid)
);
create table payrolldetails (
    transactionrefno bigint not null references payrolls (transactionrefno) on delete cascade,
    employeeid       varchar(20) not null,
    salaryhead       varchar(100) not null,
    headtype         varchar(20) not null,
    headamount       numeric(18,2) not null,
    iseditable       varchar(5) not null default 'No'
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Payroll', 'HR/PayRollGeneration', 'PayRollGeneration', 50),
    ('Payslips', 'HR/PaySlipGeneration', 'PaySlipGeneration', 52),
    ('Bank payment file', 'HR/CMSPaymentFormat', 'CMSPaymentFormat', 53)) as m (li, path, page, sortorder)
where r.roleid in (100, 108);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', 'Verify payroll', 'HR/VerifyPayRoll', 'VerifyPayRoll', 51
from userroles r where r.roleid in (100, 102, 104, 106, 108);
