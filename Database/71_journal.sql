-- Journal vouchers: a voucher with its ledger lines (debit/credit), approval 1302 keyed by tranno.
-- status: '0' waiting, 'Active', 'Returned', 'Rejected'.
insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (1302, 'JournalVoucher', 'Journal Voucher', 'AccountsApproval/VerifyJournalVoucher')
on conflict (moid) do nothing;

create table journalvouchers (
    jvid           serial primary key,
    tranno         varchar(20) unique,
    jvcreationdate date not null default current_date,
    jvremarks      text,
    sumdebitamount  numeric(18,2) not null default 0,
    sumcreditamount numeric(18,2) not null default 0,
    status         varchar(20) not null,
    createdby      varchar(100),
    createddate    timestamp not null default now()
);

-- One line per ledger: trantype as posted (Debit/Credit).
create table journalvoucherlines (
    lineid   serial primary key,
    jvid     int not null references journalvouchers (jvid),
    ledgerid int not null references ledgers (ledgerid),
    trantype varchar(10) not null,
    amount   numeric(18,2) not null
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 70, 'Accounts', 'Accounts', 'Accounts', 'Journal voucher', 'Accounts/JournalVoucher', 'JournalVoucher', 72);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', 'Verify journal vouchers', 'AccountsApproval/VerifyJournalVoucher', 'VerifyJournalVoucher', 71
from userroles r where r.roleid in (100, 102, 104, 106, 108);
