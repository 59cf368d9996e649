/*
 * Reads and writes accounts settings kept in their own tables: page settings per cost centre or
 * account head, cost-centre day limits, depreciation percentages per sub account head, year and
 * type, the asset depreciation rate, and TDS names with their rates. Most saves are single inserts
 * or upserts that answer 'Saved', 'Updated' or 'Exists'. The depreciation save loops over two
 * paired comma lists within one transaction. Checkexistpending ties page settings to the approval
 * tables through the cost-centre and DCA operation ids, so a caller can hold back a change while a
 * record waits.
 */
using System;
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer
{
    /// <summary>
    /// Accounts configuration: page-level settings per cost centre or account head, cost-centre day limits,
    /// company/IT depreciation per sub account head and year, the asset depreciation rate, TDS names and rates.
    /// </summary>
    public partial class AccountsBusinessLayer
    {
        /// <summary>
        /// The pages that can be configured, with their names.
        /// </summary>
        public List<PGConfig> GetAllConfigs()
        {
            return Db.Query<PGConfig>("select pfconfigid, pfconfigvalue from pageconfigpages order by pfconfigvalue");
        }

        /// <summary>The kinds of code a page is configured per.</summary>
        public List<Codes> GetCodes(string code)
        {
            // Here code is a page id, matched against pfconfigid.
            return Db.Query<Codes>("select codeid, codevalue from pageconfigcodetypes where pfconfigid = @code order by codevalue", new { code });
        }

        /// <summary>The cost centres (of the type named by codetext, when given) or account heads, as the kind 'code' says.</summary>
        public List<AllCodes> GetAllcodes(string code, string codetext, string codefor)
        {
            // Kind 'DCA' lists active account heads, and any other kind lists active cost centres.
            // A codetext of null, '', '0' or 'CostCenter' keeps every type; any other value keeps
            // only cost centres whose cc_type equals it.
            return Db.Query<AllCodes>(code == "DCA"
                    ? "select dcacode as acodeid, dcacode || ' - ' || dcaname as acodevalue from dcas where status = 'Active' order by dcacode"
                    : @"select cc_code as acodeid, cc_code || ' - ' || cc_name as acodevalue from costcenters
                        where status = 'Active' and (coalesce(@codetext, '') in ('', '0', 'CostCenter') or cc_type = @codetext) order by cc_code",
                new { codetext });
        }

        /// <summary>
        /// configurationfor is returned twice, as configurationfor and as configfor. codevalue is
        /// the page's name, looked up in pageconfigpages by the row's page id.
        /// </summary>
        private const string PageConfigColumns =
            @"select configurationfor, configurationfor as configfor, code, allcode, configvalue, configcategories, roleid, createdby,
                     (select pfconfigvalue from pageconfigpages p where p.pfconfigid = c.configurationfor) as codevalue
              from pageconfigurations c";

        /// <summary>What is set for a code (codetext) of a kind (code) on a page (codefor).</summary>
        public List<PageConfiguration1> GetCheckconfigtype(string code, string codetext, string codefor)
        {
            // These three keys are the ones Saveplcdetails upserts on, so they form a unique key
            // and at most one row comes back.
            return Db.Query<PageConfiguration1>(PageConfigColumns + " where configurationfor = @codefor and code = @code and allcode = @codetext",
                new { code, codetext, codefor });
        }

        /// <summary>The settings made on a page.</summary>
        public List<PageConfiguration1> GetConfigdetails(string code)
        {
            // Every setting of the page, grouped by code kind and then by code.
            return Db.Query<PageConfiguration1>(PageConfigColumns + " where configurationfor = @code order by code, allcode", new { code });
        }

        /// <summary>True while a record of the code waits for approval (its setting is not changed meanwhile).</summary>
        public bool Checkexistpending(PageConfiguration1 codetype)
        {
            // AllCode is tested twice: as a cost-centre code under CostCenterCreation, and as a
            // DCA code translated to its dcaid text under DcasMoid. exists(...) yields a boolean,
            // so the cast does not meet null.
            return (bool)Db.Scalar(
                @"select exists(select 1 from approvals where status = '0' and (moid = @CostCenterCreation and recordid = @AllCode
                    or moid = @DcasMoid and recordid = (select dcaid::text from dcas where dcacode = @AllCode)))",
                new { codetype.AllCode, CostCenterCreation, DcasMoid });
        }

        public string Saveplcdetails(PageConfiguration1 ratenote)
        {
            // xmax is 0 on a freshly inserted row and nonzero on a row the conflict branch
            // updated, so updated tells an overwrite from a new row. A null Configurationfor falls
            // back to configfor.
            bool updated = (bool)Db.Scalar(
                @"with s as (insert into pageconfigurations (configurationfor, code, allcode, configvalue, configcategories, roleid, createdby)
                             values (@Configurationfor, @Code, @AllCode, @ConfigValue, @Configcategories, @RoleID, @Createdby)
                             on conflict (configurationfor, code, allcode) do update set configvalue = excluded.configvalue,
                                configcategories = excluded.configcategories, roleid = excluded.roleid, createdby = excluded.createdby, createddate = now()
                             returning xmax <> 0 as updated)
                  select updated from s",
                new { Configurationfor = ratenote.Configurationfor ?? ratenote.configfor, ratenote.Code, ratenote.AllCode, ratenote.ConfigValue,
                      ratenote.Configcategories, ratenote.RoleID, ratenote.Createdby });
            // 'Updated' means a setting for the same page, kind and code already existed and was
            // overwritten.
            return updated ? "Updated" : "Saved";
        }

        public List<CCodes> GetCostCenters()
        {
            return Db.Query<CCodes>("select cc_code as codevalue, cc_code || ' - ' || cc_name as codetext from costcenters where status = 'Active' order by cc_code");
        }

        public List<CostCenterDayLimitConfig> GetConfigCCdetails()
        {
            // Only cost centres with a row in ccdaylimits appear; the limit is returned as text
            // under both value and daylimit.
            return Db.Query<CostCenterDayLimitConfig>(
                @"select c.cc_code as code, c.cc_name as name, l.daylimit::text as value, c.cc_code as costcenter, l.daylimit::text as daylimit
                  from ccdaylimits l join costcenters c on c.cc_code = l.cc_code order by c.cc_code");
        }

        public string SaveCCDayLimitDetails(CostCenterDayLimitConfig ratenote)
        {
            // DayLimit is parsed with the invariant culture, so '1500.50' reads as 1500.50 on any
            // server locale. Null or non-numeric text throws before anything is written.
            Db.Execute(
                @"insert into ccdaylimits (cc_code, daylimit) values (@CostCenter, @limit)
                  on conflict (cc_code) do update set daylimit = excluded.daylimit, createddate = now()",
                new { ratenote.CostCenter, limit = decimal.Parse(ratenote.DayLimit, System.Globalization.CultureInfo.InvariantCulture) });
            return "Saved";
        }

        /// <summary>Each sub account head with its depreciation % of a type in the year and in the previous year.</summary>
        public List<CompanyDepreciationConfigure> GetCDConfigview(string fYear, string prevYear, string type)
        {
            // Every active sub account head appears even without settings. The two left joins
            // leave percentage or previousyearpercentage null when that year has no row of the
            // type.
            return Db.Query<CompanyDepreciationConfigure>(
                @"select s.subdcacode, s.subdcaname as description, @fYear as year, @fYear as fyear, @type as type, c.id::text as id,
                         c.percentage::text as percentage, p.percentage::text as previousyearpercentage
                  from subdcas s
                  left join companydepreciations c on c.subdcacode = s.subdcacode and c.fyear = @fYear and c.type = @type
                  left join companydepreciations p on p.subdcacode = s.subdcacode and p.fyear = @prevYear and p.type = @type
                  where s.status = 'Active' order by s.subdcacode",
                new { fYear, prevYear, type });
        }

        /// <summary>Sets the percentages of a year and type: SubDCAs and Percentages are matching comma lists.</summary>
        public string SaveCompanyDepreciationConfig(CompanyDepreciationConfigure plc)
        {
            // A null list becomes '', which Split turns into one empty entry that the loop skips.
            string[] subdcas = (plc.SubDCAs ?? "").Split(','), percentages = (plc.Percentages ?? "").Split(',');
            return Db.InTransaction(tx =>
            {
                // Pairs stop at the shorter list: 'A,B,C' with '5,10' saves A at 5 and B at 10,
                // and leaves C as it was.
                for (int i = 0; i < subdcas.Length && i < percentages.Length; i++)
                {
                    // A blank entry in either list skips that pair, so the head keeps any
                    // percentage it already has.
                    if (string.IsNullOrWhiteSpace(subdcas[i]) || string.IsNullOrWhiteSpace(percentages[i])) continue;
                    // Codes are trimmed, so 'A, B' saves 'B'. Percentages are parsed with the
                    // invariant culture, and a non-numeric one throws partway through the loop.
                    Db.Execute(
                        @"insert into companydepreciations (fyear, subdcacode, type, percentage, createdby) values (@Fyear, @sub, @Type, @percentage, @Createdby)
                          on conflict (fyear, subdcacode, type) do update set percentage = excluded.percentage, createdby = excluded.createdby, createddate = now()",
                        new { plc.Fyear, sub = subdcas[i].Trim(), plc.Type, percentage = decimal.Parse(percentages[i], System.Globalization.CultureInfo.InvariantCulture), plc.Createdby }, tx);
                }
                return "Saved";
            });
        }

        public List<AssetDepPercentageConfigure> GetDepPercentage()
        {
            // Rates are kept as history: the newest row by id is the current one, and an empty
            // table gives an empty list.
            return Db.Query<AssetDepPercentageConfigure>(
                "select depreciationrate as currentdepreciationrate, depreciationvalue as currentdepreciationvalue from assetdepreciationrates order by id desc limit 1");
        }

        public string SaveCCAssetDepDetails(AssetDepPercentageConfigure creditdebitbalance)
        {
            // Each save appends a row, which GetDepPercentage then reads as the current rate.
            Db.Execute("insert into assetdepreciationrates (depreciationrate, depreciationvalue) values (@ToBeChangedAs, @ChangedNewValue)",
                new { creditdebitbalance.ToBeChangedAs, creditdebitbalance.ChangedNewValue });
            return "Saved";
        }

        public List<TDSNames> GetTDSNames()
        {
            return Db.Query<TDSNames>("select tdsid, tdsname from tdsnames order by tdsname");
        }

        /// <summary>The active tax account heads whose type of tax is TDS.</summary>
        public List<TDSDCAs> GetTDSDCANames()
        {
            // Account heads are matched through the name 'TDS' of their tax type.
            return Db.Query<TDSDCAs>(
                @"select d.dcacode as tdsdcaid, d.dcacode || ' - ' || d.dcaname as tdsdcaname from dcas d join typeoftaxes t on t.typeoftaxid = d.typeoftaxid
                  where d.status = 'Active' and t.typeoftaxname = 'TDS' order by d.dcacode");
        }

        public List<TDSSDCAs> GetTDSSDCANames(string code)
        {
            // code is a DCA code, and its sub heads are found through their dcaid.
            return Db.Query<TDSSDCAs>(
                @"select s.subdcacode as tdssdcaid, s.subdcacode || ' - ' || s.subdcaname as tdssdcaname from subdcas s join dcas d on d.dcaid = s.dcaid
                  where d.dcacode = @code and s.status = 'Active' order by s.subdcacode",
                new { code });
        }

        public string SaveTDSName(TDSConfigure plc)
        {
            // A clash on any unique constraint inserts nothing and returns 0, which is reported as
            // 'Exists'.
            int count = Db.Execute("insert into tdsnames (tdsid, tdsname) values (@AddTdscode, @AddTdsName) on conflict do nothing",
                new { plc.AddTdscode, plc.AddTdsName });
            return count == 1 ? "Saved" : "Exists";
        }

        public string SaveTDSConfigDetails(TDSConfigure creditdebitbalance)
        {
            // The parsed Date text takes precedence over TDSDate; the result is null when neither
            // is set.
            DateTime? date = DateOrNull(creditdebitbalance.TDSDate, creditdebitbalance.Date);
            // Each save appends a rate row. The TDS code falls back to TdsNames when TDSCode is
            // null.
            Db.Execute(
                @"insert into tdsconfigurations (tdscode, dcacode, sdcacode, tdsdate, hufrate, otherrate, createdby)
                  values (@code, @DCACode, @SDCACode, @date, @HUFRate, @OtherRate, @Createdby)",
                new { code = creditdebitbalance.TDSCode ?? creditdebitbalance.TdsNames, creditdebitbalance.DCACode, creditdebitbalance.SDCACode, date,
                      creditdebitbalance.HUFRate, creditdebitbalance.OtherRate, creditdebitbalance.Createdby });
            return "Saved";
        }

        /// <summary>The rates set for a TDS name, latest first.</summary>
        public List<TDSConfigure> GetTDSConfigdetails(string code)
        {
            // Rows with the same date list the higher tdsconfigid first; the date is also returned
            // as 'YYYY-MM-DD' text.
            return Db.Query<TDSConfigure>(
                @"select c.tdscode, n.tdsname as tdsnames, c.dcacode, c.sdcacode, to_char(c.tdsdate, 'YYYY-MM-DD') as date, c.tdsdate,
                         c.hufrate, c.otherrate, c.createdby
                  from tdsconfigurations c join tdsnames n on n.tdsid = c.tdscode where c.tdscode = @code order by c.tdsdate desc, c.tdsconfigid desc",
                new { code });
        }
    }
}
