-- Bank side of accounts: cheque books and their cheque numbers, withdrawals, deposits, transfers, miscellaneous,
-- general payments, refunds, unsecured loans and fixed deposits. Each record carries its approval status
-- (approvalstatus: '0' waiting, 'Active', 'Returned', 'Rejected'), keyed in the approval tables by its id.

create table chequebooks (
    chequeid          serial primary key,
    bankname          varchar(200) not null,
    chequeopeningdate date,
    firstchequeno     varchar(20) not null,
    lastchequeno      varchar(20) not null,
    remarks           text,
    approvalstatus    varchar(20),
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

-- The cheque numbers of a book; usedin names the payment that took one.
create table chequenos (
    chequenoid serial primary key,
    chequeid   int not null references chequebooks (chequeid) on delete cascade,
    chequeno   varchar(20) not null,
    usedin     varchar(30)
);

create table bankwithdrawals (
    id             serial primary key,
    name           varchar(200),
    bankname       varchar(200) not null,
    modeofpay      varchar(30),
    date           date,
    no             varchar(50),
    chequeid       int references chequenos (chequenoid),
    remarks        text,
    amount         numeric(18,2) not null default 0,
    approvalstatus varchar(20),
    createdby      varchar(100),
    createddate    timestamp not null default now()
);

-- A cost centre's cash deposited into a bank.
create table bankdeposits (
    id                   serial primary key,
    transfer_cost_center varchar(20) not null references costcenters (cc_code),
    transfer_bank        varchar(200) not null,
    transfer_date        date,
    transfer_amount      numeric(18,2) not null default 0,
    description          text,
    approvalstatus       varchar(20),
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

-- Money moved from one of the firm's banks to another; refno names it ("BT-" and its id).
create table banktransfers (
    id             serial primary key,
    refno          varchar(20) generated always as ('BT-' || id) stored,
    name           varchar(200),
    frombank       varchar(200) not null,
    tobank         varchar(200) not null,
    modeofpay      varchar(30),
    date           date,
    no             varchar(50),
    chequeid       int references chequenos (chequenoid),
    remarks        text,
    amount         numeric(18,2) not null default 0,
    approvalstatus varchar(20),
    createdby      varchar(100),
    createddate    timestamp not null default now()
);

-- What a miscellaneous bank receipt is for.
create table miscinteresttypes (
    type      varchar(50) primary key,
    type_desc varchar(100) not null
);

insert into miscinteresttypes (type, type_desc) values
    ('Intrest From Clients', 'Intrest From Clients'),
    ('Intrest From Others', 'Intrest From Others');

-- A miscellaneous receipt into a bank (e.g. interest) booked on a CC/DCA/sub-DCA, less a deduction booked on another.
create table miscellaneous (
    id                   serial primary key,
    refno                varchar(20) generated always as ('MS-' || id) stored,
    intrest_type         varchar(50),
    clientid             varchar(20),
    subclient            varchar(20),
    misc_cc_code         varchar(20),
    misc_dca_code        varchar(20),
    misc_sub_dca_code    varchar(20),
    miscamount           numeric(18,2) not null default 0,
    miscded_cc_code      varchar(20),
    miscded_dca_code     varchar(20),
    miscded_sub_dca_code varchar(20),
    miscdedamount        numeric(18,2) not null default 0,
    misc_final_amount    numeric(18,2) not null default 0,
    misc_name            varchar(200),
    miscbank             varchar(200),
    mode_of_pay          varchar(30),
    misc_no              varchar(50),
    misc_date            date,
    remarks              text,
    approvalstatus       varchar(20),
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

-- A general expense paid from a bank on a CC/DCA/sub-DCA; refno ("GP-" and its id) names it.
create table generalpayments (
    id                serial primary key,
    refno             varchar(20) generated always as ('GP-' || id) stored,
    cccode            varchar(20),
    dcacode           varchar(20),
    subdcacode        varchar(20),
    name              varchar(200),
    bankid            int,
    bank              varchar(200),
    modeofpay         varchar(30),
    number            varchar(50),
    chequeid          int references chequenos (chequenoid),
    transactiondate   date,
    transactionamount numeric(18,2) not null default 0,
    remarks           text,
    approvalstatus    varchar(20),
    createdby         varchar(100),
    createddate       timestamp not null default now()
);

-- Refund payment categories.
create table refundpaymenttypes (
    paymentcatid   varchar(10) primary key,
    paymentcatname varchar(100) not null
);

insert into refundpaymenttypes (paymentcatid, paymentcatname) values ('1', 'Refunds'), ('2', 'Other Refunds');

-- A refund (of a security deposit, type 'SD') paid from a bank on a CC/DCA/sub-DCA, with the interest paid on it booked
-- on its own CC/DCA/sub-DCA; the final amount is both together. refno: "RF-" and its id.
create table refunds (
    id                  serial primary key,
    refno               varchar(20) generated always as ('RF-' || id) stored,
    paymentcategory     varchar(10),
    refundtype          varchar(20),
    fdrno               varchar(50),
    refund_cc_code      varchar(20),
    refund_dca_code     varchar(20),
    refund_sub_dca_code varchar(20),
    amount              numeric(18,2) not null default 0,
    refintcc            varchar(20),
    refintdca           varchar(20),
    refintsdca          varchar(20),
    refintamount        numeric(18,2) not null default 0,
    refund_final_amount numeric(18,2) not null default 0,
    refund_name         varchar(200),
    bank                varchar(200),
    mode_of_pay         varchar(30),
    refund_no           varchar(50),
    refpayment_date     date,
    remarks             text,
    approvalstatus      varchar(20),
    createdby           varchar(100),
    createddate         timestamp not null default now()
);

-- Unsecured loans: what an entry is (a new loan, more money on an existing one, a repayment).
create table unsecuredloantypes (
    type     varchar(20) primary key,
    typedesc varchar(100) not null
);

insert into unsecuredloantypes (type, typedesc) values ('New', 'New Loan'), ('Existing', 'Existing Loan'), ('Return', 'Loan Return');

-- One entry of an unsecured loan, received into or repaid from a bank; refno "UL-" and its id. A new loan's number is
-- its own refno; existing and return entries name the loan they belong to. A return's final amount is its payment less
-- the deduction booked on a DCA/sub-DCA.
create table unsecuredloans (
    id                   serial primary key,
    banktransactionrefno varchar(20) generated always as ('UL-' || id) stored,
    loantype             varchar(20) not null references unsecuredloantypes (type),
    loanno               varchar(20),
    loandate             date,
    name                 varchar(200),
    rateofintrest        numeric(6,2) not null default 0,
    loanamount           numeric(18,2) not null default 0,
    bankid               int,
    bank                 varchar(200),
    modeofpay            varchar(30),
    paymentdate          date,
    unsloanpaymentno     varchar(50),
    chequeid             int references chequenos (chequenoid),
    deductiondca         varchar(20),
    deductionsdca        varchar(20),
    deductionamount      numeric(18,2) not null default 0,
    loanfinalamount      numeric(18,2) not null default 0,
    remarks              text,
    approvalstatus       varchar(20),
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

-- Fixed deposits: what an FD entry is.
create table fdpaymenttypes (
    fdtran_id   varchar(20) primary key,
    fdtran_name varchar(100) not null,
    sortorder   int not null
);

insert into fdpaymenttypes (fdtran_id, fdtran_name, sortorder) values
    ('Open', 'Open FD', 1), ('Partial', 'Partial Close', 2), ('Close', 'Close FD', 3), ('Interest', 'FD Interest', 4);

-- Where FD interest deductions are booked by default (one row; none until configured).
create table fdintdeductiondata (
    cc     varchar(20),
    dca    varchar(20),
    subdca varchar(20)
);

-- One entry of a fixed deposit (refno "FD-" and its id): opening it (paid from a bank), closing part of it or all of it
-- (principal and interest credited to a bank, less deductions), or interest credited. An FD's balance is its approved
-- opening amount less its approved partial and full closings.
create table fdtransactions (
    id                   serial primary key,
    banktransactionrefno varchar(20) generated always as ('FD-' || id) stored,
    fdtype               varchar(20) not null references fdpaymenttypes (fdtran_id),
    fdrno                varchar(50) not null,
    fdrfromdate          date,
    fdrtodate            date,
    fdrroi               numeric(6,2) not null default 0,
    fdramount            numeric(18,2) not null default 0,
    fdrclosingdate       date,
    intdate              date,
    intamount            numeric(18,2) not null default 0,
    paymentbankname      varchar(200),
    paymentmodeofpay     varchar(30),
    fdrpaymentdate       date,
    paymentno            varchar(50),
    paymentremarks       text,
    parintcc             varchar(20),
    parintdca            varchar(20),
    parintsdca           varchar(20),
    deddcas              varchar(20),
    dedsdcas             varchar(20),
    dedamounts           numeric(18,2) not null default 0,
    approvalstatus       varchar(20),
    createdby            varchar(100),
    createddate          timestamp not null default now()
);

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (1202, 'ChequeBook', 'Cheque Book Creation', 'AccountsApproval/VerifyCheque'),
    (1204, 'BankWithdrawal', 'Bank Withdrawal', 'AccountsApproval/VerifyBankWithdrawn'),
    (1206, 'BankDeposit', 'Cost Center Cash Deposit into Bank', 'AccountsApproval/VerifyBankDeposit'),
    (1208, 'BankTransfer', 'Bank to Bank Transfer', 'AccountsApproval/VerifyBankTransfer'),
    (1210, 'Miscellaneous', 'Miscellaneous Bank Receipt', 'AccountsApproval/VerifyMisc'),
    (1212, 'GeneralPayment', 'General Payment by Bank', 'AccountsApproval/VerifyGeneralPayment'),
    (1214, 'Refund', 'Refund', 'AccountsApproval/VerifyRefund'),
    (1216, 'UnsecuredLoan', 'Unsecured Loan', 'AccountsApproval/VerifyUnsecuredLoan'),
    (1218, 'OpenFD', 'Fixed Deposit Opening', 'AccountsApproval/VerifyOpenFD'),
    (1220, 'CloseFD', 'Fixed Deposit Partial or Full Closing', 'AccountsApproval/VerifyPartialFD'),
    (1222, 'FDInterest', 'Fixed Deposit Interest', 'AccountsApproval/VerifyFDInterest')
on conflict (moid) do nothing;

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Main', 3, 'Accounts', 'Bank', 'Accounts', 'Bank payments', 'Accounts/BankPayments', 'BankPayments', 20),
    (100, 'Main', 3, 'Accounts', 'Bank', 'Accounts', 'Cheque books', 'Accounts/ChequeBookCreation', 'ChequeBookCreation', 21);

-- The approval screens, for Super Admin and the approving roles.
insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 2, 'Approvals', 'Approvals', 'Approvals', m.li, m.path, m.page, m.sortorder
from userroles r cross join (values
    ('Verify cheque books', 'AccountsApproval/VerifyCheque', 'VerifyCheque', 40),
    ('Verify bank withdrawals', 'AccountsApproval/VerifyBankWithdrawn', 'VerifyBankWithdrawn', 41),
    ('Verify bank deposits', 'AccountsApproval/VerifyBankDeposit', 'VerifyBankDeposit', 42),
    ('Verify bank transfers', 'AccountsApproval/VerifyBankTransfer', 'VerifyBankTransfer', 43),
    ('Verify miscellaneous', 'AccountsApproval/VerifyMisc', 'VerifyMisc', 44),
    ('Verify general payments', 'AccountsApproval/VerifyGeneralPayment', 'VerifyGeneralPayment', 45),
    ('Verify refunds', 'AccountsApproval/VerifyRefund', 'VerifyRefund', 46),
    ('Verify new unsecured loans', 'AccountsApproval/VerifyUnsecuredLoan', 'VerifyUnsecuredLoan', 47),
    ('Verify existing unsecured loans', 'AccountsApproval/VerifyUnsecuredLoanExisting', 'VerifyUnsecuredLoanExisting', 48),
    ('Verify unsecured loan returns', 'AccountsApproval/VerifyUnsecuredLoanReturn', 'VerifyUnsecuredLoanReturn', 49),
    ('Verify FD openings', 'AccountsApproval/VerifyOpenFD', 'VerifyOpenFD', 50),
    ('Verify FD partial closings', 'AccountsApproval/VerifyPartialFD', 'VerifyPartialFD', 51),
    ('Verify FD closings', 'AccountsApproval/VerifyCloseFD', 'VerifyCloseFD', 52),
    ('Verify FD interest', 'AccountsApproval/VerifyFDInterest', 'VerifyFDInterest', 53)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);
