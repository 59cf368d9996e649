-- Indents (material requests of a cost centre) and the stock each cost centre holds.
-- Master operations 278 (indent raised by a site; purchase from HO) and 280 (raised by the central store, role 112).

insert into masteroperations (moid, operationcode, operationdescription, notificationpath) values
    (278, 'Indent', 'Indent Creation', 'Purchase/VerifyIndentCreation'),
    (280, 'IndentCSK', 'Central Store Indent Creation', 'Purchase/VerifyIndentCreation')
on conflict (moid) do nothing;

-- Quantity of an item a cost centre holds; receipts add, transfers, losses and issues take away.
create table stock (
    cc_code  varchar(20) not null references costcenters (cc_code),
    itemcode varchar(20) not null references itemcodes (itemcode),
    quantity numeric(18,3) not null default 0,
    primary key (cc_code, itemcode)
);

-- An indent: status '0' waits (approvals, moid 278/280, recordid = indentno), then 'Active', 'Returned', 'Rejected'.
create table indents (
    indentno    varchar(40) primary key,
    costcenter  varchar(20) not null references costcenters (cc_code),
    moid        int not null,
    indenttypedefine varchar(20),
    remarks     text,
    totalamount numeric(18,2) not null default 0,
    roleid      varchar(10),
    status      varchar(20) not null,
    createdby   varchar(100),
    createddate timestamp not null default now()
);

-- Indent lines; indentno is null while the line is a draft of its cost centre. indenttype: how the central store
-- meets it: 'PUM' purchase from HO, 'Others' local purchase; transferqty comes from other cost centres.
create table indentitems (
    indentlistid serial primary key,
    indentno     varchar(40) references indents (indentno),
    costcenter   varchar(20) not null,
    itemcode     varchar(20) not null references itemcodes (itemcode),
    quantity     numeric(18,3) not null,
    basicprice   numeric(18,2) not null default 0,
    amount       numeric(18,2) not null default 0,
    indenttype   varchar(20) not null default 'PUM',
    transferqty  numeric(18,3) not null default 0,
    purchasedqty numeric(18,3) not null default 0,
    createdby    varchar(100)
);

-- Quantities the central store decided to transfer to the indenting cost centre from another one.
create table indenttransfers (
    indentno varchar(40) not null references indents (indentno),
    itemcode varchar(20) not null,
    fromcc   varchar(20) not null,
    quantity numeric(18,3) not null
);

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder)
select r.roleid, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', m.li, m.path, m.page, 40 + m.sortorder
from userroles r cross join (values
    ('Indents', 'Purchase/IndentCreation', 'IndentCreation', 8),
    ('Verify indents', 'Purchase/VerifyIndentCreation', 'VerifyIndentCreation', 9)) as m (li, path, page, sortorder)
where r.roleid in (100, 102, 104, 106, 108);

-- The central store keeper: the role the purchase screens name as "112" (central-store indents and transfers).
insert into userroles (roleid, rolecode, rolename, applicableforcc) values (112, 'CentralStoreKeeper', 'Central Store Keeper', 'Yes')
on conflict (roleid) do nothing;

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (112, 'Main', 0, 'Home', 'Home', 'Home', 'Dashboard', 'Login/LandingPage', 'LandingPage', 1),
    (112, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', 'Indents', 'Purchase/IndentCreation', 'IndentCreation', 48),
    (112, 'Main', 5, 'Purchase', 'Purchase', 'Purchase', 'Verify indents', 'Purchase/VerifyIndentCreation', 'VerifyIndentCreation', 49);
