/*
 * Serves the HR rule screens: advance, notice-period, salary-head and minimum-wage, gratuity,
 * professional tax and PFESI rules, plus a session-held family-member list used while adding or
 * editing an employee. Page actions fetch dropdown sources from `_hrBusiness`, map them with
 * AutoMapper into view models and render partial views. Save and delete actions stamp the user
 * from `Session["Createdby"]`, map the posted model to its domain entity and return the business
 * layer's result string as `{ Result }` JSON. `ShowHeadGrid` reads only what
 * `GetAllBasicSalaryHeads` stored in session. The family-member actions choose one of two session
 * lists from `Session["EmpAction"]`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LanroMex.Models;
using LanroMex.Models.HR;
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using ClosedXML.Excel;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {
        /// <summary>
        /// Wraps the posted advance rule in an `HRRules` envelope, which is the shape the business
        /// delete call accepts. Any exception, including the one raised when the session holds no
        /// creator, is rethrown, so the client gets no `Result` JSON on failure.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteAdvanceRule(AdvanceRules AdvData)
        {
            string Result = "";
            try
            {
                var HRData = new HRRules();
                HRData.AdvanceRuleData = AdvData;
                // `Session["Createdby"]` must be set before this action runs; a missing entry
                // makes `ToString()` throw here, before anything reaches the business layer.
                HRData.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                objHR = Mapper.Map<HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(HRData);
                Result = _hrBusiness.DeleteAdvanceRule(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // On success `Result` holds whatever string `DeleteAdvanceRule` returned; the client
            // must compare against those values.
            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the advance-rule grid from the full rule list; this is the refresh target after
        /// saving or deleting an advance rule.
        /// </summary>
        public ActionResult GetAllAdvanceRules()
        {
            var AdvanceRuleData = _hrBusiness.GetAllAdvanceRuleData();
            var regData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.AdvanceRules>, List<AdvanceRules>>(AdvanceRuleData);
            return PartialView("AdvanceRuleGrid", regData);
        }

        /// <summary>
        /// Returns employee categories as plain JSON to fill a category dropdown for advance rules.
        /// </summary>
        [HttpPost]
        public JsonResult GetEmpCategoriesForAdvanceRule()
        {

            var rtn = _hrBusiness.GetEmpCategoriesForAdvanceRule();
            var rtnVal = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<EmpCategorys>>(rtn);
            return Json(rtnVal);
        }

        /// <summary>
        /// Builds the notice-period page model with only the category list filled; the other rule
        /// fields stay at their defaults for a new entry.
        /// </summary>
        public ActionResult NoticePeriod()
        {
            var NPData = new EmployeeNoticePeriodRules();
            var rtn = _hrBusiness.GetEmpCategoriesForNoticePeriod();
            var rtnVal = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<EmpCategorys>>(rtn);
            NPData.NPCategorysList = rtnVal;
            return View(NPData);
        }
        /// <summary>
        /// Saving and deleting a notice-period rule both use the same `HRRules` envelope. Only
        /// `EmployeeNoticePeriodRulesData` and `CreatedBy` are set; the other rule slots are left
        /// empty.
        /// </summary>
        [HttpPost]
        public JsonResult SaveHRNoticePeriodRule(EmployeeNoticePeriodRules NPData)
        {
            string Result = "";
            try
            {
                var HRData = new HRRules();
                HRData.EmployeeNoticePeriodRulesData = NPData;
                HRData.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                objHR = Mapper.Map<HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(HRData);
                Result = _hrBusiness.SaveHRNoticePeriodRule(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Delete follows the same path as save, so the posted model must carry whatever key the
        /// business layer uses to find the row.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteNoticePeriod(EmployeeNoticePeriodRules NPData)
        {
            string Result = "";
            try
            {
                var HRData = new HRRules();
                HRData.EmployeeNoticePeriodRulesData = NPData;
                HRData.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                objHR = Mapper.Map<HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(HRData);
                Result = _hrBusiness.DeleteNoticePeriod(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the current notice-period rules in the `NoticePeriodGrid` partial.
        /// </summary>
        public ActionResult GetNoticePeriodData()
        {
            var NoticePeriodData = _hrBusiness.GetNoticePeriodData();
            var regData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeNoticePeriodRules>, List<EmployeeNoticePeriodRules>>(NoticePeriodData);
            return PartialView("NoticePeriodGrid", regData);
        }
        
        /// <summary>
        /// Assembles every dropdown the salary-head and minimum-wage form needs in one model.
        /// Categories, cost-center states and DCA codes come from the business layer. Skill and
        /// staff types are fixed lists built here.
        /// </summary>
        public ActionResult SalaryMinWages()
        {
            var SMinWData = new SalaryMinWages();
            var rtn = _hrBusiness.GetEmpCategoriesForSalaryHeadRule();
            var rtnVal = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<EmpCategorys>>(rtn);
            SMinWData.SWCategorysList = rtnVal;
            // The four skill names are hard-coded, so each one must match a value
            // `GetCostCenterStatesForMinWage` accepts as `Skilltype`.
            SMinWData.SkillCategorylist = new List<SkillCategory> { new SkillCategory() { SkillName = "Skilled" }, new SkillCategory() { SkillName = "Semi-Skilled" }, new SkillCategory() { SkillName = "Unskilled" }, new SkillCategory() { SkillName = "High-Skilled" } };
            var CostCenterStates = _hrBusiness.GetCostCenterStatesList();
            var statelist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<State>>(CostCenterStates);
            SMinWData.SWStatesList = statelist;
            // The labour-state list starts with a single "Select" entry with id 0 rather than real
            // states; skill-specific states come from `GetCostCenterStatesForMinWage`.
            SMinWData.SWLabourStatesList = new List<State> { new State { State_ID = 0, State_Name = "Select" } };
            SMinWData.Stafftypelist = new List<SalaryStatfftype>{new SalaryStatfftype() { StafftypeName = "Staff" },
            new SalaryStatfftype() { StafftypeName = "Labour" }};
            
            var DCACodeList = _hrBusiness.GetDCAForHRRules();
            SMinWData.DCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<DCA>>(DCACodeList);
            // Sub-DCA codes start as one placeholder whose code and id are both "-Please Select-",
            // so no sub-code can be chosen until a DCA is picked.
            SMinWData.SubDCACodes = new List<SubDCA> { new SubDCA() { SubDCACode = "-Please Select-", SubDCAIDSTR = "-Please Select-" } };
            return PartialView(SMinWData);
        }

        /// <summary>
        /// Returns the states for one skill type as JSON; what `Skilltype` filters on is decided in
        /// the business layer.
        /// </summary>
        [HttpPost]
        public JsonResult GetCostCenterStatesForMinWage(string Skilltype)
        {
            var rtn = _hrBusiness.GetCostCenterStatesForMinWage(Skilltype);
            var rtnVal = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<State>>(rtn);
            return Json(rtnVal);
        }
        /// <summary>
        /// The posted model is itself the rule entity, so unlike the advance and notice-period
        /// saves it is mapped directly without an `HRRules` envelope.
        /// </summary>
        [HttpPost]
        public JsonResult SaveHRSalaryRules(SalaryMinWages objHRRules)
        {
            string Result = "";
            try
            {
                objHRRules.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages();
                objHR = Mapper.Map<SalaryMinWages, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages>(objHRRules);
                Result = _hrBusiness.SaveHRSalaryRules(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads all staff salary heads and also caches the mapped list in
        /// `Session["BasicSalaryHeads"]`. `ShowHeadGrid` depends on that cache, so this action must
        /// run first in the same session.
        /// </summary>
        public ActionResult GetAllBasicSalaryHeads()
        {
            var BasicSalaryHeadsData = _hrBusiness.GetAllStaffSalryHeads();
            var regData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages>, List<SalaryMinWages>>(BasicSalaryHeadsData);
            Session["BasicSalaryHeads"] = regData;
            return PartialView("SalaryHeadsBasicGrid", regData);
        }

        /// <summary>
        /// Calls the same business method as `GetAllBasicSalaryHeads` but neither caches the result
        /// nor uses the basic grid. The whole list goes to `SalaryHeadsGrid`.
        /// </summary>
        public ActionResult GetAllSalaryHeads()
        {
            var BasicSalaryHeadsData = _hrBusiness.GetAllStaffSalryHeads();
            var regData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages>, List<SalaryMinWages>>(BasicSalaryHeadsData);
            return PartialView("SalaryHeadsGrid", regData);
        }
        /// <summary>
        /// Shows the heads of one category and state pair from the cached list, with no database
        /// call. If the cache was never filled, `Where` gets a null source and throws
        /// `ArgumentNullException`.
        /// </summary>
        public ActionResult ShowHeadGrid(int Categoryid,int stateid)
        {
            var BasicSalaryHeadsData = (List<SalaryMinWages>)Session["BasicSalaryHeads"];
            List<StaffSalaryHeads> BasicSalaryHeads = new List<StaffSalaryHeads>();
            // Matching needs both ids to be equal. For example, with `Categoryid` 3 and `stateid`
            // 7, only entries having `CategoryId` 3 and `StateId` 7 pass.
            var res = BasicSalaryHeadsData.Where(s => s.CategoryId == Categoryid && s.StateId == stateid).Select(s => new { StaffSalaryHeadsList = s.StaffSalaryHeadsList });
            // Each match replaces the previous one, so with several matches the last entry's heads
            // are shown. With none, the empty list from above is rendered.
            foreach (var d in res)
            {
                BasicSalaryHeads = d.StaffSalaryHeadsList;
            }
            return PartialView("SalaryHeadsGrid", BasicSalaryHeads);
        }

        /// <summary>
        /// Renders all minimum-wage rules in the `MinWagesGrid` partial.
        /// </summary>
        public ActionResult GetAllMinWages()
        {
            var MinWages = _hrBusiness.GetAllMinWageRule();
            var regData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.MinWageData>, List<MinWageData>>(MinWages);
            return PartialView("MinWagesGrid", regData);
        }

        /// <summary>
        /// `Result` starts as "Error", but the catch rethrows, so that default never reaches the
        /// client. Success returns the business layer's string.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteSalaryHeadMinWages(SalaryMinWages salaryMinWages)
        {
            string Result = "Error";
            try
            {
                salaryMinWages.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages();
                objHR = Mapper.Map<SalaryMinWages, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SalaryMinWages>(salaryMinWages);
                Result = _hrBusiness.DeleteHRSalaryHeadMinWage(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same category JSON as the advance-rule lookup, but sourced from the salary-head query.
        /// </summary>
        [HttpPost]
        public JsonResult GetEmpCategoriesForSalaryHeadRule()
        {

            var rtn = _hrBusiness.GetEmpCategoriesForSalaryHeadRule();
            var rtnVal = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<EmpCategorys>>(rtn);
            return Json(rtnVal);
        }

        /// <summary>
        /// Gratuity has a single rule record, loaded and mapped straight into the page model. The
        /// mapped object replaces the freshly constructed one.
        /// </summary>
        public ActionResult GratuityRules()
        {
            var GratuityRuleData = new GratuityEligibility();
            var GRule = _hrBusiness.GetGratuityeRuleData();
            GratuityRuleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.GratuityEligibility, GratuityEligibility>(GRule);

            var DCAList = _hrBusiness.GetDCAForHRRules();
            GratuityRuleData.DCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<DCA>>(DCAList);
           
            // An id of 0 is treated as no stored rule, so only the placeholder sub-code is
            // offered. Otherwise the sub-codes of the rule's current DCA are loaded so the
            // dropdown can show its existing value.
            if (GratuityRuleData.GratutityRuleId == 0)
            {               
                GratuityRuleData.SubDCACodes = new List<SubDCA> { new SubDCA() { SubDCACode = "-Please Select-", SubDCAIDSTR = "-Please Select-" } };
            }
            else
            {
                var subDCACodesGratuity = _hrBusiness.GetSubDCAbyDCA(GratuityRuleData.DCA);
                GratuityRuleData.SubDCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<SubDCA>>(subDCACodesGratuity);
            }
            return PartialView(GratuityRuleData);
        }

        /// <summary>
        /// Maps the posted gratuity model directly to its entity after stamping the creator, then
        /// returns the business result as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult SaveHRGratuityRule(GratuityEligibility objHRRules)
        {
            string Result = "";
            try
            {
                objHRRules.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.GratuityEligibility objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.GratuityEligibility();
                objHR = Mapper.Map<GratuityEligibility, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.GratuityEligibility>(objHRRules);
                Result = _hrBusiness.SaveHRGratuityRule(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Prepares the professional-tax form with categories, cost-center states, DCA codes and a
        /// placeholder sub-DCA list; the rule fields themselves stay empty.
        /// </summary>
        public ActionResult TaxRules()
        {
            var PTaxRuleData = new ProfessionalTaxRules();
            var rtn = _hrBusiness.GetEmpCategoriesForTaxRule();
            var rtnVal = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<EmpCategorys>>(rtn);
            PTaxRuleData.PTEmpCategorysList = rtnVal;

            var CostCenterStates = _hrBusiness.GetCostCenterStatesList();
            var statelist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<State>>(CostCenterStates);
            PTaxRuleData.PTaxStates = statelist;
            var DCACodeList = _hrBusiness.GetDCAForHRRules();
            PTaxRuleData.DCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<DCA>>(DCACodeList);
            PTaxRuleData.SubDCACodes = new List<SubDCA> { new SubDCA() { SubDCACode = "-Please Select-", SubDCAIDSTR = "-Please Select-" } };
            return PartialView("TaxRules", PTaxRuleData);
        }
        /// <summary>
        /// This model spells the creator property `Createdby`, unlike the `CreatedBy` used
        /// elsewhere, and mapping depends on that exact name.
        /// </summary>
        [HttpPost]
        public JsonResult SaveHRTaxRule(ProfessionalTaxRules objHRRules)
        {
            string Result = "";
            try
            {
                objHRRules.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ProfessionalTaxRules objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ProfessionalTaxRules();
                objHR = Mapper.Map<ProfessionalTaxRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ProfessionalTaxRules>(objHRRules);
                Result = _hrBusiness.SaveHRTaxRule(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Deletion sends the whole mapped tax rule; which fields identify the row is up to
        /// `DeleteProfessionalTax`.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteProfessionalTax(ProfessionalTaxRules objHRRules)
        {
            string Result = "";
            try
            {
                objHRRules.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ProfessionalTaxRules objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ProfessionalTaxRules();
                objHR = Mapper.Map<ProfessionalTaxRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ProfessionalTaxRules>(objHRRules);
                Result = _hrBusiness.DeleteProfessionalTax(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the stored professional-tax rules for the grid shown beside the form.
        /// </summary>
        public ActionResult ProfessionalTaxGrid()
        {
            var PTData = _hrBusiness.GetProfessionalTaxData();
            var regData = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ProfessionalTaxRules>, List<ProfessionalTaxRules>>(PTData);
            return PartialView("ProfessionalTaxGrid", regData);
        }
        /// <summary>
        /// Loads the single PFESI rule and decides how to fill its sub-DCA dropdowns from `RuleId`.
        /// </summary>
        public ActionResult PFESIRules()
        {
            var PFESIData = new PFESIRules();
            var PFRule = _hrBusiness.GetPFESIRuleData();
            PFESIData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PFESIRules, PFESIRules>(PFRule);

            var DCAList = _hrBusiness.GetDCAForHRRules();
            PFESIData.DCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<DCA>>(DCAList);
            // With `RuleId` 0, each of the four sub-DCA lists gets its own placeholder entry.
            // Otherwise the lists are loaded from the rule's own DCA values.
            if (PFESIData.RuleId == 0)
            {
                PFESIData.PFSubDCACodes = new List<SubDCA> { new SubDCA() { SubDCACode = "-Please Select-", SubDCAIDSTR = "-Please Select-" } };
                PFESIData.ESISubDCACodes = new List<SubDCA> { new SubDCA() { SubDCACode = "-Please Select-", SubDCAIDSTR = "-Please Select-" } };
                PFESIData.PFEmployeeSubDCACodes = new List<SubDCA> { new SubDCA() { SubDCACode = "-Please Select-", SubDCAIDSTR = "-Please Select-" } };
                PFESIData.ESIEmployeeSubDCACodes = new List<SubDCA> { new SubDCA() { SubDCACode = "-Please Select-", SubDCAIDSTR = "-Please Select-" } };
            }
            else
            {
                // Each lookup uses the DCA stored in the matching field. The PF list follows
                // `PFDCA`, the ESI list `ESIDCA` and the employee PF list `PFEmployeeDCA`.
                var subDCACodesPF = _hrBusiness.GetSubDCAbyDCA(PFESIData.PFDCA);
                PFESIData.PFSubDCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<SubDCA>>(subDCACodesPF);

                var subDCACodesESI = _hrBusiness.GetSubDCAbyDCA(PFESIData.ESIDCA);
                PFESIData.ESISubDCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<SubDCA>>(subDCACodesESI);

                var subDCACodesEmpPF = _hrBusiness.GetSubDCAbyDCA(PFESIData.PFEmployeeDCA);
                PFESIData.PFEmployeeSubDCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<SubDCA>>(subDCACodesEmpPF);
            }
            

            return PartialView(PFESIData);
        }
        /// <summary>
        /// Saves the PFESI rule after stamping the creator; it follows the same path and error
        /// handling as the gratuity save.
        /// </summary>
        [HttpPost]
        public JsonResult SaveHRPFESIRule(PFESIRules objHRRules)
        {
            string Result = "";
            try
            {
                objHRRules.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PFESIRules objHR = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PFESIRules();
                objHR = Mapper.Map<PFESIRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PFESIRules>(objHRRules);
                Result = _hrBusiness.SaveHRPFESIRule(objHR);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the empty family-member entry partial; entered data comes back through
        /// `InsertFamilyMemberData`.
        /// </summary>
        public ActionResult AddEmpFamilyMember()
        {
            return PartialView();
        }

        #region New
        /// <summary>
        /// Adds a family member to a session list rather than the database. `Session["EmpAction"]`
        /// picks the list: "New" uses `FamilyMember` and "Edit" uses `EditFamilyMember`. Any other
        /// value leaves `Result` empty. The chosen list must already exist in session, or `Any`
        /// throws on a null source.
        /// </summary>
        [HttpPost]
        public JsonResult InsertFamilyMemberData(FamilyMember fmData)
        {
            string Result = "";
            try
            {
                string EmpAction = Session["EmpAction"].ToString();
                if (EmpAction == "New")
                {
                    var FamilyMemberData = (List<FamilyMember>)Session["FamilyMember"];
                    // Names are compared with `==`, which is exact and case-sensitive. If the list
                    // holds "X", posting "X" returns "Exist" and adds nothing, while posting "x"
                    // is accepted.
                    bool exists = FamilyMemberData.Any(item => item.FMName == fmData.FMName);
                    if (exists)
                    {
                        Result = "Exist";

                    }
                    else
                    {
                        // The list is changed in place and then stored back under the same key, so
                        // later reads of that key see the new member.
                        FamilyMemberData.Add(fmData);
                        Session["FamilyMember"] = FamilyMemberData;

                        // The client checks for this exact spelling, "Submited", so it must stay
                        // in step with the script that reads it.
                        Result = "Submited";
                    }

                }
                else if (EmpAction == "Edit")
                {
                    // The edit path keeps its own list, so members added while editing never mix
                    // with those gathered for a new employee.
                    var FamilyMemberData1 = (List<FamilyMember>)Session["EditFamilyMember"];
                    bool exists1 = FamilyMemberData1.Any(item => item.FMName == fmData.FMName);
                    if (exists1)
                    {
                        Result = "Exist";
                    }
                    else
                    {
                        FamilyMemberData1.Add(fmData);
                        Session["EditFamilyMember"] = FamilyMemberData1;

                        Result = "Submited";
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Result }, JsonRequestBehavior.AllowGet);
        }
        
        /// <summary>
        /// Renders whichever session list matches the current `EmpAction`. An unknown action
        /// renders an empty list. A missing session entry for a known action passes null to the
        /// view.
        /// </summary>
        public ActionResult FamilyMembersGrid()
        {
            string EmpAction = Session["EmpAction"].ToString();
            var CategorieData = new List<FamilyMember>();
            if (EmpAction == "New")
            {
                CategorieData = (List<FamilyMember>)Session["FamilyMember"];
            }
            else if (EmpAction == "Edit")
            {
                CategorieData = (List<FamilyMember>)Session["EditFamilyMember"];
            }
            return PartialView(CategorieData);
        }
        #endregion
    }
}
