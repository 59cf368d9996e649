-- Stock movements between cost centres: items transfers (moid 282; 284 when the central store, role 112, sends),
-- material receipts (MRR) of transfers and of supplier POs, and the verification of receipts that carry losses,
-- damage or a vendor's shortfall (302). A transfer leaves the sender's stock when approved; the receiver's stock
-- grows by what its MRR records as received.

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (282, 'ItemsTransfer', 'Items Transfer', 'Purchase/VerifyItemsTransfer'),
    (284, 'ItemsTransferCSK', 'Central Store Items Transfer', 'Purchase/VerifyItemsTransfer'),
    (302, 'ReceiptVerification', 'Material Receipt Verification', 'Purchase/TransferRecieptOthers')
on conflict (moid) do nothing;

-- receivestatus: 'Pending' until the receiving cost centre records its MRR, then 'Received'.
create table itemstransfers (
    refno         varchar(40) primary key,
    fromcc        varchar(20) not null references costcenters (cc_code),
    tocc          varchar(20) not null references costcenters (cc_code),
    indentno      varchar(40),
    moid          int not null,
    days          int not null default 0,
    remarks       text,
    roleid        varchar(10),
    status        varchar(20) not null,
    receivestatus varchar(20) not null default 'Pending',
    createdby     varchar(100),
    createddate   timestamp not null default now()
);

-- Lines; refno is null while the line is a draft of its sending cost centre. depcsk: the central store's depreciation %.
create table itemstransferitems (
    itid        serial primary key,
    refno       varchar(40) references itemstransfers (refno),
    fromcc      varchar(20) not null,
    tocc        varchar(20),
    itemcode    varchar(20) not null references itemcodes (itemcode),
    issquantity numeric(18,3) not null,
    basic       numeric(18,2) not null default 0,
    amount      numeric(18,2) not null default 0,
    depcsk      numeric(5,2) not null default 0,
    effamount   numeric(18,2) not null default 0,
    stocktype   varchar(20),
    createdby   varchar(100)
);

-- A material receipt: type 'Transfer' (refno: the transfer) or 'PO' (refno: the supplier PO). mrrstatus: 'Complete',
-- or 'Partial' when a vendor delivered less than ordered (more can be received later against it, then 'Closed').
-- status: '0' waits for verification (losses, damage or shortfall), 'Active' once verified or when nothing is missing.
create table mrrs (
    mrrno          varchar(40) primary key,
    type           varchar(10) not null,
    refno          varchar(40) not null,
    indentno       varchar(40),
    cccode         varchar(20) not null,
    vendorcode     varchar(20),
    mrrdate        date not null default current_date,
    remarks        text,
    sumlostqty     numeric(18,3) not null default 0,
    sumdamagedqty  numeric(18,3) not null default 0,
    sumraisedqty   numeric(18,3) not null default 0,
    sumrecievedqty numeric(18,3) not null default 0,
    mrrstatus      varchar(20) not null default 'Complete',
    oldmrrno       varchar(40),
    invoiced       boolean not null default false,
    roleid         varchar(10),
    status         varchar(20) not null,
    createdby      varchar(100),
    createddate    timestamp not null default now()
);

create table mrritems (
    mrrno       varchar(40) not null references mrrs (mrrno),
    itemcode    varchar(20) not null references itemcodes (itemcode),
    basic       numeric(18,2) not null default 0,
    amount      numeric(18,2) not null default 0,
    issuedqty   numeric(18,3) not null default 0,
    recievedqty numeric(18,3) not null default 0,
    lostqty     numeric(18,3) not null default 0,
    damagedqty  numeric(18,3) not null default 0
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 70 + m.sortorder
from userroles r cross join (values
    ('Items transfer', 'Purchase/ItemsTransfer', 'ItemsTransfer', 1),
    ('Verify items transfers', 'Purchase/VerifyItemsTransfer', 'VerifyItemsTransfer', 2),
    ('Material receipt', 'Purchase/TransferReciept', 'TransferReciept', 3),
    ('Further receipt on an MRR', 'Purchase/TransferRecieptMulti', 'TransferRecieptMulti', 4),
    ('Verify receipts', 'Purchase/TransferRecieptOthers', 'TransferRecieptOthers', 5)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108, 112);
