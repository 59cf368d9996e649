/*
 * Serves the payroll verification screens and the employee transfer screens. VerifyPayRollMainGrid
 * loads the generated payroll for one grouping type from the business layer. It reads header
 * values and the group list from the main grid, then caches the whole model in session under
 * "GenaratedPayRollData". The popup, employee grid, total and single-employee update actions all
 * read that cached model, so VerifyPayRollMainGrid has to run first in the session. The transfer
 * actions are lookups and a save that map between view models and business entities with
 * AutoMapper and stamp the session user.
 */
using AutoMapper;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.HR;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BusinessLayer = TalvaroLocalApplication.BusinessLayer;

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {

        #region PAYROLL VERIFICATION

        //Desn:This method is to get the Sample please Pay Roll Data.

        public ActionResult ZSamplePayRoll()
        {
            GenaratedPayRollData Pdata = new GenaratedPayRollData();
            // This returns whatever VerifyPayRollMainGrid last cached; if that has not run in this
            // session, the view receives null.
            Pdata = (GenaratedPayRollData)Session["GenaratedPayRollData"];
            return View(Pdata);
        }


        //Desn:This method is to get the Pay Roll VerificationPage.

        public ActionResult VerifyPayRoll()
        {
            PayRollGeneration model = new PayRollGeneration();

            // These three Type strings are the exact values that VerifyPayRollMainGrid and
            // VerifyPayRollGenerationEmpGrid compare against; any other value produces no group
            // data.
            model.GenerateTypelst = new List<GenerateType>()
            {
                new GenerateType (){Type="CostCenter"},
                new GenerateType (){Type="EmployeeCategory"},
                new GenerateType (){Type="AllEmployees"}
            };

            List<BusinessLayer.DomainEntities.BankDetails> lstBnkDetails = _hrBusiness.GetBankDetails();

            // The bank list is fetched on every load and converted from business entities to view
            // models by AutoMapper.
            List<BankDetails> lstbnkMap = Mapper.Map<List<BusinessLayer.DomainEntities.BankDetails>, List<BankDetails>>(lstBnkDetails);

            model.BankNamesList = lstbnkMap;

            // Mode and ModeDesc carry the same text, so the posted value is identical to the label
            // the user picked.
            model.GenPayModeList = new List<PayMode>()
            {
                new PayMode(){Mode="Cheque" ,ModeDesc="Cheque" },
                new PayMode(){Mode="RTGS/E-Trans" ,ModeDesc="RTGS/E-Trans" },
                new PayMode(){Mode="DD" ,ModeDesc="DD" }
            };

            return View(model);
        }

        //Desn:This method is to get the Main data for Pay Roll Data.

        public ActionResult VerifyPayRollMainGrid(string Type)
        {
            GenaratedPayRollData model = new GenaratedPayRollData();
            // Convert.ToInt32 turns a missing "Roleid" into 0, so the business call still runs,
            // with role 0.
            int ID = Convert.ToInt32(Session["Roleid"]);
            var ds = _hrBusiness.GetVerificationPayRollData(Type, ID);
            model = Mapper.Map<BusinessLayer.DomainEntities.HR.GenaratedPayRollData, GenaratedPayRollData>(ds);


            // The model and the session are filled only when the status is exactly "Exist";
            // otherwise the mapped model is rendered and the previously cached model stays in
            // session.
            if (model.PayRollExistStatus == "Exist")
            {


                // The header values below are taken from row 0 of the main grid, so this branch
                // expects the main grid to have at least one row whenever monthly salary rows
                // exist.
                if (model.MonthlySalaryData.Count > 0)
                {
                    var result = model.MainGridData;

                    //EmployeeCategoryWise
                    if (Type == "EmployeeCategory")
                    {
                        List<EmpCategorys> catagroylist = new List<EmpCategorys>();

                        // The main grid is round-tripped through JSON into a DataTable so its
                        // columns can be read by name; Newtonsoft infers column types from the
                        // values, turning integer numbers into Int64, which is why Field<long> is
                        // used for TransactionRefNo and MOID.
                        var json = Newtonsoft.Json.JsonConvert.SerializeObject(result);
                        DataTable dtClaimMaster = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, (typeof(DataTable)));


                        //Desn:This is to get the last Transcation Number For Updating

                        string LastTransNo = dtClaimMaster.Rows[0].Field<long>("TransactionRefNo").ToString();

                        // CurrentTransactionNo is later stamped on every detail row that
                        // UpdatePayRollForSingleEmp re-adds to the cache.
                        model.CurrentTransactionNo = LastTransNo;

                        model.CurrentDate = dtClaimMaster.Rows[0].Field<string>("PayRollFortheDate").ToString();

                        model.MOID = dtClaimMaster.Rows[0].Field<long>("MOID").ToString();





                        // One category entry is built per main grid row; CategoryId goes through
                        // Convert.ToInt32, so an empty or non-numeric value throws
                        // FormatException.
                        model.cactegorydata = (from DataRow dr in dtClaimMaster.Rows
                                               select new EmpCategorys()

                                               {
                                                   CategoryName = dr["CategoryName"].ToString(),
                                                   CategoryId = Convert.ToInt32(dr["CategoryId"].ToString()),


                                               }).ToList();


                    }
                    else if (Type == "CostCenter")
                    {
                        List<CostCenter> costcenterlist = new List<CostCenter>();

                        var json = Newtonsoft.Json.JsonConvert.SerializeObject(result);
                        DataTable dtClaimMaster = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, (typeof(DataTable)));

                        //Desn:This is to get the last Transcation Number For Updating

                        string LastTransNo = dtClaimMaster.Rows[0].Field<long>("TransactionRefNo").ToString();

                        model.CurrentTransactionNo = LastTransNo;

                        model.CurrentDate = dtClaimMaster.Rows[0].Field<string>("PayRollFortheDate").ToString();
                        model.MOID = dtClaimMaster.Rows[0].Field<long>("MOID").ToString();


                        // CC_Code is kept as a string because VerifyPayRollGenerationEmpGrid later
                        // matches it against JoiningCostCenter as plain text.
                        model.ccdata = (from DataRow dr in dtClaimMaster.Rows
                                        select new CostCenter()
                                        {
                                            CC_Name = dr["CC_Name"].ToString(),
                                            CC_Code = dr["CC_Code"].ToString()
                                        }).ToList();
                    }

                    else if (Type == "AllEmployees")
                    {


                        var json = Newtonsoft.Json.JsonConvert.SerializeObject(result);
                        DataTable dtClaimMaster = (DataTable)Newtonsoft.Json.JsonConvert.DeserializeObject(json, (typeof(DataTable)));

                        //Desn:This is to get the last Transcation Number For Updating

                        string LastTransNo = dtClaimMaster.Rows[0].Field<long>("TransactionRefNo").ToString();

                        model.CurrentTransactionNo = LastTransNo;

                        model.CurrentDate = dtClaimMaster.Rows[0].Field<string>("PayRollFortheDate").ToString();

                        model.MOID = dtClaimMaster.Rows[0].Field<long>("MOID").ToString();

                        //takes the totalsum of the net amount column for all employees.

                        model.TotalNetAmount = Convert.ToDecimal(dtClaimMaster.Compute("Sum(NetValue)", "").ToString());



                        // Only this AllEmployees branch sums NetValue into TotalNetAmount, and it
                        // lists employees by name and reference number instead of by group.
                        model.empdata = (from DataRow dr in dtClaimMaster.Rows
                                         select new EmployeeRegistration()
                                         {
                                             FirstName = dr["FirstName"].ToString(),
                                             EmpRefNo = dr["EmpRefNo"].ToString()
                                         }).ToList();



                    }


                }


                // Type is stored on the cached model so later requests know which grouping the
                // grid was built with.
                model.Type = Type;

                if (model != null)
                {
                    // For AllEmployees this is the computed sum, e.g. NetValue rows 1200.50 and
                    // 800 give 2000.50; for the other types it is whatever value the mapping
                    // supplied.
                    ViewData["TotalNetAmount"] = model.TotalNetAmount;
                }
                else
                {
                    ViewData["TotalNetAmount"] = 0;
                }



                // Every later payroll action reads this cached model, so loading a different Type
                // replaces the cache for all of them.
                Session["GenaratedPayRollData"] = model;

                // The two salary lists are also stored under their own keys in addition to being
                // inside the cached model.
                Session["MonthlySalaryData"] = model.MonthlySalaryData;
                Session["MonthlySalaryDetailsData"] = model.MonthlySalaryDetailsData;

            }

            return PartialView(model);
        }

        // Description:This method is to get the POPUP data fro each employe  which is displayes in Payroll Verification Page.

        public ActionResult VerifyPayRollGenerationEmpPopUp(string EmpRefno)
        {
            GenaratedPayRollData model = new GenaratedPayRollData();
            // This depends on the cached model; if it is null, the next line throws
            // NullReferenceException.
            model = (GenaratedPayRollData)Session["GenaratedPayRollData"];
            EmployeePayRollData objempdata = new EmployeePayRollData();
            model.SingleEmpSalaryData = null;


            List<MonthlySalaryDetails> earningdata = new List<MonthlySalaryDetails>();
            List<MonthlySalaryDetails> empearningdata = new List<MonthlySalaryDetails>();
            List<MonthlySalaryDetails> empdeductiondata = new List<MonthlySalaryDetails>();
            List<MonthlySalaryDetails> empbonusdata = new List<MonthlySalaryDetails>();
            List<SalaryHeadList> NewlyAddedHeadTypesBasedOnEmpCatogary = new List<SalaryHeadList>();

            var monthlydata = model.MonthlySalaryData;

            var detaislist = model.MonthlySalaryDetailsData;

            // HeadType is matched as an exact string, so only "Earning", "Bonus" and "Deduction"
            // rows take part in the totals.
            var earningwholelist = detaislist.Where(x => x.HeadType == "Earning").ToList();

            var bonuswholelist = detaislist.Where(x => x.HeadType == "Bonus").ToList();

            empearningdata = earningwholelist.Where(y => y.EmployeeId == EmpRefno).ToList();

            empbonusdata = bonuswholelist.Where(y => y.EmployeeId == EmpRefno).ToList();

            // Bonus heads are shown and summed together with earnings, so Gross includes bonuses.
            earningdata = empearningdata.Concat(empbonusdata).ToList();


            empdeductiondata = detaislist.Where(x => x.HeadType == "Deduction").Where(y => y.EmployeeId == EmpRefno).ToList();




            // Example: Earning 15000 plus Bonus 1000 minus Deduction 1800 gives Gross 16000,
            // TotalDeduction 1800 and NetAmount 14200.
            decimal TotalEarnings = earningdata.Sum(x => x.HeadAmount);

            decimal TotalDeductions = empdeductiondata.Sum(x => x.HeadAmount);

            decimal TotalNetAmount = TotalEarnings - TotalDeductions;

            // Math.Round on a decimal rounds half to even, so 10.125 becomes 10.12.
            objempdata.Gross = Math.Round(decimal.Parse(TotalEarnings.ToString()), 2).ToString();
            objempdata.TotalDeduction = Math.Round(decimal.Parse(TotalDeductions.ToString()), 2).ToString();
            objempdata.NetAmount = Math.Round(decimal.Parse(TotalNetAmount.ToString()), 2).ToString();


            objempdata.lstEarnings = earningdata;
            objempdata.lstDeductions = empdeductiondata;

            objempdata.EmpRefNo = EmpRefno;
            // Single requires exactly one monthly row for this EmpRefno; zero or duplicate rows
            // throw InvalidOperationException.
            objempdata.EmpName = monthlydata.Where(a => a.EmpRefno == EmpRefno).Select(a => a.EmpName).Single();

            var context1 = Convert.ToInt32(monthlydata.Where(a => a.EmpRefno == EmpRefno).Select(a => a.NoofPresentDays).Single());

            var context2 = Convert.ToInt32(monthlydata.Where(a => a.EmpRefno == EmpRefno).Select(a => a.NoofSundays).Single());


            // Paid days are present days plus Sundays, e.g. 22 + 4 = 26.
            objempdata.NoofPresentDays = context1 + context2;
            objempdata.NoofPaidLeaves = monthlydata.Where(a => a.EmpRefno == EmpRefno).Select(a => a.NoofPLDays).Single();

            // list of new salary heads added baed on employee catogory.
            var listofNewHeadTypes = _hrBusiness.GetBonusHeadTypesForEmployee(EmpRefno);
            // Head types are fetched from the business layer on every popup open rather than read
            // from the cache.
            objempdata.lstHeadTypes = Mapper.Map<List<BusinessLayer.DomainEntities.HR.StaffSalaryHeads>, List<StaffSalaryHeads>>(listofNewHeadTypes);
            model.SingleEmpSalaryData = objempdata;

            return PartialView(model);
        }



        //This Method is to save the Updated data to the  Main table.
        //This Method is use to update single employee payroll data


        [HttpPost]
        public JsonResult UpdatePayRollForSingleEmp(SingleEmpPayRoll payRoll)
        {
            string flag = "";

            // The starting value is replaced by the business layer's reply; only an exact
            // "Submitted" reply leads to the cached model being patched.
            flag = "Submitted";


            try
            {

                payRoll.Roleid = Convert.ToInt32(Session["Roleid"]);
                // A missing "Createdby" entry throws here, before anything is saved.
                payRoll.CreatedBy = Session["Createdby"].ToString();

                BusinessLayer.DomainEntities.HR.SingleEmpPayRoll ObjemppayRoll = new BusinessLayer.DomainEntities.HR.SingleEmpPayRoll();
                ObjemppayRoll = Mapper.Map<SingleEmpPayRoll, BusinessLayer.DomainEntities.HR.SingleEmpPayRoll>(payRoll);
                flag = _hrBusiness.UpdatePayRollForSingleEmp(ObjemppayRoll);
                // The session cache is changed only after the business layer reports success, so
                // it mirrors what was saved.
                if (flag == "Submitted")
                {

                    GenaratedPayRollData model = new GenaratedPayRollData();

                    model = (GenaratedPayRollData)Session["GenaratedPayRollData"];


                    // Every monthly row for the employee gets the posted totals, stored as strings
                    // in the same way they are parsed back below.
                    foreach (var item in model.MonthlySalaryData.Where(w => w.EmpRefno == payRoll.EmpReno))
                    {
                        item.NetAmount = payRoll.NetAmount.ToString();

                        item.Gross = payRoll.Gross.ToString();
                        item.TotalDeduction = payRoll.Deduction.ToString();
                    }


                    var detaislist = model.MonthlySalaryDetailsData;

                    if (payRoll.NewlyAddelistData.Count > 0)
                    {



                        foreach (var item in payRoll.NewlyAddelistData)
                        {

                            var it = item;
                            // A cached detail row with the same transaction number, salary head
                            // and employee is removed before the posted head is added, so posting
                            // a head again replaces it rather than duplicating it.
                            detaislist.RemoveAll(t => t.TransactionRefno == it.TransactionRefNo && t.SalaryHead == it.SalaryHead && t.EmployeeId == it.EmpReno);


                            MonthlySalaryDetails newlist = new MonthlySalaryDetails();

                            newlist.SalaryHead = item.SalaryHead;
                            newlist.EmployeeId = item.EmpReno;
                            newlist.HeadAmount = Convert.ToDecimal(item.HeadAmount);
                            newlist.HeadType = item.HeadType;
                            // The re-added row carries the cached CurrentTransactionNo, not the
                            // number posted with the item.
                            newlist.TransactionRefno = model.CurrentTransactionNo;
                            newlist.IsEditable = item.IsEditable;
                            detaislist.Add(newlist);





                        }

                    }

                    //As the Above Signal Data Is Getting some New data ,It should be reflected In Main GridData.

                    model.MonthlySalaryDetailsData = detaislist;



                    // The grand total is recomputed by parsing every row's NetAmount string, e.g.
                    // "14200" and "9800.50" give 24000.50; decimal.Parse uses the current culture
                    // and throws on an empty string.
                    decimal TotalNetAmount = model.MonthlySalaryData.Select(a => decimal.Parse(a.NetAmount)).Sum();

                    model.TotalNetAmount = TotalNetAmount;

                    Session["GenaratedPayRollData"] = model;


                    if (model != null)
                    {
                        ViewData["TotalNetAmount"] = model.TotalNetAmount;
                    }
                    else
                    {
                        ViewData["TotalNetAmount"] = 0;
                    }







                }



            }

            catch (Exception ex)
            {

                // Exceptions propagate to the framework, so the client receives an error response
                // instead of the JSON result.
                throw ex;
            }

            // The client reads result, which holds the business layer's reply string.
            return Json(new { result = flag }, JsonRequestBehavior.AllowGet);
        }


        //Desn: This Method is to Save the Verified Pay Roll Details to the Corresponding tables.

        [HttpPost]
        public JsonResult ApprovePayRoll(PayRollGeneration payRoll)
        {


            string flag = "";

            try
            {

                // The creator and role come from session rather than from the posted data,
                // overwriting whatever the client sent.
                payRoll.CreatedBy = Session["Createdby"].ToString();
                payRoll.Roleid = Convert.ToInt32(Session["Roleid"]);


                BusinessLayer.DomainEntities.HR.PayRollGeneration ObjemppayRoll = new BusinessLayer.DomainEntities.HR.PayRollGeneration();
                ObjemppayRoll = Mapper.Map<PayRollGeneration, BusinessLayer.DomainEntities.HR.PayRollGeneration>(payRoll);
                // Approval does not touch the session cache, which keeps showing the pre-approval
                // payroll until the main grid is reloaded.
                flag = _hrBusiness.ApprovePayRoll(ObjemppayRoll);
            }

            catch (Exception ex)
            {

                throw ex;

            }
            return Json(new { result = flag }, JsonRequestBehavior.AllowGet);

        }

        //Description: -This Method takes total sum of all employees netamount values  whenever this view gets loaded.

        public ActionResult ShowTotalNetAmount()
        {
            GenaratedPayRollData model = new GenaratedPayRollData();

            model = (GenaratedPayRollData)Session["GenaratedPayRollData"];

            // This shows the total cached by the main grid or the single-employee update, or 0
            // when nothing has been cached.
            if (model != null)
            {
                ViewData["TotalNetAmount"] = model.TotalNetAmount;
            }
            else
            {

                ViewData["TotalNetAmount"] = 0;
            }






            return PartialView();
        }

        /// <summary>
        /// Filters the cached monthly rows down to one category or cost centre for the employee
        /// grid; any other Type leaves TypeEmpDeatilsData as it was in the cache.
        /// </summary>
        public ActionResult VerifyPayRollGenerationEmpGrid(string Type, string Value)
        {
            GenaratedPayRollData model = new GenaratedPayRollData();
            model = (GenaratedPayRollData)Session["GenaratedPayRollData"];

            if (model.MonthlySalaryData.Count > 0)
            {
                var result = model.MonthlySalaryData;

                //EmployeeCategoryWise
                if (Type == "EmployeeCategory")
                {
                    // CategoryId is compared as a string, so "7" and "07" do not match.
                    model.TypeEmpDeatilsData = result.Where(item => item.CategoryId == Value).ToList();


                }
                else if (Type == "CostCenter")
                {
                    model.TypeEmpDeatilsData = result.Where(item => item.JoiningCostCenter == Value).ToList();
                }
            }

            return PartialView(model);
        }




        #endregion


        #region Update Employee Transfer
        //Description:this is to update employee Transfer details by HR user

        public ActionResult EmployeeTransfer()
        {
            EmployeeTransfer objTransfer = new EmployeeTransfer();
            // Both session values must exist, or ToString throws before the view is built.
            string ROLE = Session["Roleid"].ToString();
            string CREATEDBY = Session["Createdby"].ToString();

            // The target cost centre dropdown starts with only a placeholder whose code is "0";
            // the real entries are loaded later through GetAllEmpCC.
            objTransfer.ToCCCodelist = new List<ToCCCode>()
            {
                 new ToCCCode (){CC_Code="0",CC_Name="Please Select"},

            };


            return View(objTransfer);
        }

        //Description:this is to get the extender for autocomplete for employee search 
        //in   employee Transfer details ,to get employee details by HR user
        [HttpPost]
        public JsonResult GetEmployeeExtender(string Prefix)
        {
            // The typed prefix goes straight to the business layer lookup, and the matching
            // employees are mapped to view models for the autocomplete.
            List<BusinessLayer.DomainEntities.HR.EmployeeRegistration> objeshdetlist = _hrBusiness.GetEmployeeExtender(Prefix);

            List<EmployeeRegistration> objEE = Mapper.Map<List<BusinessLayer.DomainEntities.HR.EmployeeRegistration>, List<EmployeeRegistration>>(objeshdetlist);

            return Json(objEE);

        }
        //Description:this is to get the employee CC Code  for by employee id search ,
        //in   employee Transfer details ,to get employee details by HR user
        [HttpPost]
        public JsonResult GetEmployeeCCCode(string Empid)
        {
            // Returns the employee's cost centre records for the transfer form, mapped to view
            // models.
            List<BusinessLayer.DomainEntities.HR.EmployeeTransfer> objeshdetlist = _hrBusiness.GetEmployeeCCCode(Empid);

            List<EmployeeTransfer> objEE = Mapper.Map<List<BusinessLayer.DomainEntities.HR.EmployeeTransfer>, List<EmployeeTransfer>>(objeshdetlist);

            return Json(objEE);

        }

        //Description:this is to bind dropdoen for to cc.

        [HttpPost]
        public JsonResult GetAllEmpCC(string cc)
        {
            // The cc argument is passed unchanged to the business layer, and the returned codes
            // fill the target cost centre dropdown.
            List<BusinessLayer.DomainEntities.HR.ToCCCode> objeshdetlist = _hrBusiness.GetAllEmpCC(cc);

            List<ToCCCode> objEE = Mapper.Map<List<BusinessLayer.DomainEntities.HR.ToCCCode>, List<ToCCCode>>(objeshdetlist);

            return Json(objEE);

        }

        //Description:this is to save the employee transfer details.

        [HttpPost]
        public JsonResult SaveEmployeeTransferDetails(EmployeeTransfer newDetails)
        {
            string lblMessage = "";
            try
            {
                // The creator is always taken from session, overriding any posted value.
                newDetails.Createdby = Session["Createdby"].ToString();
                BusinessLayer.DomainEntities.HR.EmployeeTransfer employeeTransfer = new BusinessLayer.DomainEntities.HR.EmployeeTransfer();

                employeeTransfer = Mapper.Map<EmployeeTransfer, BusinessLayer.DomainEntities.HR.EmployeeTransfer>(newDetails);

                lblMessage = _hrBusiness.SaveEmployeeTransferDetails(employeeTransfer);


            }
            catch (Exception ex)
            {

                throw ex;
            }

            // The client receives the business layer's message as result.
            return Json(new { result = lblMessage }, JsonRequestBehavior.AllowGet);
        }

        //Description:This is to get view pagw of Employee Transfer.

        public ActionResult VerifyEmployeeTransfer()
        {
            // The view is rendered with no model.
            return View();
        }
        #endregion





    }
}
