/*
 * Serves the HR screens for attendance capture and verification, attendance reports, leave
 * applications and their approval, long-term and salary advance requests, and a few lookups for
 * salary heads and states. Most actions follow one pattern: read the inputs, and for writes stamp
 * the session's Createdby (often also Roleid) onto the posted model. They then map the web model
 * to a business-layer entity with AutoMapper, call the shared _hrBusiness object, and map the
 * result back for a view, a partial view or JSON. Save and approve posts wrap the business layer's
 * reply string as { Data = ... } in the JSON. Two view actions turn an approval note, separated by
 * pipes and colons, into a list of role, user and note entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroLocalApplication.BusinessLayer.DomainEntities.HR;
using LanroMex.Models.HR;
using AutoMapper;
using Newtonsoft.Json;

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {

        /// <summary>
        /// Returns the salary rule data for one category within one cost centre as JSON; the
        /// business result is mapped to the web model before serializing, so only the web model's
        /// properties reach the client.
        /// </summary>
        [HttpPost]
        public JsonResult GetSalaryHeadsForCategory(int CategoryId, string CCCode)
        {
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpSalaryRuleData CategoriesMemberModelData = _hrBusiness.GetSalaryHeadsForCategory(CategoryId, CCCode);
            LanroMex.Models.HR.EmpSalaryRuleData Result = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpSalaryRuleData, LanroMex.Models.HR.EmpSalaryRuleData>(CategoriesMemberModelData);

            return Json(Result);
        }

        #region ATTENDANCE CAPTURING

        /// <summary>
        /// Opens the attendance capture page with only the cost centre list filled; employee rows
        /// come from StaffAttendanceGrid or GetCCEmployeeDataForDate, which take the cost centre
        /// and date.
        /// </summary>
        public ActionResult StaffAttendance()
        {
            Models.HR.Attendance Attendance = new Models.HR.Attendance();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> ccList = _hrBusiness.GetAllEmpCostCenters();
            Attendance.CCList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(ccList);
            return View(Attendance);
        }

        [HttpPost]
        public JsonResult GetCCHolidays(string CCCode)
        {
            // Holiday rules for one cost centre, mapped and returned as JSON.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CCHolidayRuleData CCHolidayruleData = _hrBusiness.GetCCHolidays(CCCode);
            LanroMex.Models.HR.CCHolidayRuleData Result = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CCHolidayRuleData, LanroMex.Models.HR.CCHolidayRuleData>(CCHolidayruleData);

            return Json(Result);
        }

        [HttpPost]
        public JsonResult GetCCEmployeeDataForDate(string CCCode, string Date)
        {
            // Same business call and mapping as StaffAttendanceGrid, but the rows go out as JSON
            // data instead of rendered HTML; Date is passed through as text, so its format is
            // whatever the business layer accepts.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CCEmployeeslist> CCEmployeeslist = _hrBusiness.GetCCEmpDataForAttendance(CCCode, Date);
            List<LanroMex.Models.HR.CCEmployeeslist> Result = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CCEmployeeslist>, List<LanroMex.Models.HR.CCEmployeeslist>>(CCEmployeeslist);

            return Json(Result);
        }

        public ActionResult StaffAttendanceGrid(string CCCode, string Date)
        {

            // Starts as an empty list so the partial view always gets a non-null model; when the
            // business layer returns no rows the mapping is skipped and the grid renders empty.
            List<LanroMex.Models.HR.CCEmployeeslist> CCEmpdata = new List<Models.HR.CCEmployeeslist>();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CCEmployeeslist> CCEmployeelist = _hrBusiness.GetCCEmpDataForAttendance(CCCode, Date);

            if (CCEmployeelist.Any())
            {
                CCEmpdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CCEmployeeslist>, List<LanroMex.Models.HR.CCEmployeeslist>>(CCEmployeelist);
            }

            return PartialView(CCEmpdata);
        }

        [HttpPost]
        public JsonResult SaveStaffAttendance(Models.HR.Attendance attendance)
        {
            string data = "";

            try
            {
                // Role and creator come from the session, replacing whatever the client posted in
                // these fields; Roleid must be present and numeric, since ToString on a missing
                // value or ToInt32 on non-numeric text throws.
                attendance.RoleId =Convert.ToInt32(Session["Roleid"].ToString());
                attendance.Createdby = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance Attendance = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance();
                Attendance = Mapper.Map<LanroMex.Models.HR.Attendance, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance>(attendance);

                // The business layer's reply string is returned as the Data member of the JSON
                // result.
                data = _hrBusiness.SaveStaffAttendance(Attendance);

            }
            catch (Exception ex)
            {
                // Any exception is rethrown, so on failure no JSON reply is produced and MVC's
                // error handling takes over.
                throw ex;
            }

            return Json(new { Data = data }, JsonRequestBehavior.AllowGet);

        }

        public ActionResult VerifyStaffAttendance()
        {
            return View();
        }

        public ActionResult VerifyStaffAttendanceGrid()
        {
            // The verification list is chosen by the session role id alone; nothing from the
            // request affects it.
            int RoleId = Convert.ToInt32(Session["Roleid"].ToString());

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance> att = _hrBusiness.GetVerificationAttendance(RoleId);
            List<Models.HR.Attendance> result = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance>, List<Models.HR.Attendance>>(att);

            return PartialView(result);
        }

        public ActionResult VerifyStaffAttendanceView(string TransNo)
        {
            Models.HR.Attendance attendancedetails = new Models.HR.Attendance();

            // Loads one attendance transaction by its number and maps it for the view.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance attendance = _hrBusiness.GetAttendancebyTransactionNo(TransNo);
            attendancedetails = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance, Models.HR.Attendance>(attendance);

            List<Models.HR.ApprovedFlow> Appflow = new List<Models.HR.ApprovedFlow>();
            // ApprovalNote holds the approval trail as segments separated by '|', each of the form
            // role:user:note; for example "R1:u1:ok|R2:u2:checked|" yields two ApprovedFlow
            // entries, and the empty segment after the trailing bar is skipped. ApprovalNote must
            // not be null here, since Split on null throws.
            string ApprovalNote = attendancedetails.ApprovalNote;

            string[] Appflow1 = ApprovalNote.Split('|');
            foreach (string str in Appflow1)
            {
                if (str != "")
                {
                    Models.HR.ApprovedFlow Ap = new Models.HR.ApprovedFlow();

                    // Each segment needs at least two colons or reading first[2] throws; text
                    // after a third colon is dropped, because only the first three parts are read.
                    string[] first = str.Split(':');
                    Ap.Role = first[0];
                    Ap.Username = first[1];
                    Ap.Note = first[2];

                    Appflow.Add(Ap);
                }
            }

            attendancedetails.ApprovedFlowData = Appflow;

            return PartialView(attendancedetails);
        }

        [HttpPost]
        public JsonResult ApproveStaffAttendance(Models.HR.Attendance attendance)
        {
            string data = "";
            try
            {
                attendance.Createdby = Session["Createdby"].ToString();
                // Convert.ToInt32 is applied to the session object directly here, so a missing
                // Roleid becomes 0 instead of throwing, unlike the save action.
                attendance.RoleId = Convert.ToInt32(Session["Roleid"]);

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance Attendance = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance();
                Attendance = Mapper.Map<LanroMex.Models.HR.Attendance, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Attendance>(attendance);

                data = _hrBusiness.ApproveStaffAttendance(Attendance);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Data = data }, JsonRequestBehavior.AllowGet);

        }
        #endregion

        #region "Attendance Report"
        public ActionResult StaffAttendenceView()
        {
            Models.HR.AttendenceReport AttendenceReport = new Models.HR.AttendenceReport();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> ccList = _hrBusiness.GetAllEmpCostCenters();
            AttendenceReport.CCList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(ccList);
            // Two fixed report filters: TypeValue holds the code and TypeName the label shown in
            // the list.
            AttendenceReport.AttendanceReportypeList = new List<Models.HR.AttendanceReportype>() { new Models.HR.AttendanceReportype() { TypeValue = "CCCode", TypeName = "CostCenter" }, new Models.HR.AttendanceReportype() { TypeValue = "ID", TypeName = "EmployeeID" } };

            List<LanroMex.Models.Years> iYrList = new List<LanroMex.Models.Years>();
            // Year choices are the previous and current calendar year from the server clock: in
            // year Y the list is Y-1 then Y, with the same text as label and value.
            int cur_yr = DateTime.Now.Year - 1;
            int cur_yr1 = DateTime.Now.Year;

            var yr1 = new LanroMex.Models.Years { Year = cur_yr.ToString(), YearValue = cur_yr.ToString() };
            iYrList.Add(yr1);
            var yr = new LanroMex.Models.Years { Year = cur_yr1.ToString(), YearValue = cur_yr1.ToString() };
            iYrList.Add(yr);

            int curr_mnth = DateTime.Now.Month;
            AttendenceReport.yearlst = iYrList;

            List<Models.HR.payrolemonth> iMnthList = new List<Models.HR.payrolemonth>();

            // MonthNames comes from the current thread culture, so names follow the server's
            // culture setting; for the Gregorian calendar the array has 13 entries with an empty
            // last one, so the month list ends with a blank entry. Only the name is stored on each
            // entry, so list position is the sole link to the month number.
            string[] monthNames = System.Globalization.DateTimeFormatInfo.CurrentInfo.MonthNames;
            for (int i = 0; i < monthNames.Length; i++)
            {
                Models.HR.payrolemonth mnth = new Models.HR.payrolemonth();
                int month = i + 1;
                mnth.name = monthNames[i].ToString();
                iMnthList.Add(mnth);
            }

            AttendenceReport.monthlst = iMnthList;
            return View(AttendenceReport);
        }
        [HttpPost]
        public JsonResult GetEmployeesForAttendanceReport(string Prefix, string PrefixType)
        {
            // Prefix and PrefixType are passed unchanged to the business layer, and the mapped
            // employees are returned as JSON.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration> employees = _hrBusiness.GetEmployeesForAttendanceReport(Prefix, PrefixType);
            List<LanroMex.Models.HR.EmployeeRegistration> Result = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>, List<LanroMex.Models.HR.EmployeeRegistration>>(employees);
            return Json(Result);
        }
        public ActionResult GetEmployeesReportData(string TypeValue, string FromDate, string ToDate, string ReportType)
        {
            DataTable dtt = new DataTable();
            DataTable dt = new DataTable();
            List<object> result = new List<object>();

            // The business layer returns untyped row objects, so the controller cannot bind them
            // to a fixed model.
            result = _hrBusiness.GetAttendanceData(TypeValue, FromDate, ToDate, ReportType);

            // Serializing the rows to JSON and reading them back as a DataTable lets the grid view
            // render columns without knowing the row type; Json.NET builds the columns from the
            // rows' property names, and an empty result gives a table with no rows.
            string sqldt = JsonConvert.SerializeObject(result);
            dt = (DataTable)JsonConvert.DeserializeObject(sqldt, (typeof(DataTable)));

            return PartialView("StaffAttendenceViewGrid", dt);
        }
        #endregion



        #region "Leave Application"

        public ActionResult LeaveApplication()
        {

            Models.HR.LeaveApplication leaveap = new Models.HR.LeaveApplication();
            string roleid = Session["Roleid"].ToString();
            string createdby = Session["Createdby"].ToString();
            // The leave type list depends only on the session's Createdby value.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpLeaveTypes> elt = _hrBusiness.GetLeaveTypes(createdby);
            List<Models.HR.EmpLeaveTypes> ltypes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpLeaveTypes>, List<Models.HR.EmpLeaveTypes>>(elt);
            leaveap.EmpLeaveTypeList = ltypes;
            return View(leaveap);
        }

        [HttpPost]
        public JsonResult GetLeaveCount(string LeaveType)
        {
            // Counts are always for the session user, taken from Createdby, never for an employee
            // id supplied by the request.
            string empid = Session["Createdby"].ToString();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication> LeaveCount = _hrBusiness.GetLeaveCount(LeaveType, empid);

            List<Models.HR.LeaveApplication> docTypeResult = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication>, List<Models.HR.LeaveApplication>>(LeaveCount);

            return Json(docTypeResult);
        }
        [HttpPost]
        public JsonResult SaveLeaveDetails(Models.HR.LeaveApplication newDetails)
        {
            string data = "";
            try
            {
                // The creator is taken from the session, overriding any posted value, before the
                // model is mapped.
                newDetails.Createdby = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication newAttendanceDetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication();
                newAttendanceDetails = Mapper.Map<LanroMex.Models.HR.LeaveApplication, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication>(newDetails);

                data = _hrBusiness.SaveLeavedetails(newAttendanceDetails);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Data = data }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Verify Leave Application
        public ActionResult VerifyLeaveApplication()
        {

            return View();
        }
        public ActionResult VerifyLeaveApplicationGrid()
        {
            List<Models.HR.LeaveApplication> tdata = new List<Models.HR.LeaveApplication>();
            string roleid = Session["Roleid"].ToString();

            // The role id is passed as a string here, while the attendance verification grid
            // converts it to an int first.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication> data = _hrBusiness.GetVerificationLeaveApplicationDetails(roleid);

            if (data.Any())
            {
                tdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication>, List<Models.HR.LeaveApplication>>(data);
            }
            // An empty business list skips the mapping and still hands the view an empty, non-null
            // model.
            return View("VerifyLeaveApplicationGrid", tdata);
        }
        public ActionResult VerifyLeaveApplicationView(string Lvid)
        {
            List<Models.HR.LeaveApplication> LVModelList = new List<Models.HR.LeaveApplication>();
            // A single leave id yields a list, which the view renders whole; an empty result
            // leaves the model as an empty list.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication> lvlist = _hrBusiness.VerifyLeaveApplicationView(Lvid);

            if (lvlist.Any())
            {
                LVModelList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication>, List<Models.HR.LeaveApplication>>(lvlist);
            }
            return View("VerifyLeaveApplicationView", LVModelList);
        }
        [HttpPost]
        public JsonResult ApproveLeaveApplication(string Rowid, string appstatus)
        {
            string data = null;
            try
            {
                // Builds a fresh model holding only the row id, the chosen status and the session
                // creator, so every other leave field reaches the business layer unset.
                Models.HR.LeaveApplication leaveap = new Models.HR.LeaveApplication();
                string roleid = Session["Roleid"].ToString();
                string createdby = Session["Createdby"].ToString();
                leaveap.lid = Rowid;
                leaveap.Status = appstatus;
                leaveap.Createdby = createdby;

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication newlvDetails = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication();
                newlvDetails = Mapper.Map<LanroMex.Models.HR.LeaveApplication, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveApplication>(leaveap);
                data = _hrBusiness.Verifyleaveapplication(newlvDetails);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { Data = data }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region "LTA"
        public ActionResult LongTermAdvanceEmpRequest()
        {
            Models.HR.LongTermAdvance LongTermAdvance = new Models.HR.LongTermAdvance();
            // Instalment choices are fixed at one to ten months.
            LongTermAdvance.NoofInstallMentslst = new List<Models.HR.InstallMents>() { new Models.HR.InstallMents() { NoofMonths = 1 }, new Models.HR.InstallMents() { NoofMonths = 2 },
                new Models.HR.InstallMents() { NoofMonths = 3 },new Models.HR.InstallMents() { NoofMonths = 4 },new Models.HR.InstallMents() { NoofMonths = 5 },
                new Models.HR.InstallMents() { NoofMonths = 6 },new Models.HR.InstallMents() { NoofMonths = 7 },new Models.HR.InstallMents() { NoofMonths = 8 },
                new Models.HR.InstallMents() { NoofMonths = 9 },new Models.HR.InstallMents() { NoofMonths = 10 },
            };

            // Advance types are fixed to two entries: the code is in TypeValue and the label in
            // Type.
            LongTermAdvance.AdvanceTypelist = new List<Models.HR.AdvanceLoanType>() { new Models.HR.AdvanceLoanType() { TypeValue = "LTA", Type = "LongTerm Advance" }, new Models.HR.AdvanceLoanType() { TypeValue = "SA", Type = "Salary Advance" } };
            return View(LongTermAdvance);
        }
        [HttpPost]
        public JsonResult SaveEmployeeLTARequest(Models.HR.LongTermAdvance advance)
        {
            string data = "";
            try
            {
                // The requesting employee is stamped from the session, so a posted Createdby is
                // ignored.
                advance.Createdby = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance LongTermAdvance = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance();
                LongTermAdvance = Mapper.Map<LanroMex.Models.HR.LongTermAdvance, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance>(advance);

                data = _hrBusiness.SaveEmployeeLTARequest(LongTermAdvance);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Data = data }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult LongTermAdvanceReportToMgrRequest()
        {
            return View();
        }

        public ActionResult LongTermAdvanceReportToMgrRequestGrid()
        {
            List<Models.HR.LongTermAdvance> tdata = new List<Models.HR.LongTermAdvance>();
            string CreatedBy = Session["Createdby"].ToString();
            // The list is keyed by the session's Createdby value alone.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance> data = _hrBusiness.LTARequestDataForManager(CreatedBy);
            tdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance>, List<Models.HR.LongTermAdvance>>(data);
            return PartialView(tdata);
        }
        public ActionResult LongTermAdvanceRequestView(Models.HR.LongTermAdvance advance)
        {
            // The posted model supplies only the employee id, transaction reference and advance
            // type; Details is then replaced entirely by the record loaded with those keys, so
            // other posted fields are discarded.
            Models.HR.LongTermAdvance Details = advance;

            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance DetailsBL = _hrBusiness.LTARequestData(advance.EmployeeID, advance.TransactionRefNo, advance.AdvanceType);
            Details = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance, LanroMex.Models.HR.LongTermAdvance>(DetailsBL);
            
            // PaymentRequestDate arrives as text and is reformatted to dd-MMM-yyyy; DateTime.Parse
            // uses the current culture and throws on text it cannot read, and a null date is left
            // unchanged.
            string date = (Details.PaymentRequestDate);
            if (date != null)
            {
                string reqDate = DateTime.Parse(date).ToString("dd-MMM-yyyy");
                Details.PaymentRequestDate = reqDate;
            }

            return PartialView(Details);
        }

        [HttpPost]
        public JsonResult SaveReportToMgrLTARequest(Models.HR.LongTermAdvance advance)
        {
            string data = "";
            try
            {
                // The creator is stamped from the session before mapping, as in the employee's own
                // request.
                advance.Createdby = Session["Createdby"].ToString();
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance LongTermAdvance = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance();
                LongTermAdvance = Mapper.Map<LanroMex.Models.HR.LongTermAdvance, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance>(advance);
                data = _hrBusiness.SaveReportToMgrLTARequest(LongTermAdvance);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Data = data }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult LongTermAdvanceVerification()
        {
            return View();

        }

        public ActionResult LongTermAdvanceVerificationGrid()
        {

            List<Models.HR.LongTermAdvance> tdata = new List<Models.HR.LongTermAdvance>();
            string CreatedBy = Session["Createdby"].ToString();

            // Both creator and role select this verification list, whereas the manager grid uses
            // only the creator.
            int roleID = Convert.ToInt32(Session["Roleid"].ToString());

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance> data = _hrBusiness.LTARequestDataForVerification(CreatedBy, roleID);
            tdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance>, List<Models.HR.LongTermAdvance>>(data);

            return PartialView(tdata);
        }

        public ActionResult LongTermAdvanceVerificationView(Models.HR.LongTermAdvance advance)
        {
            // This action does not reload the request: it works on the fields posted from the
            // grid, reformats the dates, parses the trail and adds rule data and cost centres.
            List<Models.HR.ApprovedFlow> Appflow = new List<Models.HR.ApprovedFlow>();

            string date = (advance.PaymentRequestDate);
            if (date != null)
            {
                string reqDate = DateTime.Parse(date).ToString("dd-MMM-yyyy");
                advance.PaymentRequestDate = reqDate;
            }

            string ApprovalNote = advance.ApprovalNote;

            // The disbursement date gets the same culture-dependent parse and dd-MMM-yyyy format
            // as the request date; null skips it.
            if (advance.DisbursementDate != null)
            {
                string date1 = DateTime.Parse(advance.DisbursementDate).ToString("dd-MMM-yyyy");
                advance.DisbursementDate = date1;
            }
            // The trail is parsed only when a note exists; otherwise ApprovedFlowData keeps
            // whatever the posted model bound, and the empty Appflow list is not assigned.
            if (ApprovalNote != "" && ApprovalNote != null)
            {
                string[] Appflow1 = ApprovalNote.Split('|');
                foreach (string str in Appflow1)
                {
                    if (str != "")
                    {
                        Models.HR.ApprovedFlow Ap = new Models.HR.ApprovedFlow();

                        // Same role:user:note layout as the attendance trail; each non-empty
                        // segment needs at least two colons or indexing throws.
                        string[] first = str.Split(':');
                        Ap.Role = first[0];
                        Ap.Username = first[1];
                        Ap.Note = first[2];

                        Appflow.Add(Ap);
                    }
                }
                advance.ApprovedFlowData = Appflow;
            }

            string Status = "";
            // A RequestStatus of "0" is sent to the rule lookup as "None"; any other value, null
            // included, passes through unchanged.
            if (advance.RequestStatus == "0")
            {
                Status = "None";
            }
            else
            {
                Status = advance.RequestStatus;
            }
            // Rule data is looked up with the employee, transaction reference, adjusted status and
            // advance type, then mapped onto the model for the view.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.AdvanceRuleForLTA AdvanceRuleForLTABL = _hrBusiness.GETLTARule(advance.EmployeeID, advance.TransactionRefNo, Status, advance.AdvanceType);
            advance.AdvanceRuleForLTAData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.AdvanceRuleForLTA, LanroMex.Models.HR.AdvanceRuleForLTA>(AdvanceRuleForLTABL);

            // Cost centres for the employee fill CClist so the view can offer them.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> ccList = _hrBusiness.GetLTACostCenters(advance.EmployeeID);
            List<LanroMex.Models.CostCenter> dtt = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(ccList);
            advance.CClist = dtt;
            return PartialView(advance);
        }

        [HttpPost]
        public JsonResult ApproveLTARequest(Models.HR.LongTermAdvance advance)
        {
            string data = "";
            try
            {
                // Roleid goes through ToString first here, so a missing session value throws
                // rather than becoming 0.
                advance.RoleID = Convert.ToInt32(Session["Roleid"].ToString());
                advance.Createdby = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance LongTermAdvance = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance();
                LongTermAdvance = Mapper.Map<LanroMex.Models.HR.LongTermAdvance, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance>(advance);

                // The approval outcome is whatever string the business layer returns, passed back
                // as Data.
                data = _hrBusiness.ApproveLTARequest(LongTermAdvance);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return Json(new { Data = data }, JsonRequestBehavior.AllowGet);
        }
        #endregion


        #region Salary Rules - State

        [HttpPost]
        public JsonResult GetSubDCAbyDCA(string DCACode)
        {
            // Returns the SubDCA entries for the given DCACode, mapped to web models, as JSON.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA> subdcalist = _hrBusiness.GetSubDCAbyDCA(DCACode);

            List<LanroMex.Models.SubDCA> Result = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.SubDCA>, List<LanroMex.Models.SubDCA>>(subdcalist);

            return Json(Result);
        }

        [HttpPost]
        public JsonResult GetStatesListForSalary(int CategoryId)
        {
            // Salary and tax state lists share the same shape and mapping but come from different
            // business calls for the same category.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> StatesList = _hrBusiness.GetStatesListForSalary(CategoryId);
            List<LanroMex.Models.State> Result = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(StatesList);

            return Json(Result);
        }

        [HttpPost]
        public JsonResult GetStatesListForTax(int CategoryId)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> StatesList = _hrBusiness.GetStatesListForTax(CategoryId);
            List<LanroMex.Models.State> Result = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(StatesList);

            return Json(Result);
        }
        #endregion

        #region "LTA Report"
        public ActionResult LTAReport()
        {
            return View();
        }

        public ActionResult LTAReportGrid()
        {
            List<Models.HR.LongTermAdvance> tdata = new List<Models.HR.LongTermAdvance>();
            // The report grid lists all requests the business layer returns, with no filter from
            // the session or the request.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance> data = _hrBusiness.LTARequestRorReport();
            tdata = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance>, List<Models.HR.LongTermAdvance>>(data);
            return PartialView(tdata);
        }

        public ActionResult LTAReportView(Models.HR.LongTermAdvance advance)
        {
            Models.HR.LongTermAdvance LongTermAdvance1 = new Models.HR.LongTermAdvance();
            // Only TransactionRefNo is read from the posted model; the full record is reloaded by
            // it.
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance LongTermAdvance = _hrBusiness.LTADetailsbyTransNo(advance.TransactionRefNo);
            LongTermAdvance1 = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LongTermAdvance, Models.HR.LongTermAdvance>(LongTermAdvance);

            return PartialView(LongTermAdvance1);
        }

        public ActionResult ShowLTAPreCloseView(string TransactionNo)
        {
            // The pre-close partial gets a model with only the transaction number set; nothing is
            // loaded here.
            Models.HR.LongTermAdvance model = new Models.HR.LongTermAdvance();
            model.TransactionRefNo = TransactionNo;
            return PartialView(model);
        }


        #endregion
    }
}
