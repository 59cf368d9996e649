/*
 * Serves the HR screens for transfer verification, transfer and leave reports, a CMS bank payment
 * spreadsheet, payslips, employee category edits and employee bank records. Most actions call the
 * HR business layer, map its domain entities to view models with AutoMapper, and return a view, a
 * partial view or JSON. Session carries state between requests: "Roleid" and "Createdby" must
 * already be present, ViewCMSReportGrid stores rows under "CMSData" for CMSExportExcel, and
 * ViewPSReportGrid stores the payslip under "PaySlip" for ExportPaySlippdf. Each grid action must
 * therefore run before its export within the same session.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.HR;
using AutoMapper;
using ClosedXML.Excel;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.tool.xml;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Mvc;

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {
        #region EmpTransfer Verification
        /// <summary>
        /// Lists the transfers awaiting verification for the role held in Session["Roleid"]. If
        /// that session entry is missing, calling ToString on null throws NullReferenceException
        /// before the business layer is reached.
        /// </summary>
        public ActionResult VerifyEmployeeTransferGrid()
        {
            List<EmployeeTransfer> lst = new List<EmployeeTransfer>();

            string Roleid = Session["Roleid"].ToString();

            var data = _hrBusiness.VerifyEmployeeTransferGrid(Roleid);

            // Mapping runs only when rows came back, so an empty result renders the view with an
            // empty list instead of a null model.
            if (data.Any())
            {
                lst = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeTransfer>, List<LanroMex.Models.HR.EmployeeTransfer>>(data);
            }

            return View("VerifyEmployeeTransferGrid", lst);
        }

        /// <summary>
        /// Loads the transfer records for one transfer id to show in the detail view. As in the
        /// grid action, an empty result yields an empty list.
        /// </summary>
        public ActionResult VerifyEmployeeTransferView(string Lvid)
        {
            List<EmployeeTransfer> lst = new List<EmployeeTransfer>();

            var data = _hrBusiness.VerifyEmployeeTransferView(Lvid);

            if (data.Any())
            {
                lst = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeTransfer>, List<LanroMex.Models.HR.EmployeeTransfer>>(data);
            }

            return View("VerifyEmployeeTransferView", lst);
        }

        [HttpPost]
        public JsonResult ApproveEmployeeTransfer(string Rowid, string appstatus, string Approvalnote)
        {
            string response = null;

            try
            {
                EmployeeTransfer _ObjHRRules = new EmployeeTransfer();

                string Roleid = Session["Roleid"].ToString();
                string Createdby = Session["Createdby"].ToString();

                _ObjHRRules.lid = Rowid;
                _ObjHRRules.Status = appstatus;
                _ObjHRRules.ReturnNotes = Approvalnote;
                _ObjHRRules.Createdby = Createdby;
                _ObjHRRules.RoleID = Roleid;

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeTransfer mapResult = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeTransfer();

                mapResult = Mapper.Map<LanroMex.Models.HR.EmployeeTransfer, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeTransfer>(_ObjHRRules);

                response = _hrBusiness.ApproveEmployeeTransfer(mapResult);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { JsonResponse = response });
        }

        #endregion

        #region EmployeeTransferReport

        public ActionResult EmployeeTransferReport()
        {
            return View();
        }

        [HttpPost]
        public JsonResult GetEmployeeExtenderReport(string Prefix)
        {
            var reuslt = _hrBusiness.GetEmployeeExtenderReport(Prefix);
            var results = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>, List<LanroMex.Models.HR.EmployeeRegistration>>(reuslt);

            return Json(results);
        }

        /// <summary>
        /// Renders the transfer report rows for one id as a partial view. Any exception from the
        /// business call or from mapping is caught, so the grid renders empty instead of failing.
        /// </summary>
        public ActionResult ViewEmployeeTranferDetailsGrid(string Lvid)
        {
            List<EmployeeTransfer> lst = new List<EmployeeTransfer>();
            try
            {
                var data = _hrBusiness.VerifyEmployeeTransferReportView(Lvid);

                if (data.Any())
                {
                    lst = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeTransfer>, List<LanroMex.Models.HR.EmployeeTransfer>>(data);
                }
            }
            catch (Exception ex)
            {

            }

            return PartialView("ViewEmployeeTranferDetailsGrid", lst);
        }

        #endregion

        #region Leave Report
        public ActionResult LeaveReport()
        {
            return View();
        }

        /// <summary>
        /// The date strings are passed to the business layer without parsing here. If the call or
        /// the mapping throws, the partial view still renders, with an empty list.
        /// </summary>
        public ActionResult ViewLeaveReportGrid(string FromDate, string ToDate)
        {
            List<LeaveApplication> lstLeaveReport = new List<LeaveApplication>();

            try
            {
                var reportGridData = _hrBusiness.ViewLeaveReportGrid(FromDate, ToDate);
                if (reportGridData.Any())
                {
                    lstLeaveReport = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication>, List<LanroMex.Models.HR.LeaveApplication>>(reportGridData);
                }
            }
            catch (Exception ex)
            {

            }

            return PartialView("LeaveReportGrid", lstLeaveReport);
        }

        #endregion

        #region CMS
        /// <summary>
        /// Builds the month and year selectors for the CMS screen. The year list holds a single
        /// entry, the current year, used as both display text and value.
        /// </summary>
        public ActionResult CMSPaymentFormat()
        {
            CMSPaymentFormat result = new CMSPaymentFormat();
            List<Years> yrsList = new List<Years>();
            int currentyear1 = DateTime.Now.Year;
            string year = Convert.ToString(currentyear1);
            Years yrs = new Years
            {
                Year = year,
                YearValue = year
            };
            yrsList.Add(yrs);
            int monthId = DateTime.Now.Month;

            result.yearlst = yrsList;

            List<CMSMonth> mnts = new List<CMSMonth>();
            CMSMonth _objmnts;
            // For twelve-month calendars the culture's MonthNames array has 13 entries, the last
            // of which is an empty string.
            string[] results = DateTimeFormatInfo.CurrentInfo.MonthNames;
            for (int i = 0; i < results.Length; i++)
            {
                _objmnts = new CMSMonth();
                int month = i + 1;
                // Drops the empty thirteenth entry, so a Gregorian culture yields twelve month
                // names in calendar order.
                if (results[i] != "" && results[i] != null)
                {
                    _objmnts.name = results[i].ToString();
                    mnts.Add(_objmnts);
                }
            }
            result.monthlst = mnts;
            return PartialView(result);
        }

        /// <summary>
        /// Fetches CMS payment data for the chosen month and year and maps it to the view model.
        /// The row list is cached in Session["CMSData"] for the Excel export, and the month and
        /// year are written back onto the model so the grid can show them.
        /// </summary>
        public ActionResult ViewCMSReportGrid(string Month, string Year)
        {
            CMSPaymentFormat response = new CMSPaymentFormat();

            var result = _hrBusiness.GetCMSReportData(Month, Year);

            response = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CMSPaymentFormat, CMSPaymentFormat>(result);

            Session["CMSData"] = response.CMSReportData;
            response.EffectiveMonth = Month;
            response.Year = Year;

            return PartialView("ViewCMSReportGrid", response);
        }

        [HttpPost]
        public JsonResult CMSExportExcel()
        {
            using (XLWorkbook wb = new XLWorkbook())
            {
                List<CMSReportDetails> Empdata = (List<CMSReportDetails>)Session["CMSData"];
                DataTable dt = ToCMSDataTable(Empdata);
                // ClosedXML adds the DataTable as a new worksheet, and the column names become its
                // header row.
                wb.Worksheets.Add(dt);

                using (MemoryStream stream = new MemoryStream())
                {
                    wb.SaveAs(stream);

                    // The file bytes are wrapped in a FileContentResult and serialized through
                    // Json, so the client receives the file content inside a JSON payload rather
                    // than as a direct download. DenyGet limits this to POST requests.
                    FileContentResult contentResult = File(stream.ToArray(), @"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Grid.xlsx");
                    return Json(contentResult, JsonRequestBehavior.DenyGet);
                }
            }
        }
        /// <summary>
        /// Turns items into a DataTable with 21 fixed bank-format headers, filling each row by
        /// position from the public instance properties of T. Property i goes into column i, so the
        /// first 21 properties must come back from GetProperties in column order. T must also have
        /// exactly 21 such properties: fewer makes Props[20] throw IndexOutOfRangeException, and
        /// more makes Rows.Add throw because the value array is longer than the column list.
        /// </summary>
        public DataTable ToCMSDataTable<T>(List<T> items)
        {
            //Create a new DataTable.
            DataTable dt = new DataTable(typeof(T).Name);

            //Get all the properties.
            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            // These headers are the exact text shown in the exported sheet. Columns added by name
            // only are string-typed, so every property value is stored as text.
            dt.Columns.Add("Debit A/c No");
            dt.Columns.Add("Beneficiary a/c No");
            dt.Columns.Add("Beneficiary Name");
            dt.Columns.Add("Amount");
            dt.Columns.Add("Payment Mode (I=FT, N=NEFT, R=RTGS)");
            dt.Columns.Add("Date(DD-MMM-YYYY)");
            dt.Columns.Add("IFSC");
            dt.Columns.Add("Payable Location");
            dt.Columns.Add("Print Location");
            dt.Columns.Add("Beneficiary Mobile");
            dt.Columns.Add("Beneficiary Email");
            dt.Columns.Add("Beneficiary Address 1");
            dt.Columns.Add("Beneficiary Address 2");
            dt.Columns.Add("Beneficiary Address 3");
            dt.Columns.Add("Beneficiary Address 4");
            dt.Columns.Add("Additional details 1");
            dt.Columns.Add("Additional details 2");
            dt.Columns.Add("Additional details 3");
            dt.Columns.Add("Additional details 4");
            dt.Columns.Add("Additional details 5");
            dt.Columns.Add("Remarks");

            //Create the DataRow.
            foreach (T item in items)
            {
                //Populate the DataRow.
                var values = new object[Props.Length];
                // Copies each property value by index into the slot of the matching column;
                // Props[0] feeds "Debit A/c No" and Props[20] feeds "Remarks".
                values[0] = Props[0].GetValue(item, null);
                values[1] = Props[1].GetValue(item, null);
                values[2] = Props[2].GetValue(item, null);
                values[3] = Props[3].GetValue(item, null);
                values[4] = Props[4].GetValue(item, null);
                values[5] = Props[5].GetValue(item, null);
                values[6] = Props[6].GetValue(item, null);
                values[7] = Props[7].GetValue(item, null);
                values[8] = Props[8].GetValue(item, null);
                values[9] = Props[9].GetValue(item, null);
                values[10] = Props[10].GetValue(item, null);
                values[11] = Props[11].GetValue(item, null);
                values[12] = Props[12].GetValue(item, null);
                values[13] = Props[13].GetValue(item, null);
                values[14] = Props[14].GetValue(item, null);
                values[15] = Props[15].GetValue(item, null);
                values[16] = Props[16].GetValue(item, null);
                values[17] = Props[17].GetValue(item, null);
                values[18] = Props[18].GetValue(item, null);
                values[19] = Props[19].GetValue(item, null);
                values[20] = Props[20].GetValue(item, null);

                // Rows.Add accepts the array only when its length does not exceed the 21 columns,
                // which is why T's property count matters.
                dt.Rows.Add(values);
            }

            return dt;
        }

        
        #endregion

        #region Extend Leave

        [HttpPost]
        public JsonResult GetCreditedPortionForLeave(int Leavetypeid, int Categoryid)
        {
            var results = _hrBusiness.GetCreditedPortionForLeave(Leavetypeid, Categoryid);

            return Json(results);
        }

        #endregion

        #region PaySlip
        /// <summary>
        /// Builds the payslip month and year selectors the same way as CMSPaymentFormat: only the
        /// current year, plus the culture's non-empty month names.
        /// </summary>
        public ActionResult PaySlipGeneration()
        {
            PaySlipGeneration result = new PaySlipGeneration();
            List<Years> yrsList = new List<Years>();
            int currentyear1 = DateTime.Now.Year;
            string year = Convert.ToString(currentyear1);
            Years yrs = new Years
            {
                Year = year,
                YearValue = year
            };
            yrsList.Add(yrs);
            int monthId = DateTime.Now.Month;

            result.yearlst = yrsList;

            List<PSMonth> mnts = new List<PSMonth>();
            PSMonth _objmnts;
            string[] results = DateTimeFormatInfo.CurrentInfo.MonthNames;
            for (int i = 0; i < results.Length; i++)
            {
                _objmnts = new PSMonth();
                int month = i + 1;
                if (results[i] != "" && results[i] != null)
                {
                    _objmnts.name = results[i].ToString();
                    mnts.Add(_objmnts);
                }
            }
            result.monthlst = mnts;
            return PartialView(result);
        }

        /// <summary>
        /// Builds one employee's payslip for a month and year. It totals earnings and deductions,
        /// pairs them into side-by-side rows, and caches the whole model in Session["PaySlip"] for
        /// the PDF export.
        /// </summary>
        public ActionResult ViewPSReportGrid(string Month, string Year, string EmpUID)
        {
            PaySlipGeneration response = new PaySlipGeneration();

            var result = _hrBusiness.GetPSReportData(Month, Year, EmpUID);

            response = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PaySlipGeneration, PaySlipGeneration>(result);

            // The raw report section is also kept separately under Session["PaySlipData"].
            Session["PaySlipData"] = response.PSReportData;
            response.EffectiveMonth = Month;
            response.Year = Year;

            // Totals come from summing each list, and an empty list sums to 0. Example: earnings
            // of 20000 and 5000 against one deduction of 1800 give Gross 25000, Deduction 1800 and
            // Net 23200.
            decimal Gross = response.PSEarningData.Sum(x => x.Amount);
            decimal Deduction = response.PSDeducationData.Sum(x => x.Amount);
            decimal Net = Gross - Deduction;

            response.NetAmount = Net;
            response.Gross = Gross;
            response.Deduction = Deduction;

            // FinalData lays the payslip out as two columns: row i holds earning i beside
            // deduction i. The longer list decides the row count, and the shorter side is left
            // unset in the extra rows.
            List<FinalDeatils> FinalData = new List<FinalDeatils>();

            int eCnt = response.PSEarningData.Count;
            int eDCnt = response.PSDeducationData.Count;

            // More earnings than deductions. Example: 3 earnings and 1 deduction give 3 rows, with
            // a deduction filled only in row 0.
            if (eCnt > eDCnt)
            {
                for (int i = 0; i < eCnt; i++)
                {
                    FinalDeatils fd = new FinalDeatils();
                    var earningdata = response.PSEarningData[i];
                    fd.EarningName = earningdata.Name;
                    fd.EarningAmount = Convert.ToDecimal(earningdata.Amount);
                    // The index check stops reading past the end of the shorter deduction list.
                    if (i < eDCnt)
                    {
                        var ddata = response.PSDeducationData[i];
                        fd.DeductionName = ddata.Name;
                        fd.DeductionAmount = Convert.ToDecimal(ddata.Amount);
                    }
                    FinalData.Add(fd);
                }
            }
            else if (eCnt < eDCnt)
            {
                for (int i = 0; i < eDCnt; i++)
                {
                    FinalDeatils fd = new FinalDeatils();
                    var dedata = response.PSDeducationData[i];
                    fd.DeductionName = dedata.Name;
                    fd.DeductionAmount = Convert.ToDecimal(dedata.Amount);
                    if (i < eCnt)
                    {
                        var ddata = response.PSEarningData[i];
                        fd.EarningName = ddata.Name;
                        fd.EarningAmount = Convert.ToDecimal(ddata.Amount);
                    }
                    FinalData.Add(fd);
                }
            }
            else
            {
                // Equal counts, so both sides are filled on every row. When both lists are empty,
                // no rows are produced.
                for (int i = 0; i < eDCnt; i++)
                {
                    FinalDeatils fd = new FinalDeatils();
                    var dedata = response.PSDeducationData[i];
                    fd.DeductionName = dedata.Name;
                    fd.DeductionAmount = Convert.ToDecimal(dedata.Amount);
                    var ddata = response.PSEarningData[i];
                    fd.EarningName = ddata.Name;
                    fd.EarningAmount = Convert.ToDecimal(ddata.Amount);
                    FinalData.Add(fd);
                }
            }



            response.FinalData = FinalData;
            // ExportPaySlippdf reads this entry, so the PDF always reflects the last payslip
            // viewed in this session.
            Session["PaySlip"] = response;


            return PartialView("PaySlipView", response);
        }
        #endregion 

        #region RoleAssignment

        [HttpPost]
        public JsonResult GetReportToEmpForDirectEmp(int CategoryId)
        {
            ReporttoEmpData response = new ReporttoEmpData();

            var Result = _hrBusiness.CheckReportToForFirstUser();
            response.Status = Result;

            return Json(response);
        }

        [HttpPost]
        public JsonResult GetSalaryHeadsForCategoryUpdate(EmployeeRegistration EmpData)
        {
            var data = _hrBusiness.GetSalaryHeadsForCategory(EmpData.CategoryId, EmpData.JoiningCostCenter);

            var results = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpSalaryRuleData, LanroMex.Models.HR.EmpSalaryRuleData>(data);

            return Json(results);
        }
        [HttpPost]
        public JsonResult UpdateEmpCategory(EmpCategorys CategoryData)
        {
            string response = "";

            try
            {
                HRRules _ObjHRRules = new HRRules();

                _ObjHRRules.EmpCategorysData = CategoryData;
                _ObjHRRules.EmpCategorysData.RoleId = Convert.ToInt32(Session["Roleid"].ToString());
                _ObjHRRules.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules mapResult = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();

                mapResult = Mapper.Map<LanroMex.Models.HR.HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(_ObjHRRules);

                response = _hrBusiness.UpdateEmpCategory(mapResult);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { JsonResponse = response });
        }
        /// <summary>
        /// Loads every category and copies the fields of the one whose id matches into the edit
        /// model. If none match, the fields keep their defaults; if several match, the last one
        /// wins.
        /// </summary>
        public ActionResult EditEmployeeCategory(int CategoryId)
        {
            EmpCategorys _objUnitLst = new EmpCategorys();
            List<EmpCategorys> CategoryList1 = new List<EmpCategorys>();
            var results = _hrBusiness.GetAllEmpCategories();
            CategoryList1 = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(results);
            if (CategoryList1.Count > 0)
            {
                // The filter runs on the domain results, while the mapped list is kept for the
                // report-to dropdown.
                var selectlst = results.Where(s => s.CategoryId == CategoryId).Select(s => new { s.CategoryName, s.ReportToId, s.ReportTo, s.CategoryCode, s.CategoryId }).ToList();
                foreach (var s in selectlst)
                {
                    _objUnitLst.CategoryName = s.CategoryName;
                    _objUnitLst.ReportToId = s.ReportToId;
                    _objUnitLst.ReportTo = s.ReportTo;
                    _objUnitLst.CategoryCode = s.CategoryCode;
                    _objUnitLst.CategoryId = s.CategoryId;
                }
                // The list of candidate parent categories is attached only when the category
                // reports to another one, that is, when ReportToId is non-zero.
                if (_objUnitLst.ReportToId != 0)
                {
                    _objUnitLst.EmpReportToCategorysList = CategoryList1;
                }

            }
            return View(_objUnitLst);
        }

        /// <summary>
        /// Renders the PF/ESI rule history as a partial grid of mapped records.
        /// </summary>
        public ActionResult PFESIHistoryGrid()
        {
            var data = _hrBusiness.GetPFESIHistory();
            var result = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.PFESIRules>, List<LanroMex.Models.HR.PFESIRules>>(data);
            return PartialView(result);
        }

        #endregion

        #region HR

        #region Bank Details
        /// <summary>
        /// Returns a blank bank form, so the partial view binds to an empty model instead of null.
        /// </summary>
        public ActionResult AddEmployeeBank()
        {
            EmployeeBanks empBank = new EmployeeBanks();
            return PartialView(empBank);
        }

        [HttpPost]
        public JsonResult SaveEmployeeBank(EmployeeBanks bank)
        {
            string response = null;

            try
            {
                bank.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeBanks mapResult = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeBanks();

                mapResult = Mapper.Map<LanroMex.Models.HR.EmployeeBanks, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeBanks>(bank);

                response = _hrBusiness.SaveEmployeeBank(mapResult);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { JsonResponse = response });
        }

        [HttpPost]
        public JsonResult BindAllEmployeeBanks()
        {
            var reuslt = _hrBusiness.GetEmployeeBanks();
            var results = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(reuslt);

            return Json(results);
        }

        public ActionResult EmpBankGrid()
        {
            var reuslt = _hrBusiness.GetEmployeeBanks();
            var Bankde = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(reuslt);
            return PartialView(Bankde);
        }

        #endregion

       

        #region Download
        [HttpPost]
        public JsonResult ExportPaySlippdf(string NetInWords)
        {
            PaySlipGeneration empData = (PaySlipGeneration)Session["PaySlip"];
            PaySlipGeneration empData1 = (PaySlipGeneration)Session["PaySlip"];
            string month = empData.EffectiveMonth;
            string year = empData.Year;
            string username = Session["Createdby"].ToString();
            // The employee's date-of-birth string, exactly as stored, becomes the password for the
            // encrypted file.
            string EmpDOB = empData.PSReportData.EmpDOB;


            FileContentResult contentResult ;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                StringReader sr = new StringReader(ConvertDataTableToStringPaySlip(empData, username, month, year, NetInWords));

                // A4 page with 10-point left, right and top margins and no bottom margin.
                Document document = new Document(PageSize.A4, 10f, 10f, 10f, 0f);
                iTextSharp.text.pdf.PdfWriter writer = PdfWriter.GetInstance(document, memoryStream);
                document.Open();

                XMLWorkerHelper.GetInstance().ParseXHtml(writer, document, sr);

                // Closing the document makes the writer finish the PDF in memoryStream, so the
                // bytes read on the next line form a complete file.
                document.Close();
                byte[] bytes = memoryStream.ToArray();

                using (MemoryStream msStart = new MemoryStream(bytes))
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        PdfReader pdfReader = new PdfReader(msStart);

                        // The unencrypted PDF is re-read and written out with 128-bit encryption,
                        // using the date-of-birth string as both the user and the owner password.
                        // The only permission granted is screen-reader access.
                        PdfEncryptor.Encrypt(pdfReader, ms, true, EmpDOB, EmpDOB, PdfWriter.ALLOW_SCREENREADERS);

                        bytes = ms.ToArray();
                    }
                }

                // The encrypted bytes are named ExportData.pdf and, like the Excel export,
                // returned inside a JSON payload.
                contentResult = File(bytes, "application/pdf", "ExportData.pdf");
            }

            return Json(contentResult, JsonRequestBehavior.DenyGet);

        }



        /// <summary>
        /// Returns as a string the markup that PaySlipInPDF builds from the payslip, user name,
        /// month, year and amount in words, ready for XMLWorker to parse. The empty StringBuilder
        /// created first is replaced by the one PaySlipInPDF returns.
        /// </summary>
        public string ConvertDataTableToStringPaySlip(PaySlipGeneration data, string Username, string Month, string Year, string NetInWords)
        {
            StringBuilder s = new StringBuilder();
            s = PaySlipInPDF(data, Username, Month, Year, NetInWords);
            return s.ToString();
        }
        #endregion

        #endregion
    }
}
