/*
 * Keeps cost-centre accrued interest, overhead percentage and depreciation as dated rows in
 * ccoverheads, marked by reporttype "Accrued", "Overhead" or "Depreciation". The reads go through
 * the currentccoverheads view, joined to costcenters by OverheadColumns. Saves call SaveOverhead,
 * which inserts a new row dated by BankDate or today. Only a depreciation with Otype "Update"
 * changes an existing row, and then only the one the view currently shows.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Cost-centre accrued interest ("Accurate" in the names), overhead percentage and depreciation, each from a date
    /// (ccoverheads; the latest row of a cost centre and type is current, view currentccoverheads).
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// interestrate, value and amount are coalesced to 0, but the text columns ccvalue and
        /// overheadpercent stay null when unset; deptype is returned as action.
        /// </summary>
        private const string OverheadColumns =
            @"select o.id, o.cc_code as costcenter, c.cc_name as ccname, o.reporttype, coalesce(o.interestrate, 0) as interestrate,
                     coalesce(o.value, 0) as value, coalesce(o.value, 0) as amount, o.value::text as ccvalue, o.interestrate::text as overheadpercent,
                     o.deptype as action, to_char(o.wefdate, 'YYYY-MM-DD') as wefdate, o.createdby
              from currentccoverheads o join costcenters c on c.cc_code = o.cc_code";

        /// <summary>The active cost centres a value of the type can be set for.</summary>
        public List<CostCenter> GetCCForODAccrued(string otype)
        {
            // Lists every active cost centre, with the code put in front of the name, as "CC01 -
            // Site".
            return Db.Query<CostCenter>("select cc_id, cc_code, cc_code || ' - ' || cc_name as cc_name from costcenters where status = 'Active' order by cc_code");
        }

        /// <summary>The cost centres that have a value of the type.</summary>
        public List<CostCenter> GetCCForOD(string type)
        {
            // Checks ccoverheads directly rather than the view, so any row of the type, past or
            // current, qualifies.
            return Db.Query<CostCenter>(
                @"select c.cc_id, c.cc_code, c.cc_code || ' - ' || c.cc_name as cc_name from costcenters c
                  where exists(select 1 from ccoverheads o where o.cc_code = c.cc_code and o.reporttype = @type) order by c.cc_code", new { type });
        }

        /// <summary>The latest date from which a value of each type applies.</summary>
        public List<CCOverheadDepreciation> Getwefdate()
        {
            // One row per type, holding the latest wefdate across all cost centres.
            return Db.Query<CCOverheadDepreciation>("select reporttype, to_char(max(wefdate), 'YYYY-MM-DD') as wefdate from ccoverheads group by reporttype order by reporttype");
        }

        public List<CCOverheadDepreciation> GetCCValue(string ccCvalue)
        {
            return Db.Query<CCOverheadDepreciation>(OverheadColumns + " where o.reporttype = 'Depreciation' and o.cc_code = @ccCvalue", new { ccCvalue });
        }

        public List<CCOverheadDepreciation> GetCCOverheadpercent(string ccCvalue)
        {
            return Db.Query<CCOverheadDepreciation>(OverheadColumns + " where o.reporttype = 'Overhead' and o.cc_code = @ccCvalue", new { ccCvalue });
        }

        /// <summary>
        /// The same as GetCCAccurateDetails("Depreciation").
        /// </summary>
        public List<CCOverheadDepreciation> DepriciationConfigGrid() { return GetCCAccurateDetails("Depreciation"); }

        public List<CCOverheadDepreciation> GetCCAccurateDetails(string type)
        {
            return Db.Query<CCOverheadDepreciation>(OverheadColumns + " where o.reporttype = @type order by o.cc_code", new { type });
        }

        /// <summary>
        /// Accrued interest stores InterestRate as the rate, with value and deptype left null.
        /// </summary>
        public string SaveCCAccurateValues(CCOverheadDepreciation newEslst) { return SaveOverhead(newEslst, "Accrued", newEslst.InterestRate, null, null); }

        public string SaveCCOverheadValues(CCOverheadDepreciation newlst)
        {
            decimal percent;
            // The text is read with the invariant culture, so "12.5" gives 12.5 under any locale;
            // null or unreadable text falls back to InterestRate.
            return SaveOverhead(newlst, "Overhead", decimal.TryParse(newlst.overheadpercent, System.Globalization.NumberStyles.Number,
                System.Globalization.CultureInfo.InvariantCulture, out percent) ? percent : newlst.InterestRate, null, null);
        }

        /// <summary>Otype 'Add' sets a new depreciation (ReportType: DepreciationValue or DepreciationPercentage) from its date; 'Update' corrects the current one.</summary>
        public string SaveCCDepValues(CCOverheadDepreciation newlst)
        {
            // Any Otype except "Update", including null, inserts a new row that stores ReportType
            // as the deptype.
            if (newlst.Otype != "Update")
            {
                return SaveOverhead(newlst, "Depreciation", null, newlst.Value, newlst.ReportType);
            }
            // A null ReportType or date keeps the stored value, while Value is always overwritten;
            // with no current depreciation row, nothing changes and the count is 0.
            int count = Db.Execute(
                @"update ccoverheads set value = @Value, deptype = coalesce(@ReportType, deptype), wefdate = coalesce(@wef, wefdate), createdby = @Createdby
                  where id = (select id from currentccoverheads where cc_code = @CostCenter and reporttype = 'Depreciation')",
                new { newlst.Value, newlst.ReportType, wef = BankDate(newlst.wefdate), newlst.Createdby, newlst.CostCenter });
            return count == 1 ? "Updated" : "No depreciation to update";
        }

        private static string SaveOverhead(CCOverheadDepreciation entry, string type, decimal? rate, decimal? value, string deptype)
        {
            // The type comes from the caller, and a null date becomes current_date in the
            // database.
            Db.Execute(
                @"insert into ccoverheads (cc_code, reporttype, interestrate, value, deptype, wefdate, createdby)
                  values (@CostCenter, @type, @rate, @value, @deptype, coalesce(@wef, current_date), @Createdby)",
                new { entry.CostCenter, type, rate, value, deptype, wef = BankDate(entry.wefdate), entry.Createdby });
            // "Saved" is returned after Execute without checking the row count.
            return "Saved";
        }
    }
}
