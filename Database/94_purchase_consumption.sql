-- Stock written off as lost or damaged (moid 304, recordid = refno "LD/CC/n") and the daily issue of stock to work
-- (moid 306, recordid = tranno "DI/CC/n"). Lines are drafted per cost centre; the stock goes down when approved.

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (304, 'LostDamaged', 'Lost or Damaged Items', 'Purchase/VerifyLostorDamagedItems'),
    (306, 'DailyIssue', 'Daily Issue', 'Purchase/VerifyDailyIssue')
on conflict (moid) do nothing;

create table lostdamaged (
    refno       varchar(40) primary key,
    cccode      varchar(20) not null references costcenters (cc_code),
    date        date not null default current_date,
    reporttype  varchar(20),
    stocktype   varchar(20),
    remarks     text,
    roleid      int,
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

create table lostdamageditems (
    id       serial primary key,
    refno    varchar(40) references lostdamaged (refno),
    cccode   varchar(20) not null,
    itemcode varchar(20) not null references itemcodes (itemcode),
    lost     numeric(18,3) not null default 0,
    damaged  numeric(18,3) not null default 0,
    amount   numeric(18,2) not null default 0,
    remarks  text
);

create table dailyissues (
    tranno      varchar(40) primary key,
    cccode      varchar(20) not null references costcenters (cc_code),
    date        date not null default current_date,
    remarks     text,
    roleid      varchar(10),
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

create table dailyissueitems (
    rid      serial primary key,
    tranno   varchar(40) references dailyissues (tranno),
    cccode   varchar(20) not null,
    itemcode varchar(20) not null references itemcodes (itemcode),
    qty      numeric(18,3) not null,
    basic    numeric(18,2) not null default 0
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 80 + m.sortorder
from userroles r cross join (values
    ('Lost or damaged items', 'Purchase/LostOrDamagedItems', 'LostOrDamagedItems', 1),
    ('Verify lost or damaged items', 'Purchase/VerifyLostorDamagedItems', 'VerifyLostorDamagedItems', 2),
    ('Daily issue', 'Purchase/DailyIssue', 'DailyIssue', 3),
    ('Verify daily issues', 'Purchase/VerifyDailyIssue', 'VerifyDailyIssue', 4)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108, 112);
