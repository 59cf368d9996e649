/*
 * Keeps the purchase masters: HSN/SAC tax codes, item codes and the lookup lists behind them
 * (categories, major and sub groups, units, account heads). New or edited HSN and item code rows
 * are written with status '0' inside a transaction and handed to Start, which opens an approval
 * under the operation's moid and writes the resulting status back onto the row. Verification
 * methods pass a role's decision to Decide, which updates the row's status the same way. The
 * verification grids read pendingapprovals and approvalhistory. Returned rows are listed to the
 * role that raised them, and the Update methods resubmit them through Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Purchase masters: HSN/SAC codes (master operation 286) and item codes (288) with their categories, major and
    /// sub groups and units. Both are keyed in the approval tables by their rowid.
    /// </summary>
    public partial class PurchaseBusinessLayer
    {
        /// <summary>
        /// Used as the moid in Approvals calls and matched against pendingapprovals and
        /// approvalhistory rows, so changing either value detaches the records already filed under
        /// it.
        /// </summary>
        private const int HSNCode = 286;
        private const int ItemCode = 288;

        /// <summary>A role's decision on a record of a purchase table keyed by `key`; sets the record's status to the result. `onDecided` runs only when the record was waiting for the role.</summary>
        private static string Decide(int moid, string table, string key, string id, string role, string action, string remarks, string by, Action<Npgsql.NpgsqlTransaction> onActive = null,
            Action<Npgsql.NpgsqlTransaction> onDecided = null)
        {
            // Every step below gets the same tx, so the approval decision, the callbacks and the
            // status update belong to one transaction.
            return Db.InTransaction(tx =>
            {
                // Convert.ToInt32 turns a null role into 0 and throws FormatException on
                // non-numeric text. A null result means the record was not waiting for this role.
                string status = Approvals.Decide(moid, id, Convert.ToInt32(role), action, remarks, by, tx);
                if (status == null)
                {
                    // Returns before any callback or table update, so a decision from the wrong
                    // role changes nothing.
                    return "Not waiting for this role";
                }
                if (onDecided != null)
                {
                    // Runs before the status update below, so inside onDecided the row still
                    // carries its previous status.
                    onDecided(tx);
                }
                // The table and key are spliced into the statement text, while status and id go as
                // parameters. Callers pass fixed table names and key expressions such as
                // rowid::text, which compares an integer key as text against the string id.
                Db.Execute("update " + table + " set status = @status where " + key + " = @id", new { status, id }, tx);
                // onActive fires only when this decision made the record Active, which is where
                // the effects of a finished approval belong.
                if (status == Approvals.Active && onActive != null)
                {
                    onActive(tx);
                }
                // While approval moves on to another level the status stays Pending, so the caller
                // gets back the action it sent. Otherwise it gets the new status, such as
                // Approvals.Active.
                return status == Approvals.Pending ? action : status;
            });
        }

        /// <summary>Starts (or restarts) a record's approval and stores the status on it.</summary>
        private static string Start(int moid, string table, string key, string id, string by, Npgsql.NpgsqlTransaction tx, Action<Npgsql.NpgsqlTransaction> onActive = null)
        {
            // Runs on the caller's transaction, so the approval start and the row it belongs to
            // commit or roll back together.
            string status = Approvals.Start(moid, id, by, tx);
            Db.Execute("update " + table + " set status = @status where " + key + " = @id", new { status, id }, tx);
            // If the record becomes Active as soon as it is started, its effects are applied here,
            // because Decide will never be called for it.
            if (status == Approvals.Active && onActive != null)
            {
                onActive(tx);
            }
            return status;
        }

        /// <summary>The last remark given on a record (the return reason).</summary>
        private static string LastRemark(int moid, string id)
        {
            // Ordering by historyid descending with limit 1 picks the newest history entry for the
            // record.
            return (string)Db.Scalar("select remarks from approvalhistory where moid = @moid and recordid = @id order by historyid desc limit 1", new { moid, id });
        }

        /// <summary>The decisions taken on a record of the operations (role, who, action as `actionAs`, remarks, date).</summary>
        private static List<T> Trail<T>(string id, string actionAs, params int[] moids) where T : new()
        {
            // actionAs is spliced in as a column alias, so the action lands on whichever property
            // of T carries that name. Passing several moids to any() merges their decisions into
            // one trail, oldest first.
            return Db.Query<T>(
                @"select r.rolename as roleid, h.createdby, h.action as " + actionAs + @", h.remarks, to_char(h.createddate, 'DD-Mon-YYYY') as date
                  from approvalhistory h join userroles r on r.roleid = h.roleid where h.moid = any(@moids) and h.recordid = @id order by h.historyid", new { moids, id });
        }

        /// <summary>
        /// Ends with a space so callers can append their where clause directly.
        /// </summary>
        private const string HSNColumns = "select rowid, transactiontype, category, hsncategory, hsncode, cgstrate, sgstrate, igstrate, remarks, roleid, status, createdby from hsns ";

        public List<HSNCategory> GetHSNCategory()
        {
            // categoryvalue serves as both the id and the display text.
            return Db.Query<HSNCategory>("select categoryvalue as categoryid, categoryvalue from hsncategorys order by categoryid");
        }

        /// <summary>Creation adds a code; updation ("2") changes the rates of the chosen code (Rowid). Either waits for approval.</summary>
        public string SaveHSNdetails(HSN saveItemDetails)
        {
            var h = saveItemDetails;
            return Db.InTransaction(tx =>
            {
                // TransactionType "2" changes an existing row chosen by Rowid. Any other value
                // creates a new code.
                if (h.TransactionType == "2")
                {
                    // Only the three rates and the remarks change, and the category and code stay
                    // as they were. Convert.ToInt32 throws if Rowid is not numeric, which rolls
                    // back the transaction.
                    Db.Execute("update hsns set transactiontype = '2', cgstrate = @Cgstrate, sgstrate = @Sgstrate, igstrate = @Igstrate, remarks = @Remarks where rowid = @id",
                        new { h.Cgstrate, h.Sgstrate, h.Igstrate, h.Remarks, id = Convert.ToInt32(h.Rowid) }, tx);
                    // Restarts approval on the edited row. The caller gets "Submitted" whatever
                    // status Start returns.
                    Start(HSNCode, "hsns", "rowid::text", h.Rowid, h.Createdby, tx);
                    return "Submitted";
                }
                // The duplicate check covers creation only and runs inside the transaction. A
                // duplicate returns before anything is written.
                if (Db.Scalar("select 1 from hsns where hsncode = @HSNCode", new { h.HSNCode }, tx) != null)
                {
                    return "HSN Code Already Exists";
                }
                // The row starts with status '0', and Start overwrites that status straight away.
                // The returned rowid becomes the record id for the approval tables.
                int rowid = (int)Db.Scalar(
                    @"insert into hsns (transactiontype, category, hsncategory, hsncode, cgstrate, sgstrate, igstrate, remarks, roleid, status, createdby)
                      values ('1', @Category, @HSNCategory, @HSNCode, @Cgstrate, @Sgstrate, @Igstrate, @Remarks, @RoleID, '0', @Createdby) returning rowid",
                    new { h.Category, h.HSNCategory, h.HSNCode, h.Cgstrate, h.Sgstrate, h.Igstrate, h.Remarks, h.RoleID, h.Createdby }, tx);
                Start(HSNCode, "hsns", "rowid::text", rowid.ToString(), h.Createdby, tx);
                return "Submitted";
            });
        }

        /// <summary>Codes waiting at the role's level, and the codes returned to the role that raised them.</summary>
        public List<HSN> GetVerificationhsnDetails(string role)
        {
            // Unions two sets: rows whose pending approval sits at this role (role cast to int for
            // pendingapprovals), and Returned rows whose roleid column holds this role.
            return Db.Query<HSN>(HSNColumns +
                @"where rowid::text in (select recordid from pendingapprovals where moid = @moid and roleid = @role::int)
                     or (status = 'Returned' and roleid = @role) order by rowid", new { moid = HSNCode, role });
        }

        public List<HSN> GetVerificationhsnbyId(string rowid)
        {
            // Comparing rowid as text lets a string id match without parsing. An unknown or
            // malformed id gives an empty list rather than an error.
            return Db.Query<HSN>(HSNColumns + "where rowid::text = @rowid", new { rowid });
        }

        public string Verifyhsn(HSN approverequest)
        {
            var a = approverequest;
            // Appstatus is the action and RoleID the deciding role. Decide converts RoleID to int.
            return Decide(HSNCode, "hsns", "rowid::text", a.Rowid, a.RoleID, a.Appstatus, a.Remarks, a.Createdby);
        }

        public HSN GetReturnVerificationHSNId(string rowid)
        {
            // A missing row yields an empty HSN instead of null, so ReturnRemarks can still be
            // set.
            HSN hsn = GetVerificationhsnbyId(rowid).FirstOrDefault() ?? new HSN();
            hsn.ReturnRemarks = LastRemark(HSNCode, rowid);
            return hsn;
        }

        /// <summary>Edits a returned code and submits it again.</summary>
        public string UpdateHSNData(HSN svdetails)
        {
            var h = svdetails;
            return Db.InTransaction(tx =>
            {
                // coalesce keeps the stored category fields when none are sent. Rates and remarks
                // are always replaced, so the caller must send all of them.
                Db.Execute(
                    @"update hsns set category = coalesce(@Category, category), hsncategory = coalesce(@HSNCategory, hsncategory), cgstrate = @Cgstrate,
                             sgstrate = @Sgstrate, igstrate = @Igstrate, remarks = @Remarks where rowid::text = @Rowid",
                    new { h.Category, h.HSNCategory, h.Cgstrate, h.Sgstrate, h.Igstrate, h.Remarks, h.Rowid }, tx);
                Start(HSNCode, "hsns", "rowid::text", h.Rowid, h.Createdby, tx);
                return "Submitted";
            });
        }

        public List<HSNcodes> GetHSNCodes()
        {
            // Only Active codes are offered, and hsnid carries the rowid rather than the code.
            return Db.Query<HSNcodes>("select rowid as hsnid, hsncode as hsnvalue from hsns where status = 'Active' order by hsncode");
        }

        public List<HSN> GetHSNDetails(string id)
        {
            return GetVerificationhsnbyId(id);
        }

        public List<Majorgroupcode> GetAllMajorgruops()
        {
            // distinct collapses a major group code and name that appear under several categories
            // into one entry.
            return Db.Query<Majorgroupcode>(
                "select distinct majorgroupcode as majorgroupval, majorgroupcode || ' - ' || majorgroupname as majorgrouptext from itemmajorgroups order by 1");
        }

        public List<Units> GetAllUnits()
        {
            return Db.Query<Units>("select unitsname as unitsval, unitsname as unitstext from units order by unitid");
        }

        public List<ItemCategoryType> Getcategories()
        {
            // Each entry is labelled "code - name", with the code as its id.
            return Db.Query<ItemCategoryType>("select categorycode as categoryid, categorycode || ' - ' || categoryname as categoryvalue from itemcategorys order by categorycode");
        }

        public string SaveItemCategory(ItemCodeCreation catDomain)
        {
            var c = catDomain;
            // on conflict (categorycode) do nothing makes the affected count 0 for an existing
            // code, which selects the message below. No approval is involved.
            int added = Db.Execute(
                @"insert into itemcategorys (categorycode, categoryname, dcacode, subdcacode, hsncode) values (@ItemCategoryCode, @ItemCategoryName, @ItemcodeDca, @ItemcodeSDca, @HSNCode)
                  on conflict (categorycode) do nothing",
                new { c.ItemCategoryCode, c.ItemCategoryName, c.ItemcodeDca, c.ItemcodeSDca, c.HSNCode });
            return added == 1 ? "Saved" : "Category Code Already Exists";
        }

        public List<ItemCategoryType> Getcategoriesfill()
        {
            return Getcategories();
        }

        /// <summary>The active account heads (id: the item category, whose own head comes first).</summary>
        public List<DCAS> GetDcas(string id)
        {
            // The boolean sort key is true for the category's own head, so descending order puts
            // that head first and the rest follow by code. An unknown category makes the key null
            // for every row, leaving plain code order.
            return Db.Query<DCAS>(
                @"select d.dcaid, d.dcacode, d.dcacode || ' - ' || d.dcaname as dcaidstr from dcas d where d.status = 'Active'
                  order by (d.dcacode = (select dcacode from itemcategorys where categorycode = @id)) desc, d.dcacode", new { id });
        }

        public List<SubDCAS> GetSDcas(string id)
        {
            // id is a head's dcacode, not its dcaid.
            return Db.Query<SubDCAS>(
                @"select s.subdcaid, s.subdcacode, s.subdcacode || ' - ' || s.subdcaname as subdcaidstr from subdcas s join dcas d on d.dcaid = s.dcaid
                  where d.dcacode = @id and s.status = 'Active' order by s.subdcacode", new { id });
        }

        /// <summary>Active HSN codes of a type category (Goods or Service).</summary>
        public List<HSNCodes> GetHsn(string id)
        {
            return Db.Query<HSNCodes>("select rowid as hsnid, hsncode from hsns where status = 'Active' and category = @id order by hsncode", new { id });
        }

        public List<ItemCodeCreation> HsnDesc(string id)
        {
            // id may be either a rowid or an HSN code, since both are compared as text.
            return Db.Query<ItemCodeCreation>("select hsncode, remarks as hsnremarks from hsns where rowid::text = @id or hsncode = @id", new { id });
        }

        /// <summary>The major groups of a category (val).</summary>
        public List<Majorgroupcode> GetMajougroupcode(string val, string txt)
        {
            return Db.Query<Majorgroupcode>(
                "select majorgroupcode as majorgroupval, majorgroupcode || ' - ' || majorgroupname as majorgrouptext from itemmajorgroups where categorycode = @val order by 1", new { val });
        }

        public string SaveMajorGroup(ItemCodeCreation catDomain)
        {
            var c = catDomain;
            // A conflict on any unique constraint of itemmajorgroups leaves the count at 0 and
            // reports the group as existing.
            int added = Db.Execute(
                "insert into itemmajorgroups (categorycode, majorgroupcode, majorgroupname) values (@ItemCategoryCode, @Majorgroupcode, @Majorgroupname) on conflict do nothing",
                new { c.ItemCategoryCode, c.Majorgroupcode, c.Majorgroupname });
            return added == 1 ? "Saved" : "Major Group Already Exists";
        }

        public List<Subgroupcode> GetMajorsubgroups(string cat, string grp)
        {
            return Db.Query<Subgroupcode>(
                @"select subgroupcode as subgroupval, subgroupcode || ' - ' || subgroupname as subgrouptext from itemsubgroups
                  where categorycode = @cat and majorgroupcode = @grp order by 1", new { cat, grp });
        }

        /// <summary>The next free specification code under a sub group.</summary>
        public List<ItemCodeCreation> GetSpecificationcode(string cat, string mGrp, string sGrp)
        {
            // Takes the highest numeric specification code under the sub group, adds one and
            // left-pads it to three digits. Existing codes 001 and 007 give 008, and an empty sub
            // group gives 001. A non-numeric stored code makes the int cast fail.
            return Db.Query<ItemCodeCreation>(
                @"select lpad((coalesce(max(specificationcode::int), 0) + 1)::text, 3, '0') as specificationcode from itemcodes
                  where itemcategorycode = @cat and majorgroupcode = @mGrp and subgroupcode = @sGrp", new { cat, mGrp, sGrp });
        }

        public string SaveUnits(ItemCodeCreation catDomain)
        {
            // A unit that already exists gives 0 affected rows and the "exists" message.
            int added = Db.Execute("insert into units (unitsname) values (@Units) on conflict do nothing", new { catDomain.Units });
            return added == 1 ? "Saved" : "Unit Already Exists";
        }

        /// <summary>A new item code (a new sub group when Subgrouptxtcode is given); waits for approval.</summary>
        public string SaveItemCodeDetails(ItemCodeCreation saveItemDetails)
        {
            var i = saveItemDetails;
            // A typed sub group code takes the place of the chosen one and also causes that sub
            // group to be created below.
            string sub = string.IsNullOrEmpty(i.Subgrouptxtcode) ? i.Subgroupcode : i.Subgrouptxtcode;
            // The item code is a plain concatenation with no separators. Category "A", major "01",
            // sub "02" and specification "003" give "A0102003".
            string code = i.ItemCategoryCode + i.Majorgroupcode + sub + i.Specificationcode;
            return Db.InTransaction(tx =>
            {
                // Checked before any insert, so a duplicate leaves no new sub group behind either.
                if (Db.Scalar("select 1 from itemcodes where itemcode = @code", new { code }, tx) != null)
                {
                    return "Item Code Already Exists";
                }
                if (!string.IsNullOrEmpty(i.Subgrouptxtcode))
                {
                    // An existing sub group with that key is left untouched.
                    Db.Execute("insert into itemsubgroups (categorycode, majorgroupcode, subgroupcode, subgroupname) values (@ItemCategoryCode, @Majorgroupcode, @sub, @Subgroupname) on conflict do nothing",
                        new { i.ItemCategoryCode, i.Majorgroupcode, sub, i.Subgroupname }, tx);
                }
                // The item name falls back to the specification. A blank price is stored as null,
                // and otherwise Convert.ToDecimal parses it and throws on bad text. The account
                // head fields fall back to the ItemcodeDca and ItemcodeSDca values.
                int rowid = (int)Db.Scalar(
                    @"insert into itemcodes (itemcode, itemname, itemcategorycode, majorgroupcode, subgroupcode, specificationcode, specification, units, basicprice,
                                             itemcodetype, itemdca, itemsdca, hsncode, roleid, status, createdby)
                      values (@code, coalesce(@Itemname, @Specification), @ItemCategoryCode, @Majorgroupcode, @sub, @Specificationcode, @Specification, @Units,
                              @price, @ItemCodeType, @Itemdca, @Itemsdca, @HSNCode, @RoleID, '0', @Createdby) returning rowid",
                    new
                    {
                        code, i.Itemname, i.Specification, i.ItemCategoryCode, i.Majorgroupcode, sub, i.Specificationcode, i.Units,
                        price = string.IsNullOrEmpty(i.Basicprice) ? (decimal?)null : Convert.ToDecimal(i.Basicprice), i.ItemCodeType,
                        Itemdca = i.Itemdca ?? i.ItemcodeDca, Itemsdca = i.Itemsdca ?? i.ItemcodeSDca, i.HSNCode, i.RoleID, i.Createdby
                    }, tx);
                Start(ItemCode, "itemcodes", "rowid::text", rowid.ToString(), i.Createdby, tx);
                return "Submitted";
            });
        }

        /// <summary>
        /// The left join keeps items whose category row is missing, with a null category name. The
        /// price is cast to text to match the string property.
        /// </summary>
        private const string ItemColumns =
            @"select i.rowid, i.itemcode, i.itemname, i.itemcategorycode, c.categoryname as itemcategoryname, i.majorgroupcode, i.subgroupcode, i.specificationcode,
                     i.specification, i.units, i.basicprice::text as basicprice, i.itemcodetype, i.itemdca, i.itemsdca, i.hsncode, i.roleid, i.status, i.createdby
              from itemcodes i left join itemcategorys c on c.categorycode = i.itemcategorycode ";

        public List<ItemCodeCreation> VerifyItemCodeCreationGrid(string role)
        {
            // Works the same way as the HSN grid: pending at this role, or Returned to the role
            // that raised the code.
            return Db.Query<ItemCodeCreation>(ItemColumns +
                @"where i.rowid::text in (select recordid from pendingapprovals where moid = @moid and roleid = @role::int)
                     or (i.status = 'Returned' and i.roleid = @role) order by i.rowid", new { moid = ItemCode, role });
        }

        public List<ItemCodeCreation> GetVerificationitemcodebyId(string rowid)
        {
            return Db.Query<ItemCodeCreation>(ItemColumns + "where i.rowid::text = @rowid", new { rowid });
        }

        public string VerifyItemcode(ItemCodeCreation approverequest)
        {
            var a = approverequest;
            return Decide(ItemCode, "itemcodes", "rowid::text", a.Rowid, a.RoleID, a.Appstatus, a.Remarks, a.Createdby);
        }

        public ItemCodeCreation GetReturnVerificationICId(string rowid)
        {
            // Remarks receives the latest approval remark, since these item columns include no
            // remarks field of their own.
            ItemCodeCreation item = GetVerificationitemcodebyId(rowid).FirstOrDefault() ?? new ItemCodeCreation();
            item.Remarks = LastRemark(ItemCode, rowid);
            return item;
        }

        /// <summary>Edits a returned item code (name, specification, units, price, sub head) and submits it again.</summary>
        public string UpdateICData(ItemCodeCreation svdetails)
        {
            var i = svdetails;
            return Db.InTransaction(tx =>
            {
                // Every field goes through coalesce, so a null value, or a blank price converted
                // to null, keeps what is stored. Category, groups, code and main head cannot
                // change here.
                Db.Execute(
                    @"update itemcodes set itemname = coalesce(@Itemname, itemname), specification = coalesce(@Specification, specification), units = coalesce(@Units, units),
                             basicprice = coalesce(@price, basicprice), itemsdca = coalesce(@Itemsdca, itemsdca) where rowid::text = @Rowid",
                    new { i.Itemname, i.Specification, i.Units, price = string.IsNullOrEmpty(i.Basicprice) ? (decimal?)null : Convert.ToDecimal(i.Basicprice), i.Itemsdca, i.Rowid }, tx);
                // Resubmitting restarts approval, so Returned is replaced by whatever status Start
                // gives.
                Start(ItemCode, "itemcodes", "rowid::text", i.Rowid, i.Createdby, tx);
                return "Submitted";
            });
        }
    }
}
