-- The cash book: every cash voucher as a line of the cost centre whose cash it moves (paid_against), booked to
-- cccode: payments by cash, general-invoice and vendor cash payments (debit), approved day-book entries and transfers (credit to
-- the receiving cost centre, debit to the giving one), deposits into a bank (debit). Returned and rejected vouchers are left out.
create view cashbook as
    select v.*, s.itcodeid
    from (
        select p.cid as id, p.voucherno as voucherid, coalesce(p.invoicedate, p.paymentdate) as voucherdate, p.paymentdate as voucherpaiddate, p.remarks,
               p.name as paidto, p.selfcccode as cccode, p.dcacode, p.subdcacode as subdca, 0::numeric as credit, p.amount as debit,
               p.paidagainstcccode as paid_against, 'Cash Payment' as vouchertype, p.status, p.createdby, p.createddate
        from cashpayments p where p.status not in ('Returned', 'Rejected')
        union all
        select t.transferid, t.voucherno, t.transferdate, t.transferdate, t.remarks, t.tocccode, t.tocccode, null, null, 0, t.amount,
               t.fromcccode, 'Transfer Out', t.status, t.createdby, t.createddate
        from cccashtransfers t where t.status not in ('Returned', 'Rejected')
        union all
        select t.transferid, t.voucherno, t.transferdate, t.transferdate, t.remarks, t.fromcccode, t.fromcccode, null, null, t.amount, 0,
               t.tocccode, 'Transfer In', t.status, t.createdby, t.createddate
        from cccashtransfers t where t.status = 'Active'
        union all
        select d.rowid, 'DB' || d.rowid, d.transactiondate, d.transactiondate, d.remarks, d.cccode, d.cccode, null, null, d.amount, 0,
               d.cccode, 'Day Book', d.status, d.createdby, d.createddate
        from centraldaybook d where d.mode = '2' and d.status = 'Active'
        union all
        select g.transactionrefno, 'GI' || g.transactionrefno, i.invoicedate, g.paiddate, g.remarks, coalesce(g.name, i.name), i.costcenter, g.dcacode, g.subdca, 0,
               g.paidamount, case when g.debittype = 'OtherCC' then g.othercc else g.selfcc end, 'General Invoice', g.status, g.createdby, g.createddate
        from generalinvoicepayments g join generalinvoices i on i.invoiceno = g.invoiceno where g.transactiontype = 'Cash' and g.status not in ('Returned', 'Rejected')
        union all
        select split_part(p.transactionrefno, '/', 2)::int, p.transactionrefno, p.transactiondate, p.transactiondate, p.remarks, v.vendorname, p.cccode, null, null, 0,
               p.amount, case when p.cashtransmode = 2 then p.othercccode else p.cccode end, 'Vendor Payment', p.status, p.createdby, p.createddate
        from vendorpayments p join vendors v on v.vendorcode = p.vendorcode where p.bankorcash = 'Cash' and p.status not in ('Returned', 'Rejected')
        union all
        select b.id, 'BD' || b.id, b.transfer_date, coalesce(b.transfer_date, b.createddate::date), b.description, b.transfer_bank, b.transfer_cost_center, null, null, 0,
               b.transfer_amount, b.transfer_cost_center, 'Bank Deposit', b.approvalstatus, b.createdby, b.createddate
        from bankdeposits b where coalesce(b.approvalstatus, '') not in ('Returned', 'Rejected')
    ) v left join subdcas s on s.subdcacode = v.subdca;

-- A cost centre's cash: the balance of its cash book.
create view cccash as
    select c.cc_code, coalesce((select sum(b.credit - b.debit) from cashbook b where b.paid_against = c.cc_code), 0) as balance
    from costcenters c;

insert into menuitems (roleid, type, firmfunctionalareaid, firmfunctionalareaname, groupname, ul, li, path, page, sortorder) values
    (100, 'Report', 70, 'Accounts', 'Accounts', 'Reports', 'Cash vouchers', 'Accounts/AccountReportsPopUp', 'AccountReportsPopUp', 70);
