/*
 * Drives the HR payroll and configuration screens: each action maps a posted view model to a
 * business-layer domain entity with AutoMapper, calls the shared _hrBusiness object, and returns a
 * partial view or a JSON status. Payroll review is a multi-step flow held together by session
 * state. PayRollGenerationCCGrid loads generated payroll and caches it under
 * "GenaratedPayRollData". PayRollGenerationEmpGrid, PayRollGenerationEmpPopUp and
 * SavePayRollForSingleEmp then read and change that same cached object, so the grid action must
 * run first in the session. Saves stamp the user from Session["Createdby"] and the role from
 * Session["Roleid"].
 */
using AutoMapper;
using Newtonsoft.Json;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.HR;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {
        /// <summary>
        /// Stamps role and creator from session onto the posted advance, maps it to the domain
        /// entity and returns the business layer's status string as { status }. Both session keys
        /// must be set, because ToString is called on each value.
        /// </summary>
        [HttpPost]
        public JsonResult SaveLTAPreClose(LongTermAdvance advance)
        {
            string status = "";

            try
            {
                advance.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                advance.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance obj = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance();
                obj = Mapper.Map<LongTermAdvance, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance>(advance);
                status = _hrBusiness.SaveLTAPreClose(obj);
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so the JSON return below is reached
                // only when the save completes.
                throw;
            }
            return Json(new { status = status }, JsonRequestBehavior.AllowGet);
        }

        #region LTAPreClose

        /// <summary>
        /// Fetches the report-to employees for one category from the business layer and returns
        /// them, mapped to view models, as a JSON array; no session state is read.
        /// </summary>
        [HttpPost]
        public JsonResult GetReportToEmpid(int CategoryId)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp> lstReporttoEmp = new List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp>();
            lstReporttoEmp = _hrBusiness.GetReportToEmpid(CategoryId);
            List<ReporttoEmp> lstResportto = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp>, List<ReporttoEmp>>(lstReporttoEmp);
            return Json(lstResportto);
        }

        #endregion



        /// <summary>
        /// Builds the dropdown data for the configuration partial view; nothing is read from the
        /// business layer here.
        /// </summary>
        public ActionResult Otherconfigurations()
        {
            OtherConfigurations objOtherConfigurations = new OtherConfigurations();
            List<payroleDate> lst = new List<payroleDate>();
            List<Years> lsty;
            int currentYear;
            string sYear;

            // Produces 30 entries, the strings "1" through "30", one per selectable day of the
            // month.
            for (int i = 1; i <= 30; i++)
            {
                string s = i.ToString();
                payroleDate obj = new payroleDate();
                obj.CalculationDate = s;
                lst.Add(obj);
            }
            // Both properties get the same list instance, so the payroll-date and payment-date
            // dropdowns share one set of options, and a change to one list shows in the other.
            objOtherConfigurations.payroleDatelst = lst;
            objOtherConfigurations.paymentDatelst = lst;



            lsty = new List<Years>();
            currentYear = DateTime.Now.Year;
            // The label is the four-digit current year, a hyphen, then characters 3–4 of the next
            // year; a year ending in 99 therefore gets the suffix "00". Substring(2, 2) needs the
            // year to have at least four digits.
            sYear = currentYear.ToString() + "-" + (currentYear + 1).ToString().Substring(2, 2);
            // Year and YearValue hold the same string, and the list has only this single entry.
            Years years = new Years() { Year = sYear, YearValue = (sYear) };
            lsty.Add(years);
            objOtherConfigurations.yearlst = lsty;

            return PartialView(objOtherConfigurations);
        }
        /// <summary>
        /// Stamps the creator from session, maps the posted configuration and saves it through
        /// SaveHROtherRules, returning its status string.
        /// </summary>
        [HttpPost]
        public JsonResult SavePayRoleDate(OtherConfigurations otherData)
        {
            string status = "";
            try
            {
                otherData.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations obj = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations();
                obj = Mapper.Map<OtherConfigurations, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations>(otherData);
                status = _hrBusiness.SaveHROtherRules(obj);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { status = status }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads every stored configuration from the business layer and maps the list for the rules
        /// grid partial view.
        /// </summary>
        public ActionResult OtherRulesGrid()
        {
            OtherConfigurationsData obj = new OtherConfigurationsData();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations> lst = _hrBusiness.GetOtherConfigurations();
            obj.OtherConfigurationslst = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations>, List<OtherConfigurations>>(lst);

            return PartialView(obj);

        }

        /// <summary>
        /// Delete also stamps the creator from session before the mapped entity goes to
        /// DeleteOtherRules.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteOtherRules(OtherConfigurations otherData)
        {
            string status = "";
            try
            {
                otherData.CreatedBy = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations obj = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations();
                obj = Mapper.Map<OtherConfigurations, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.OtherConfigurations>(otherData);
                status = _hrBusiness.DeleteOtherRules(obj);
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { status = status }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Takes the payroll rule date from the business layer, then adds the generation-type
        /// options. The three Type strings must match the values PayRollGenerationCCGrid compares
        /// against.
        /// </summary>
        public ActionResult PayRollGeneration()
        {
            PayRollGeneration objPayRoll = new PayRollGeneration();

            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PayRollGeneration objBPayRoll = _hrBusiness.GetPayRollgenerationRuleDate();
            objPayRoll = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PayRollGeneration, PayRollGeneration>(objBPayRoll);
            // This assignment comes after the map, so it replaces whatever list the mapper
            // produced.
            objPayRoll.GenerateTypelst = new List<GenerateType>()
            {
            new GenerateType(){ Type="CostCenter" },
             new GenerateType(){ Type="EmployeeCategory" },
            new GenerateType(){ Type="AllEmployees" }
            };

            return View(objPayRoll);
        }

        /// <summary>
        /// Asks the business layer for generated payroll by type, current user and payroll date.
        /// Only a "Generated" result has its summary rows extracted and is cached in session for
        /// the later actions.
        /// </summary>
        public ActionResult PayRollGenerationCCGrid(string Type, string PayRoleDate)
        {
            GenaratedPayRollData objGenaratedPayRollData = new GenaratedPayRollData();

            string CreatedBy = Session["Createdby"].ToString();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.GenaratedPayRollData objBGenaratedPayRollData = _hrBusiness.GetGenaratedPayRollData(Type, CreatedBy, PayRoleDate);
            objGenaratedPayRollData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.GenaratedPayRollData, GenaratedPayRollData>(objBGenaratedPayRollData);

            // Any other status renders the mapped data as is and leaves earlier session entries in
            // place.
            if (objGenaratedPayRollData.PayRollExistStatus == "Generated")
            {


                // With no monthly rows the grid extraction is skipped, but the data is still
                // cached below.
                if (objGenaratedPayRollData.MonthlySalaryData.Count > 0)
                {
                    // MainGridData is round-tripped through JSON into a DataTable so its rows can
                    // be read by column name whatever its type.
                    var dt = objGenaratedPayRollData.MainGridData;

                    if (Type == "EmployeeCategory")
                    {
                        List<EmpCategorys> lstEmployeecatrgory = new List<EmpCategorys>();
                        string json = JsonConvert.SerializeObject(dt);
                        var dataTableObj = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                        // The transaction number comes from the first row, so the table needs at
                        // least one row. Newtonsoft types integer columns as Int64, which is what
                        // Field<long> reads.
                        string _transactionRefNo = dataTableObj.Rows[0].Field<long>("TransactionRefNo").ToString();
                        objGenaratedPayRollData.CurrentTransactionNo = _transactionRefNo;
                        // Each category row becomes an id/name pair. CategoryId is parsed from its
                        // text with Convert.ToInt32.
                        objGenaratedPayRollData.cactegorydata = dataTableObj.Rows.Cast<DataRow>().Select(dr =>
                                  new EmpCategorys
                                  {
                                      CategoryName = dr["CategoryName"].ToString(),

                                      CategoryId = Convert.ToInt32(dr["CategoryId"].ToString()),

                                  }).ToList();
                    }
                    else if (Type == "CostCenter")
                    {
                        List<CostCenter> lstCostCenter = new List<CostCenter>();
                        string json = JsonConvert.SerializeObject(dt);
                        var dataTableObj = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                        string _transactionRefNo = dataTableObj.Rows[0].Field<long>("TransactionRefNo").ToString();
                        objGenaratedPayRollData.CurrentTransactionNo = _transactionRefNo;
                        // Each cost-center row becomes a name/code pair; PayRollGenerationEmpGrid
                        // later matches these codes against JoiningCostCenter.
                        objGenaratedPayRollData.ccdata = dataTableObj.Rows.Cast<DataRow>().Select(dr =>
                                  new CostCenter
                                  {
                                      CC_Name = dr["CC_Name"].ToString(),

                                      CC_Code = dr["CC_Code"].ToString(),

                                  }).ToList();
                    }
                    else if (Type == "AllEmployees")
                    {
                        string json = JsonConvert.SerializeObject(dt);
                        var dataTableObj = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));
                        string _transactionRefNo = dataTableObj.Rows[0].Field<long>("TransactionRefNo").ToString();
                        objGenaratedPayRollData.CurrentTransactionNo = _transactionRefNo;
                        // For all employees, each row becomes a first-name and reference-number
                        // pair.
                        objGenaratedPayRollData.empdata = dataTableObj.Rows.Cast<DataRow>().Select(dr =>
                                  new EmployeeRegistration
                                  {
                                      FirstName = dr["FirstName"].ToString(),

                                      EmpRefNo = dr["EmpRefNo"].ToString(),

                                  }).ToList();
                    }


                }

                // The requested type is kept on the cached object alongside the extracted rows.
                objGenaratedPayRollData.Type = Type;
                // Later actions cast this entry back to GenaratedPayRollData and change it in
                // place, so it must hold that type.
                Session["GenaratedPayRollData"] = objGenaratedPayRollData;
                Session["MonthlySalaryData"] = objGenaratedPayRollData.MonthlySalaryData;
                Session["MonthlySalaryDetailsData"] = objGenaratedPayRollData.MonthlySalaryDetailsData;
            }
            return PartialView(objGenaratedPayRollData);
        }

        /// <summary>
        /// Filters the cached monthly rows by the chosen category or cost center and stores the
        /// result on the session object itself. Any other Type leaves TypeEmpDeatilsData as it was,
        /// and the cached entry must exist before this runs.
        /// </summary>
        public ActionResult PayRollGenerationEmpGrid(string Type, string Value)
        {
            GenaratedPayRollData objGenaratedPayRollData = new GenaratedPayRollData();
            objGenaratedPayRollData = (GenaratedPayRollData)Session["GenaratedPayRollData"];
            if (objGenaratedPayRollData.MonthlySalaryData.Count > 0)
            {
                List<EmpMonthlyDATA> lstEmpMonthlySalaryData = objGenaratedPayRollData.MonthlySalaryData;
                if (Type == "EmployeeCategory")
                {

                    // CategoryId is compared as a string, so Value must match its stored text
                    // exactly; "3" does not match "03".
                    objGenaratedPayRollData.TypeEmpDeatilsData = lstEmpMonthlySalaryData.Where(item => item.CategoryId == Value).ToList();
                }
                else if (Type == "CostCenter")
                {
                    objGenaratedPayRollData.TypeEmpDeatilsData = lstEmpMonthlySalaryData.Where(item => item.JoiningCostCenter == Value).ToList();
                }

            }

            return PartialView("PayRollGenerationEmployeeGrid", objGenaratedPayRollData);
        }

        /// <summary>
        /// Builds one employee's payslip popup from the cached detail rows: it sums earnings and
        /// deductions, looks up attendance, and fetches bonus head types.
        /// </summary>
        public ActionResult PayRollGenerationEmpPopUp(string EmpRefno)
        {
            GenaratedPayRollData objGenaratedPayRollData = new GenaratedPayRollData();
            objGenaratedPayRollData = (GenaratedPayRollData)Session["GenaratedPayRollData"];
            EmployeePayRollData objEmployeePayRollData = new EmployeePayRollData();
            // Clears the previous employee's popup data on the shared session object before it is
            // rebuilt.
            objGenaratedPayRollData.SingleEmpSalaryData = null;
            List<MonthlySalaryDetails> lstEmpEarnings = new List<MonthlySalaryDetails>();
            List<MonthlySalaryDetails> lstEmpBonus = new List<MonthlySalaryDetails>();
            List<MonthlySalaryDetails> lstEmpDeduction = new List<MonthlySalaryDetails>();
            List<MonthlySalaryDetails> lstBonus = new List<MonthlySalaryDetails>();

            List<EmpMonthlyDATA> lstEmpMonthlyDATA = objGenaratedPayRollData.MonthlySalaryData;
            List<MonthlySalaryDetails> lstMonthlySalaryDetailsData = objGenaratedPayRollData.MonthlySalaryDetailsData;

            // Despite its name, lstBonus holds this employee's "Earning" rows. These are
            // concatenated with the "Bonus" rows, so the earnings list shows earnings first, then
            // bonuses.
            var MonthlySalaryDetailsDataEarnings = lstMonthlySalaryDetailsData.Where(x => x.HeadType == "Earning").ToList();
            var MonthlySalaryDetailsDataBonus = lstMonthlySalaryDetailsData.Where(x => x.HeadType == "Bonus").ToList();
            lstBonus = MonthlySalaryDetailsDataEarnings.Where(y => y.EmployeeId == EmpRefno).ToList();
            lstEmpBonus = MonthlySalaryDetailsDataBonus.Where(y => y.EmployeeId == EmpRefno).ToList();

            lstEmpEarnings = lstBonus.Concat(lstEmpBonus).ToList();

            lstEmpDeduction = lstMonthlySalaryDetailsData.Where(x => x.HeadType == "Deduction").Where(y => y.EmployeeId == EmpRefno).ToList();

            // Gross includes bonuses. With earnings 1000, bonus 200 and deductions 150, the gross
            // is 1200 and the net is 1050.
            decimal Gross = lstEmpEarnings.Sum(x => x.HeadAmount);
            decimal TotalDeduction = lstEmpDeduction.Sum(x => x.HeadAmount);
            decimal NetAmount = Gross - TotalDeduction;

            // Math.Round on a decimal defaults to banker's rounding, so 10.125 becomes 10.12 and
            // 10.135 becomes 10.14. Parse and ToString both use the current culture.
            objEmployeePayRollData.Gross = Math.Round(decimal.Parse(Gross.ToString()), 2).ToString();
            objEmployeePayRollData.TotalDeduction = Math.Round(decimal.Parse(TotalDeduction.ToString()), 2).ToString();
            objEmployeePayRollData.NetAmount = Math.Round(decimal.Parse(NetAmount.ToString()), 2).ToString();
            objEmployeePayRollData.lstEarnings = lstEmpEarnings;
            objEmployeePayRollData.lstDeductions = lstEmpDeduction;
            objEmployeePayRollData.EmpRefNo = EmpRefno;


            // Single requires exactly one monthly row per EmpRefno; no row or a duplicate throws
            // InvalidOperationException. The same rule holds for the lookups below.
            objEmployeePayRollData.EmpName = lstEmpMonthlyDATA.Where(a => a.EmpRefno == EmpRefno).Select(a => a.EmpName).Single();
            int NoOfPresentDays = Convert.ToInt32(lstEmpMonthlyDATA.Where(a => a.EmpRefno == EmpRefno).Select(a => a.NoofPresentDays).Single());
            int NoOfSundys = Convert.ToInt32(lstEmpMonthlyDATA.Where(a => (a.EmpRefno == EmpRefno)).Select(a => a.NoofSundays).Single());
            // Sundays are counted as present days; 22 present days and 4 Sundays show as 26.
            objEmployeePayRollData.NoofPresentDays = NoOfPresentDays + NoOfSundys;
            objEmployeePayRollData.NoofPaidLeaves = lstEmpMonthlyDATA.Where(a => a.EmpRefno == EmpRefno).Select(a => a.NoofPLDays).Single();

            // Head types come live from the business layer rather than from the session cache.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryHeads> _lstHeadTypes = _hrBusiness.GetBonusHeadTypesForEmployee(EmpRefno);
            objEmployeePayRollData.lstHeadTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryHeads>, List<StaffSalaryHeads>>(_lstHeadTypes);






            // The popup model is attached to the cached object, which is rendered as the view
            // model.
            objGenaratedPayRollData.SingleEmpSalaryData = objEmployeePayRollData;
            return PartialView(objGenaratedPayRollData);
        }

        /// <summary>
        /// Renders the same popup view with an empty model; no session or business-layer lookup is
        /// made.
        /// </summary>
        public ActionResult EmpPopUp(string EmpRefno)
        {
            GenaratedPayRollData objGenaratedPayRollData = new GenaratedPayRollData();

            return PartialView("PayRollGenerationEmpPopUp", objGenaratedPayRollData);
        }
        /// <summary>
        /// Passes the employee id and type straight to the business layer and returns the matching
        /// salary heads as JSON.
        /// </summary>
        [HttpPost]
        public JsonResult GetBonusHeadsForEmployee(string Employeeid, string Type)
        {

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryHeads> _lstHeads = _hrBusiness.GetBonusHeadsForEmployee(Employeeid, Type);
            List<StaffSalaryHeads> lstHeads = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryHeads>, List<StaffSalaryHeads>>(_lstHeads);
            return Json(lstHeads);
        }

        /// <summary>
        /// Returns the same head-type list that PayRollGenerationEmpPopUp loads, for refreshing it
        /// from the client.
        /// </summary>
        [HttpPost]
        public JsonResult GetBonusHeadTypesForEmployee(string Employeeid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryHeads> _lstHeadTypes = _hrBusiness.GetBonusHeadTypesForEmployee(Employeeid);
            List<StaffSalaryHeads> lstHeadTypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryHeads>, List<StaffSalaryHeads>>(_lstHeadTypes);
            return Json(lstHeadTypes);
        }

        /// <summary>
        /// Saves one employee's edited payroll. On "Submitted" it patches the cached session data
        /// so the grids and popup show the change without generating payroll again.
        /// </summary>
        [HttpPost]
        public JsonResult SavePayRollForSingleEmp(SingleEmpPayRoll payRoll)
        {
            string status = "";
            try
            {
                GenaratedPayRollData objGenaratedPayRollData = new GenaratedPayRollData();
                objGenaratedPayRollData = (GenaratedPayRollData)Session["GenaratedPayRollData"];
                List<EmpMonthlyDATA> lstEmpMonthlyDATA = objGenaratedPayRollData.MonthlySalaryData;
                // The monthly rows are turned into a DataTable only to read PayRollFortheDate. The
                // first row's value is used for the whole save, so the list needs at least one
                // row.
                string json = JsonConvert.SerializeObject(lstEmpMonthlyDATA);
                var dataTableObj = (DataTable)JsonConvert.DeserializeObject(json, (typeof(DataTable)));


                // Convert.ToInt32 on a null object returns 0, so a missing role gives 0 here
                // rather than an exception.
                payRoll.Roleid = Convert.ToInt32(Session["Roleid"]);
                payRoll.CreatedBy = Session["Createdby"].ToString();
                payRoll.PayRollForDate = dataTableObj.Rows[0].Field<string>("PayRollFortheDate").ToString();


                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SingleEmpPayRoll objsingleemppayroll = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SingleEmpPayRoll();
                objsingleemppayroll = Mapper.Map<SingleEmpPayRoll, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.SingleEmpPayRoll>(payRoll);

                status = _hrBusiness.SavePayRollForSingleEmp(objsingleemppayroll);
                // Any other status leaves the cached data untouched.
                if (status == "Submitted")
                {




                    // These rows belong to the list held by the cached object, so setting their
                    // totals in place updates the session data directly.
                    foreach (EmpMonthlyDATA w in lstEmpMonthlyDATA.Where(w => w.EmpRefno == payRoll.EmpReno))
                    {
                        w.NetAmount = payRoll.NetAmount.ToString();
                        w.NetAmount = payRoll.NetAmount.ToString();
                        w.NetAmount = payRoll.NetAmount.ToString();
                        w.Gross = payRoll.Gross.ToString();
                        w.TotalDeduction = payRoll.Deduction.ToString();
                    }
                    List<MonthlySalaryDetails> lstMonthlySalaryDetails = objGenaratedPayRollData.MonthlySalaryDetailsData;
                    // Newly added heads become detail rows tagged with CurrentTransactionNo, which
                    // PayRollGenerationCCGrid sets only in its Type branches. HeadAmount is
                    // converted with Convert.ToDecimal.
                    if (payRoll.NewlyAddelistData.Count > 0)
                    {
                        foreach (NewlyAddelist item in payRoll.NewlyAddelistData)
                        {
                            MonthlySalaryDetails objMonthlySalaryDetails = new MonthlySalaryDetails();
                            NewlyAddelist objNewlyAddelist = item;
                            objMonthlySalaryDetails.SalaryHead =objNewlyAddelist.SalaryHead;
                            objMonthlySalaryDetails.EmployeeId = objNewlyAddelist.EmpReno;
                            objMonthlySalaryDetails.HeadAmount = Convert.ToDecimal(objNewlyAddelist.HeadAmount);
                            objMonthlySalaryDetails.HeadType = objNewlyAddelist.HeadType;
                            objMonthlySalaryDetails.TransactionRefno = objGenaratedPayRollData.CurrentTransactionNo;
                            objMonthlySalaryDetails.IsEditable = objNewlyAddelist.IsEditable;
                            // Once appended, these rows are part of the sums the next
                            // PayRollGenerationEmpPopUp computes for this employee.
                            lstMonthlySalaryDetails.Add(objMonthlySalaryDetails);
                        }
                        objGenaratedPayRollData.MonthlySalaryDetailsData = lstMonthlySalaryDetails;
                    }
                    // Stores the updated object back under the key the other payroll actions read.
                    Session["GenaratedPayRollData"] = objGenaratedPayRollData;
                }

            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { status = status }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves the whole generated payroll. Only the role is stamped from session; the creator
        /// and other fields come from the posted model as they are.
        /// </summary>
        [HttpPost]
        public JsonResult SavePayRoll(PayRollGeneration payRoll)
        {
            string status = "";
            try
            {

                payRoll.Roleid = Convert.ToInt32(Session["Roleid"]);

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PayRollGeneration objpayroll = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PayRollGeneration();

                objpayroll = Mapper.Map<PayRollGeneration, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PayRollGeneration>(payRoll);

                status = _hrBusiness.SavePayRoll(objpayroll);


            }
            catch (Exception)
            {
                throw;
            }
            return Json(new { status = status }, JsonRequestBehavior.AllowGet);
        }




    }

}
