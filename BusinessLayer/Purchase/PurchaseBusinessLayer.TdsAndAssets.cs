/*
 * Handles two approval-driven flows: paying TDS withheld on approved service invoices, and issuing
 * cost-centre stock to employees as assets and taking it back. A TDS line is a TDS deduction line
 * of an active invoice; its balance is amount less tdspaid. A payment is checked against those
 * balances, saved with its lines under moid 312, and through PayTDS adds its amounts to tdspaid.
 * Asset lines are first drafted per employee with no reference, then grouped under an "AA/"
 * allocation or "AD/" de-allocation header that goes to approval under 314 or 316. AssetDecided
 * copies the approval status onto the lines and, on approval, moves one unit of stock per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>Vendor TDS payments (moid 312) and employee assets (allocation 314, de-allocation 316); see Database/95_purchase_payments.sql.</summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// Approval module ids. The verification queries below repeat 312, 314 and 316 literally,
        /// and AssetRecordColumns maps the kind to 314 or 316.
        /// </summary>
        private const int TDSPaying = 312;
        private const int AssetAllocating = 314;
        private const int AssetDeAllocating = 316;

        public List<TDSCostCenters> GetTDSCostCenterCodes(string userId, string roleid)
        {
            // Reuses the central cost centre list, copying only id and value.
            return GetCentralCostCenterCodes(userId, roleid).Select(c => new TDSCostCenters { CCID = c.CCID, CCVAL = c.CCVAL }).ToList();
        }

        /// <summary>The TDS sections vendors are registered under.</summary>
        public List<SearchCategory> GetTDScategories()
        {
            // Each entry shows as "code - name".
            return Db.Query<SearchCategory>("select tdscode as catid, tdscode || ' - ' || tdsname as catval from tdscodes order by tdscode");
        }

        /// <summary>
        /// Shared from and where clause; callers append conditions starting with "and".
        /// </summary>
        private const string TDSLines =
            @"from sppoinvoicelines l join sppoinvoices i on i.invoiceno = l.invoiceno join vendors v on v.vendorcode = i.vendorcode
              where l.kind = 'Deduction' and l.taxtype = 'TDS' and i.status = 'Active' ";

        /// <summary>
        /// TDS withheld and not yet paid on approved service invoices, by cost centre ("Select All" or "SelectAll": all),
        /// vendor's TDS section (catid, "0" or empty: all) and invoice dates; with a total per section.
        /// </summary>
        public TDSReportData TDSDetailedReport(string ccVal, string catid, string fromDate, string toDate, string type, string itSdca)
        {
            // Spaces are removed from ccVal, so "Select All" and "SelectAll" both mean every cost
            // centre, as does null. An empty or "0" catid means every section, and a date that
            // Date turns into null leaves that bound open.
            var filter = new
            {
                cc = ccVal == null || ccVal.Replace(" ", "") == "SelectAll" ? null : ccVal, cat = string.IsNullOrEmpty(catid) || catid == "0" ? null : catid,
                from = Date(fromDate), to = Date(toDate)
            };
            // Each filter takes the form "parameter is null or condition", and the ::text and
            // ::date casts let PostgreSQL type a null parameter. Only lines with a balance left
            // are included.
            string where = TDSLines + @"and l.amount > l.tdspaid and (@cc::text is null or i.cccode = @cc) and (@cat::text is null or v.tdscode = @cat)
                                       and (@from::date is null or i.sppoinvoicedate >= @from) and (@to::date is null or i.sppoinvoicedate <= @to) ";
            // TDSData has one row per line. For ITData, Replace inserts a left join to tdscodes
            // just before "where l.kind", so that text in TDSLines must stay exactly as it is;
            // min(tdsname) supplies the name for each grouped code.
            return new TDSReportData
            {
                TDSData = Db.Query<TDSReport>(
                    @"select l.lineid as vendortaxid, i.invoiceno, v.vendorname, v.panno, i.cccode, v.tdscode as itcode, to_char(i.sppoinvoicedate, 'DD-Mon-YYYY') as date,
                             i.sppobasicvalue::text as basicvalue, l.amount::text as tdsamount, (l.amount - l.tdspaid)::text as tdsamountbal " + where + "order by i.invoiceid", filter),
                ITData = Db.Query<TDSReport>(
                    @"select v.tdscode as mitcode, min(t.tdsname) as mitname, sum(l.amount - l.tdspaid)::text as mtdsamountbal, sum(i.sppobasicvalue)::text as mbasicvalue "
                    + where.Replace("where l.kind", "left join tdscodes t on t.tdscode = v.tdscode where l.kind") + "group by v.tdscode order by v.tdscode", filter)
            };
        }

        /// <summary>"Sufficient", or the refusal when an amount is more than the TDS left on its line (Ids: line ids, Amounts, in step).</summary>
        public string CheckTDSbudget(VendorTDSPayment tDsData)
        {
            // Ids and amounts pair up by position.
            string[] ids = List(tDsData.Ids), amounts = List(tDsData.Amounts);
            for (int i = 0; i < ids.Length; i++)
            {
                // Outside TDSLines the lookup gives null and is refused. With amount 1000 and 400
                // already paid the balance is 600, so paying 700 is refused.
                object left = Db.Scalar("select l.amount - l.tdspaid " + TDSLines + "and l.lineid::text = @id", new { id = ids[i] });
                if (left == null || (decimal)left < Number(amounts, i))
                {
                    return "Amount exceeds the TDS balance";
                }
            }
            // SaveTDSPayment compares against this exact text.
            return "Sufficient";
        }

        /// <summary>A TDS remittance of the lines' amounts, waiting for approval.</summary>
        public string SaveTDSPayment(VendorTDSPayment tDsData)
        {
            var t = tDsData;
            // Balances are checked before the transaction opens, and the refusal text is returned
            // as it is.
            string check = CheckTDSbudget(t);
            if (check != "Sufficient")
            {
                return check;
            }
            string[] ids = List(t.Ids), amounts = List(t.Amounts);
            return Db.InTransaction(tx =>
            {
                // One running count over all payments: the tenth is "TDS/10".
                long n = (long)Db.Scalar("select count(*) + 1 from tdspayments", null, tx);
                string refno = "TDS/" + n;
                // An empty BankId is stored as null, a missing date as current_date. The header
                // amount is the sum of the line amounts, so 600 and 250 give 850.
                Db.Execute(
                    @"insert into tdspayments (transactionrefno, costcenter, bankid, modeofpay, number, transactiondate, amount, remarks, roleid, status, createdby)
                      values (@refno, @CostCenter, @bank, @ModeofPay, @Number, coalesce(@date, current_date), @amount, @Remarks, @RoleId, '0', @Createdby)",
                    new
                    {
                        refno, t.CostCenter, bank = string.IsNullOrEmpty(t.BankId) ? (int?)null : Convert.ToInt32(t.BankId), t.ModeofPay, t.Number, date = Date(t.TransactionDate),
                        amount = Enumerable.Range(0, ids.Length).Sum(i => Number(amounts, i)), t.Remarks, t.RoleId, t.Createdby
                    }, tx);
                for (int i = 0; i < ids.Length; i++)
                {
                    Db.Execute("insert into tdspaymentlines (transactionrefno, lineid, amount) values (@refno, @id, @amount)", new { refno, id = Convert.ToInt32(ids[i]), amount = Number(amounts, i) }, tx);
                }
                // PayTDS is handed to Start as the callback it may run for this reference.
                Start(TDSPaying, "tdspayments", "transactionrefno", refno, t.Createdby, tx, next => PayTDS(refno, next));
                return refno;
            });
        }

        private static void PayTDS(string refno, NpgsqlTransaction tx)
        {
            // Adds every line amount of the reference to its invoice line's tdspaid in one
            // statement, which lowers the balances the report and CheckTDSbudget see.
            Db.Execute("update sppoinvoicelines l set tdspaid = l.tdspaid + p.amount from tdspaymentlines p where p.lineid = l.lineid and p.transactionrefno = @refno", new { refno }, tx);
        }

        /// <summary>
        /// Left joins keep a payment listed when its cost centre or bank has no match.
        /// </summary>
        private const string TDSPaymentColumns =
            @"select t.transactionrefno, t.costcenter, c.cc_name as ccname, t.bankid::text as bankid, b.bankname as name, t.modeofpay, t.number,
                     to_char(t.transactiondate, 'DD-Mon-YYYY') as transactiondate, t.amount::text as transactionamount, t.remarks, t.status as transactionstatus, t.createdby
              from tdspayments t left join costcenters c on c.cc_code = t.costcenter left join bankdetails b on b.bankid = t.bankid ";

        public List<VendorTDSPayment> GetVerificationTDSPayment(int roleId)
        {
            return Db.Query<VendorTDSPayment>(TDSPaymentColumns + "where t.transactionrefno in (select recordid from pendingapprovals where moid = 312 and roleid = @roleId) order by t.createddate",
                new { roleId });
        }

        /// <summary>A TDS payment with its lines; Remarks: the decisions so far as "Role:Name:Remark" entries joined by "||".</summary>
        public TDSPayData GetTDSPaymentbyNo(string transactionRefno)
        {
            // A missing payment gives an empty one. Remarks is then replaced by the approval note,
            // with null becoming "".
            VendorTDSPayment payment = Db.Single<VendorTDSPayment>(TDSPaymentColumns + "where t.transactionrefno = @transactionRefno", new { transactionRefno }) ?? new VendorTDSPayment();
            payment.Remarks = ApprovalNote(TDSPaying, transactionRefno) ?? "";
            return new TDSPayData
            {
                TransactionData = payment,
                TaxDeductionData = Db.Query<VendorTDSPayment>(
                    @"select p.lineid::text as ids, i.invoiceno as inovicenos, to_char(i.sppoinvoicedate, 'DD-Mon-YYYY') as inovicedates, i.cccode as costcenter, l.dcacode,
                             v.vendorname as name, i.sppobasicvalue as invbasicvalue, l.amount as deductionamount, l.amount - l.tdspaid as deductionbalance, p.amount::text as amounts
                      from tdspaymentlines p join sppoinvoicelines l on l.lineid = p.lineid join sppoinvoices i on i.invoiceno = l.invoiceno join vendors v on v.vendorcode = i.vendorcode
                      where p.transactionrefno = @transactionRefno order by l.lineid", new { transactionRefno })
            };
        }

        public string ApproveTDSPayment(VendorTDSPayment doamindata)
        {
            var t = doamindata;
            // Here the booking is passed into Decide as a callback, whereas the supplier PO and
            // asset approvals book after Decide returns.
            return Decide(TDSPaying, "tdspayments", "transactionrefno", t.TransactionRefNo, t.RoleId.ToString(), t.Action, t.Remarks, t.Createdby, tx => PayTDS(t.TransactionRefNo, tx));
        }

        public List<Employees> Getemployees()
        {
            // Names read as "First Last (username)". concat_ws skips a null part.
            return Db.Query<Employees>(
                "select userid::text as employeeid, concat_ws(' ', firstname, lastname) || ' (' || username || ')' as employeename from employees where status = 'Active' order by firstname");
        }

        /// <summary>Items the cost centre holds, by code or name.</summary>
        public List<EmployeeAssetAllocation> AutoCompleteEmpAsset(string prefix, string ccCode)
        {
            // The two lookups are merged and grouped by item code, so an item found by both shows
            // once, with the first match's name, specification and units.
            return GetAutoCompleteItemTransfer(prefix, "1", null, ccCode).Concat(GetAutoCompleteItemTransfer(prefix, "2", null, ccCode))
                .GroupBy(i => i.ItemCode).Select(g => new EmployeeAssetAllocation { ItemCode = g.Key, ItemName = g.First().ItemName, Specification = g.First().Specification, Units = g.First().Units, EmpCCCode = ccCode })
                .ToList();
        }

        /// <summary>A draft line: one unit of the item for the employee, from the cost centre's stock.</summary>
        public string SaveAssetItems(EmployeeAssetAllocation empitems)
        {
            var a = empitems;
            // Drafts are counted across all employees for this cost centre and item, because stock
            // only moves on approval. With stock 3 and two drafts, a third is saved and a fourth
            // refused.
            decimal drafted = Convert.ToDecimal(Db.Scalar("select count(*) from employeeassets where allocationrefno is null and empcccode = @EmpCCCode and itemcode = @ItemCode", new { a.EmpCCCode, a.ItemCode }));
            if (StockOf(a.EmpCCCode, a.ItemCode) < drafted + 1)
            {
                return "Insufficient stock";
            }
            // Each row drafts one unit.
            Db.Execute(
                "insert into employeeassets (employeeid, itemcode, empcccode, validfrom, validupto, createdby) values (@Employeeid, @ItemCode, @EmpCCCode, @from, @upto, @Createdby)",
                new { a.Employeeid, a.ItemCode, a.EmpCCCode, from = Date(a.Validfrom), upto = Date(a.Validupto), a.Createdby });
            return "Saved";
        }

        /// <summary>
        /// employeeid is text and is matched to userid::text. The left join keeps a line whose
        /// employee has no match.
        /// </summary>
        private const string AssetColumns =
            @"select a.rid::text as rid, a.employeeid, concat_ws(' ', e.firstname, e.lastname) as empname, a.itemcode, i.itemname, i.specification, i.units, a.empcccode,
                     to_char(a.validfrom, 'DD-Mon-YYYY') as validfrom, to_char(a.validupto, 'DD-Mon-YYYY') as validupto, a.allocationrefno, a.allocationstatus,
                     a.deallocationrefno, a.deallocationstatus
              from employeeassets a join itemcodes i on i.itemcode = a.itemcode left join employees e on e.userid::text = a.employeeid ";

        public List<EmployeeAssetAllocation> GetItemCodesbyempid(string empRefno)
        {
            return Db.Query<EmployeeAssetAllocation>(AssetColumns + "where a.allocationrefno is null and a.employeeid = @empRefno order by a.rid", new { empRefno });
        }

        public string DeleteEmpAssetItem(EmployeeAssetAllocation empitems)
        {
            // Only drafts can be deleted, and "Deleted" is returned even when nothing matched.
            Db.Execute("delete from employeeassets where rid::text = @Rid and allocationrefno is null", new { empitems.Rid });
            return "Deleted";
        }

        /// <summary>A new allocation or de-allocation header; returns its number.</summary>
        private static string NewAssetRecord(string prefix, string kind, string employeeid, string remarks, string roleid, string createdby, NpgsqlTransaction tx)
        {
            // Numbering runs per kind, so allocations and de-allocations each count from 1. The
            // prefix passed here is what AssetDecided reads later.
            long n = (long)Db.Scalar("select count(*) + 1 from assetallocations where kind = @kind", new { kind }, tx);
            string refno = prefix + "/" + n;
            Db.Execute("insert into assetallocations (refno, kind, employeeid, remarks, roleid, status, createdby) values (@refno, @kind, @employeeid, @remarks, @roleid, '0', @createdby)",
                new { refno, kind, employeeid, remarks, roleid, createdby }, tx);
            return refno;
        }

        /// <summary>Issues the employee's draft lines; waits for approval.</summary>
        public string SaveEmployeeAssets(EmployeeAssetAllocation empitems)
        {
            var a = empitems;
            return Db.InTransaction(tx =>
            {
                // At least one draft is needed; otherwise no header is made.
                if (Db.Scalar("select 1 from employeeassets where allocationrefno is null and employeeid = @Employeeid", new { a.Employeeid }, tx) == null)
                {
                    return "No items";
                }
                string refno = NewAssetRecord("AA", "Allocation", a.Employeeid, a.AllocationRemarks ?? a.Remarks, a.RoleID, a.Createdby, tx);
                // All of the employee's drafts are tied to the new header with status '0'.
                Db.Execute("update employeeassets set allocationrefno = @refno, allocationstatus = '0' where allocationrefno is null and employeeid = @Employeeid", new { refno, a.Employeeid }, tx);
                // The status Start returns goes straight to the lines, and on Active the stock
                // moves in this same transaction.
                AssetDecided(refno, Start(AssetAllocating, "assetallocations", "refno", refno, a.Createdby, tx), tx);
                return refno;
            });
        }

        /// <summary>Carries an allocation's or de-allocation's status to its lines; an approved one moves the stock (out to the employee, or back).</summary>
        private static int AssetDecided(string refno, string status, NpgsqlTransaction tx)
        {
            // The kind comes from the prefix: "AA/" means allocation and anything else means
            // de-allocation, so the prefixes in NewAssetRecord must match.
            bool allocation = refno.StartsWith("AA/");
            string column = allocation ? "allocation" : "deallocation";
            // The column names are built from the kind, giving allocationstatus and
            // allocationrefno or their deallocation twins.
            Db.Execute("update employeeassets set " + column + "status = @status where " + column + "refno = @refno", new { status, refno }, tx);
            if (status == Approvals.Active)
            {
                foreach (var line in Db.Query<EmployeeAssetAllocation>("select empcccode, itemcode from employeeassets where " + column + "refno = @refno", new { refno }, tx))
                {
                    // One unit per line, taken out for an allocation and put back for a
                    // de-allocation.
                    AddStock(line.EmpCCCode, line.ItemCode, allocation ? -1 : 1, tx);
                }
            }
            return 0;
        }

        /// <summary>
        /// The reference is selected under three names so the same rows fit both grids; moid is
        /// derived from kind.
        /// </summary>
        private const string AssetRecordColumns =
            @"select r.refno as allocationrefno, r.refno as deallocationrefno, r.refno as emprefno, r.employeeid, concat_ws(' ', e.firstname, e.lastname) as empname, r.remarks,
                     r.status as appstatus, r.createdby, case r.kind when 'Allocation' then '314' else '316' end as moid
              from assetallocations r left join employees e on e.userid::text = r.employeeid ";

        public List<EmployeeAssetAllocation> VerifyEmployeeAssetAllocationGrid(string roleID, string createdby, string uid)
        {
            return Db.Query<EmployeeAssetAllocation>(AssetRecordColumns + "where r.refno in (select recordid from pendingapprovals where moid = 314 and roleid::text = @roleID) order by r.createddate",
                new { roleID });
        }

        public List<EmployeeAssetAllocation> ViewemployeeAssetitemsDetailsVerify(string allocationRefno, string roleId)
        {
            return Db.Query<EmployeeAssetAllocation>(AssetColumns + "where a.allocationrefno = @allocationRefno order by a.rid", new { allocationRefno });
        }

        public string ApproveAssetAllocation(EmployeeAssetAllocation astdata)
        {
            var a = astdata;
            // Appstatus carries the action taken.
            string result = Decide(AssetAllocating, "assetallocations", "refno", a.AllocationRefno, a.RoleID, a.Appstatus, a.Remarks, a.Createdby);
            // All three results reach AssetDecided, which writes the status onto the lines; stock
            // moves only on Active.
            if (result == Approvals.Active || result == Approvals.Returned || result == Approvals.Rejected)
            {
                Db.InTransaction(tx => AssetDecided(a.AllocationRefno, result, tx));
            }
            return result;
        }

        /// <summary>Employees holding allocated assets not being taken back.</summary>
        public List<Employees> GetDeAllocationemployees()
        {
            // Lines under a pending take-back are excluded by the deallocationrefno test. "order
            // by 2" sorts by name.
            return Db.Query<Employees>(
                @"select distinct e.userid::text as employeeid, concat_ws(' ', e.firstname, e.lastname) || ' (' || e.username || ')' as employeename
                  from employeeassets a join employees e on e.userid::text = a.employeeid where a.allocationstatus = 'Active' and a.deallocationrefno is null order by 2");
        }

        public List<EmployeeAssetAllocation> GetDeItemCodesbyempid(string empRefno)
        {
            return Db.Query<EmployeeAssetAllocation>(AssetColumns + "where a.employeeid = @empRefno and a.allocationstatus = 'Active' and a.deallocationrefno is null order by a.rid", new { empRefno });
        }

        /// <summary>Takes back the employee's assets of the lines (Rid, comma-separated); waits for approval.</summary>
        public string SaveEmployeeAssetsDeAllocation(EmployeeAssetAllocation empitems)
        {
            var a = empitems;
            string[] rids = List(a.Rid);
            return Db.InTransaction(tx =>
            {
                string refno = NewAssetRecord("AD", "DeAllocation", a.Employeeid, a.DeAllocationRemarks ?? a.Remarks, a.RoleID, a.Createdby, tx);
                // Only this employee's lines still allocated and not under another take-back are
                // tied; other listed rids are skipped.
                int lines = Db.Execute(
                    @"update employeeassets set deallocationrefno = @refno, deallocationstatus = '0'
                      where rid::text = any(@rids) and employeeid = @Employeeid and allocationstatus = 'Active' and deallocationrefno is null", new { refno, rids, a.Employeeid }, tx);
                if (lines == 0)
                {
                    // With no line tied, the header just created is removed in the same
                    // transaction.
                    Db.Execute("delete from assetallocations where refno = @refno", new { refno }, tx);
                    return "No items";
                }
                AssetDecided(refno, Start(AssetDeAllocating, "assetallocations", "refno", refno, a.Createdby, tx), tx);
                return refno;
            });
        }

        public List<EmployeeAssetAllocation> VerifyEmployeeAssetDeAllocationGrid(string roleID, string createdby, string uid)
        {
            return Db.Query<EmployeeAssetAllocation>(AssetRecordColumns + "where r.refno in (select recordid from pendingapprovals where moid = 316 and roleid::text = @roleID) order by r.createddate",
                new { roleID });
        }

        public List<EmployeeAssetAllocation> ViewempAssetDeAllocationitemsDetailsverify(string deallocationRefno, string roleId)
        {
            return Db.Query<EmployeeAssetAllocation>(AssetColumns + "where a.deallocationrefno = @deallocationRefno order by a.rid", new { deallocationRefno });
        }

        /// <summary>A decision on a de-allocation; a returned or rejected one leaves the assets with the employee.</summary>
        public string ApproveAssetDeAllocation(EmployeeAssetAllocation astdata)
        {
            var a = astdata;
            string result = Decide(AssetDeAllocating, "assetallocations", "refno", a.DeAllocationRefno, a.RoleID, a.Appstatus, a.DeAllocationRemarks, a.Createdby);
            // On approval the status goes onto the lines and the stock returns. On a return or
            // rejection the de-allocation reference is cleared, so the assets can be selected
            // again while the header stays.
            if (result == Approvals.Active)
            {
                Db.InTransaction(tx => AssetDecided(a.DeAllocationRefno, result, tx));
            }
            else if (result == Approvals.Returned || result == Approvals.Rejected)
            {
                // This clearing runs as a single statement outside any transaction.
                Db.Execute("update employeeassets set deallocationrefno = null, deallocationstatus = null where deallocationrefno = @DeAllocationRefno", new { a.DeAllocationRefno });
            }
            return result;
        }

        /// <summary>Employees by name, user name or id.</summary>
        public List<Employees> GetEmployeeRepDetails(string id)
        {
            // Matches the id exactly or as a case-insensitive prefix of first name or user name. A
            // null id becomes "", whose pattern '%' matches any non-null first name, so the first
            // 20 are returned.
            return Db.Query<Employees>(
                @"select userid::text as employeeid, concat_ws(' ', firstname, lastname) || ' (' || username || ')' as employeename from employees
                  where userid::text = @id or firstname ilike @id || '%' or username ilike @id || '%' order by firstname limit 20", new { id = id ?? "" });
        }

        /// <summary>The employee's assets: allocated ("1"), taken back ("2") or all ("3").</summary>
        public List<EmployeeAssetAllocation> ViewemployeeitemsDetails(string empRefno, string type)
        {
            // Drafts are excluded. "1" means allocated and not yet taken back, "2" means take-back
            // approved, "3" means every issued line, and any other value returns nothing.
            return Db.Query<EmployeeAssetAllocation>(AssetColumns +
                @"where a.employeeid = @empRefno and a.allocationrefno is not null
                  and (@type = '3' or (@type = '1' and a.allocationstatus = 'Active' and coalesce(a.deallocationstatus, '') <> 'Active') or (@type = '2' and a.deallocationstatus = 'Active'))
                  order by a.rid", new { empRefno, type });
        }
    }
}
