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
    ('Leave application', 'HR/LeaveApplication', 'LeaveApplication', 33),
    ('Leave report', 'HR/LeaveReport', 'LeaveReport', 35)) as m (li, path, page, sortorder)
where r.roleid in (100, 108);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 20, 'HR', 'HR', 'HR', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify attendance', 'HR/VerifyStaffAttendance', 'VerifyStaffAttendance', 31),
    ('Verify leave', 'HR/VerifyLeaveApplication', 'VerifyLeaveApplication', 34)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
