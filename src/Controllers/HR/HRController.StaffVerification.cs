/*
 * Serves the HR staff verification and viewing screens. Each view action loads one or more
 * employee registrations from the business layer, maps them with AutoMapper into web models, fills
 * dropdown lists and lookups, and renders a view. The detail sections (family, children,
 * qualifications, experience and documents) are kept in Session under "Edit…" keys so later
 * requests in the same session can work on them. ApproveStaffRegistration reads
 * Session["EditEmpDocument"], so a view action that stores that key must run first in the same
 * session. The caller's Session["Roleid"] controls which records and what salary access the caller
 * gets.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Utilities;
using LanroMex.Models;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using LanroMex.Models.HR;
using AutoMapper;

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {

        /// <summary>
        /// Builds the verification form for one registration. The fetch is scoped by the caller's
        /// role from Session, and the Status argument is copied onto the model for the view. If the
        /// mapped record is null, the partial view receives null with no lookups and no Session
        /// writes.
        /// </summary>
        public ActionResult VerifyStaffRegistrationView(string EmpRefNo, string Status)
        {
            EmployeeRegistration EmployeeData = new EmployeeRegistration();
            // Session["Roleid"].ToString() throws when the key is absent, while the
            // Convert.ToInt32(Session["Roleid"]) form used further down gives 0 for a null value.
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            var EmployeeRegistrationData = _hrBusiness.GetVerificationStaffDatabyId(EmpRefNo, Roleid);

            // The new EmployeeRegistration created above is replaced by the map result, and the
            // null check below decides whether anything else is prepared.
            EmployeeData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration, LanroMex.Models.HR.EmployeeRegistration>(EmployeeRegistrationData);

            if (EmployeeData != null)
            {
                EmployeeData.Status = Status;
                // Report-to candidates depend on the employee's CategoryId, so this list can only
                // be loaded after mapping.
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp> ReporttoEmplist = _hrBusiness.GetReportToEmpid(EmployeeData.CategoryId);

                EmployeeData.ReporttoEmplist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp>, List<LanroMex.Models.HR.ReporttoEmp>>(ReporttoEmplist);

                // Each fixed dropdown list puts a "-Please Select-" entry at index 0, so a view
                // binding to these lists shows the placeholder first.
                EmployeeData.EmpAppointmenttypeList = new List<LanroMex.Models.HR.EmpAppointmenttype>()
                {
                        new LanroMex.Models.HR.EmpAppointmenttype() { EAppointmenttype = "-Please Select-" },
                        new LanroMex.Models.HR.EmpAppointmenttype() { EAppointmenttype = "Direct" },
                        new LanroMex.Models.HR.EmpAppointmenttype() { EAppointmenttype = "Normal" },
                };

                // Holds only the placeholder entry; no user names are loaded into this list.
                EmployeeData.EmpDataList = new List<LanroMex.Models.HR.EmpData>()
                {
                        new LanroMex.Models.HR.EmpData() { EmpUserName = "-Please Select-" }
                };

                EmployeeData.EmpSexList = new List<LanroMex.Models.HR.EmpSex>()
                {
                        new LanroMex.Models.HR.EmpSex() { ESex = "-Please Select-" },
                        new LanroMex.Models.HR.EmpSex() { ESex = "Male" },
                        new LanroMex.Models.HR.EmpSex() { ESex = "Female" },
                };

                EmployeeData.EmpMaritalStatusList = new List<LanroMex.Models.HR.EmpMaritalStatus>()
                {
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "-Please Select-" },
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Single"},
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Married" },
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Divorced"},
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Widower" },
                };

                // Roles are mapped here but assigned to EmpRoleList only after departments are
                // loaded.
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole> UserroleList = _hrBusiness.GetUserRoles();
                List<LanroMex.Models.UserRole> roles = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<LanroMex.Models.UserRole>>(UserroleList);

                EmployeeData.EmpJobTypeList = new List<LanroMex.Models.HR.EmpJobType>()
                {
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "-Please Select-" },
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "Permanent" },
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "Semi Permanent/Contractual"},
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "Temporary" },
                };
                // Eight fixed choices, from 0 through 7 inclusive.
                EmployeeData.EmpTransitDaysList = new List<LanroMex.Models.HR.EmpTransitDays>()
                {
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 0},
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 1},
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 2},
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 3},
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 4},
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 5},
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 6},
                    new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 7},
                };
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDepartments> DepartmentList = _hrBusiness.GetAllDeparments();
                // Departments, banks, designations and cost centres each follow the same fetch,
                // map and assign sequence, each filling its own list on the model.
                List<LanroMex.Models.HR.EmpDepartments> Departments = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDepartments>, List<LanroMex.Models.HR.EmpDepartments>>(DepartmentList);

                EmployeeData.EmpDeptList = Departments;
                EmployeeData.EmpRoleList = roles;


                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> BankList = _hrBusiness.GetEmployeeBanks();
                List<LanroMex.Models.BankDetails> Banks = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(BankList);

                EmployeeData.BankNamesList = Banks;


                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> DesignationsList = _hrBusiness.GetAllDesignations();
                List<LanroMex.Models.Designations> Designations = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(DesignationsList);

                EmployeeData.DesignationList = Designations;


                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> CostCenterList = _hrBusiness.GetAllCostCenters();
                List<LanroMex.Models.CostCenter> CostCenters = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(CostCenterList);

                EmployeeData.CCCodesList = CostCenters;
                //Family Member Details
                List<FamilyMember> fmdata = new List<FamilyMember>();
                // Every detail section follows one pattern: the loaded list goes into Session when
                // it is non-empty, otherwise a new empty list is stored. The key therefore always
                // holds a list for the current employee rather than one left from an earlier
                // request. The Count checks expect the mapped collections to be non-null.
                if (EmployeeData.FamilyMemberData.Count > 0)
                {
                    Session["EditFamilyMember"] = EmployeeData.FamilyMemberData;
                }
                else
                {

                    Session["EditFamilyMember"] = fmdata;
                }

                //Childrens Details
                List<Childrens> cdata = new List<Childrens>();
                if (EmployeeData.ChildrensData.Count > 0)
                {
                    Session["EditChildrens"] = EmployeeData.ChildrensData;
                }
                else
                {

                    Session["EditChildrens"] = cdata;
                }

                // Academic Qualification
                List<AcademicQualification> acdata = new List<AcademicQualification>();
                if (EmployeeData.AcademicQualificationData.Count > 0)
                {
                    Session["EditAcademicQualification"] = EmployeeData.AcademicQualificationData;
                }
                else
                {
                    Session["EditAcademicQualification"] = acdata;
                }


                //Technical Qualification
                List<TechnicalQualification> tqdata = new List<TechnicalQualification>();
                if (EmployeeData.TechnicalData.Count > 0)
                {
                    Session["EditTechnicalQualification"] = EmployeeData.TechnicalData;
                }
                else
                {
                    Session["EditTechnicalQualification"] = tqdata;
                }



                //Experience Details
                List<ExperienceHistory> exdata = new List<ExperienceHistory>();
                if (EmployeeData.ExperienceData.Count > 0)
                {
                    Session["EditExperienceHistory"] = EmployeeData.ExperienceData;
                }
                else
                {
                    Session["EditExperienceHistory"] = exdata;
                }


                //Document Details

                List<EmpDocument> edata = new List<EmpDocument>();

                List<Doclist> doclist = new List<Doclist>();

                // Documents are prepared so the view can embed them. Each item gets its bytes as
                // Base64 in PDFBaseData, and a parallel Doclist holds only the names, in the same
                // order.
                if (EmployeeData.DocumentData.Count > 0)
                {

                    List<EmpDocument> _empdoclist = EmployeeData.DocumentData;
                    List<EmpDocument> _model = new List<EmpDocument>();

                    foreach (EmpDocument e in _empdoclist)
                    {
                        // The cast to the same type returns the same reference, so PDFBaseData is
                        // written onto the fetched document object itself.
                        EmpDocument item = e as EmpDocument;
                        string base64 = "";
                        // Either branch stores the Base64 of the whole DocBinaryData array; for
                        // example, 3 bytes become 4 characters. A null DocBinaryData throws when
                        // Length is read.
                        if (item.FileType == "Image")
                        {
                            string imagebase64 = Convert.ToBase64String(item.DocBinaryData, 0, item.DocBinaryData.Length);
                            base64 = imagebase64;
                        }
                        else
                        {
                            string pdfbase64 = Convert.ToBase64String(item.DocBinaryData, 0, item.DocBinaryData.Length);

                            base64 = pdfbase64;
                        }


                        item.PDFBaseData = base64;
                        _model.Add(item);

                        Doclist doc = new Doclist();
                        doc.Name = e.DocName;

                        doclist.Add(doc);

                    }
                    // ApproveStaffRegistration reads this key back, so the documents it sends come
                    // from this load and not from the posted form.
                    Session["EditEmpDocument"] = _model;
                    Session["Doclist"] = doclist;


                }
                else
                {

                    // Empty lists are stored so that later reads of both keys still find a list.
                    Session["EditEmpDocument"] = edata;

                    Session["Doclist"] = doclist;
                }

                // Salary handling turns on two flags from the fetched record. With no salary yet
                // and salary access already "Exist", the salary heads for the category and joining
                // cost centre are loaded. With a salary present, the category rule and the access
                // role are checked instead. Any other combination leaves the salary data as
                // mapped.
                if (EmployeeData.SalaryExist == "SalaryNotExist" && EmployeeData.SalaryAccess == "Exist")
                {
                    //Salary Rule Data
                    var SalaryHeadsList = _hrBusiness.GetSalaryHeadsForCategory(EmployeeData.CategoryId, EmployeeData.JoiningCostCenter);
                    EmployeeData.SalaryRuleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpSalaryRuleData, LanroMex.Models.HR.EmpSalaryRuleData>(SalaryHeadsList);
                }
                else if (EmployeeData.SalaryExist == "SalaryExist")
                {
                    // A null RuleStatus on the mapped rule means no rule exists for this category
                    // and cost centre; in that case Basic is forced to 0.
                    var _BasicAmount = _hrBusiness.CheckSalaryRuleForStaffCategory(EmployeeData.CategoryId,EmployeeData.JoiningCostCenter);
                    var _Basic = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.CategorySalaryRuleData, LanroMex.Models.HR.CategorySalaryRuleData>(_BasicAmount);

                    if (_Basic.RuleStatus != null)
                    {
                        EmployeeData.SalaryRuleData.RuleStatus = "RuleExist";
                        EmployeeData.SalaryRuleData.Basic = _Basic.Basic;
                    }
                    else
                    {
                        EmployeeData.SalaryRuleData.RuleStatus = "RuleNotExist";
                        EmployeeData.SalaryRuleData.Basic = 0M;
                    }

                    // Access is recomputed here. It becomes "NotConfigured" when no access role is
                    // set up, "Exist" when the configured RoleId equals the caller's role, and
                    // "NotExist" otherwise. For example, a configured RoleId of 4 with Session
                    // role 4 gives "Exist", while Session role 7 gives "NotExist".
                    var _StaffSalaryAccessList = _hrBusiness.GetStaffSalaryAccessRole();
                    EmployeeData.SalaryAccessRoleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryAccessRoleData, LanroMex.Models.HR.StaffSalaryAccessRoleData>(_StaffSalaryAccessList);

                    // Convert.ToInt32 turns a missing Session role into 0, which then takes the
                    // comparison below.
                    int rolid = Convert.ToInt32(Session["Roleid"]);

                    if (EmployeeData.SalaryAccessRoleData.RoleName == "NotConfigured")
                    {
                        EmployeeData.SalaryAccess = "NotConfigured";
                    }
                    else if (EmployeeData.SalaryAccessRoleData.RoleId == rolid)
                    {
                        EmployeeData.SalaryAccess = "Exist";
                     }
                    else
                    {
                        EmployeeData.SalaryAccess = "NotExist";
                    }
                }

                // Marks the session as editing an existing employee.
                Session["EmpAction"] = "Edit";

                List<ApprovedFlow> ApprovedFlow = new List<ApprovedFlow>();

                // ApprovalNote holds the approval history as '|'-separated entries of the form
                // "role:user:note". For "RoleA:userA:ok|RoleB:userB:done|" the split gives three
                // parts; the empty last part is skipped, leaving two ApprovedFlow rows.
                string note = EmployeeData.ApprovalNote;

                string[] splitnote = note.Split('|');

                foreach (var item in splitnote)
                {
                    if (item != "")
                    {
                        ApprovedFlow fllowdata = new ApprovedFlow();
                        // A non-empty entry needs at least two colons, or reading index 1 or 2
                        // throws. A note containing ':' is cut at that colon, since only parts 0
                        // to 2 are kept.
                        string[] flowsplit = item.Split(':');
                        fllowdata.Role = flowsplit[0];
                        fllowdata.Username = flowsplit[1];
                        fllowdata.Note = flowsplit[2];
                        ApprovedFlow.Add(fllowdata);
                    }
                }

                EmployeeData.ApprovedFlowData = ApprovedFlow;

                // Salary rule data is stored after whichever salary branch ran, so the Session
                // copy includes that branch's changes.
                Session["StaffStaffRuleData"] = EmployeeData.SalaryRuleData;
            }
            return PartialView(EmployeeData);
        }
        /// <summary>
        /// Approves a registration posted from the form. Document names and bytes, the creator and
        /// the role all come from Session. The business layer returns a status string, which
        /// becomes the JSON result.
        /// </summary>
        [HttpPost]
        public JsonResult ApproveStaffRegistration(EmployeeRegistration EmpReg)
        {
            string Response = "";
            try
            {

                EmpReg.DocumentData = (List<EmpDocument>)Session["EditEmpDocument"];


                string Doclist = "";
                string list = "";

                // Flattens the documents into two comma-joined strings in matching order, each
                // ending with a comma. For example, documents "a.pdf" and "b.png" give DocName
                // "a.pdf,b.png,". Base64 text never contains a comma. If the Session key was never
                // set, this loop throws.
                foreach (EmpDocument doc in EmpReg.DocumentData)
                {
                    Doclist = Doclist + doc.DocName + ",";
                    list = list + Convert.ToBase64String(doc.DocBinaryData) + ",";

                }
                EmpReg.DocName = Doclist;
                EmpReg.DocBinaryData = list;

                // Session["Createdby"] must be present; ToString on a missing key throws, and the
                // outer handler rethrows the exception.
                EmpReg.Createdby = Session["Createdby"].ToString();

                // The role sent with the approval comes from Session, not from the posted model.
                EmpReg.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration EmpRegdata = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration();

                EmpRegdata = Mapper.Map<LanroMex.Models.HR.EmployeeRegistration, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>(EmpReg);

                // The login mail is sent only when the response is the exact string "Submited" and
                // UsernameAccess is "Exist".
                Response = _hrBusiness.ApproveStaffRegistration(EmpRegdata);

                if (Response == "Submited" && EmpReg.UsernameAccess == "Exist")
                {

                    try
                    {
                        string Email = EmpReg.WorkEmail;
                        string Username = EmpReg.UserName;
                        string Password = EmpReg.NormalPwd;

                        // SMTP host, port and credentials are read from appSettings. A non-numeric
                        // SmtpPort throws here, and the inner catch handles it.
                        System.Net.Mail.SmtpClient smtp = new System.Net.Mail.SmtpClient(System.Configuration.ConfigurationManager.AppSettings["SmtpHost"], Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"]));

                        smtp.EnableSsl = true;
                        smtp.UseDefaultCredentials = false;

                        smtp.Credentials = new System.Net.NetworkCredential(System.Configuration.ConfigurationManager.AppSettings["SmtpUser"], System.Configuration.ConfigurationManager.AppSettings["SmtpPassword"]);

                        System.Net.Mail.MailMessage msg1 = new System.Net.Mail.MailMessage("it-support@mailhost.example", Email);
                        msg1.Subject = "Username and Password For Talvaro login";

                        // The body is an HTML table with the user id and password rows; IsBodyHtml
                        // below makes mail clients render it as HTML.
                        msg1.Body = "Hi,";


                        msg1.Body += "<div>";
                        msg1.Body += "<table cellpadding='4' cellspacing='0'>";

                        msg1.Body += "<tr><td colspan='2' style='align:center'><div>  Your login Details: </div></td></tr>";
                        msg1.Body += "<tr><td colspan='2' style='align:center'><div> User id  :  " + Username + "</div></td></tr>";
                        msg1.Body += "<tr><td colspan='2' style='align:center'><div> password : " + Password + "</div></td></tr>";

                        msg1.Body += "</table>";

                        msg1.Body += "</div>";



                        msg1.IsBodyHtml = true;
                        // OnFailure asks the server for a delivery notice only when delivery
                        // fails.
                        msg1.DeliveryNotificationOptions = System.Net.Mail.DeliveryNotificationOptions.OnFailure;
                        smtp.Send(msg1);
                    }
                    catch (Exception)
                    {
                        // A mail failure does not reach the approval call, which has already
                        // returned. It only replaces the "Submited" response with this message.
                        Response = "Something went wrong while sending Username and Password to Employee";

                    }
                }
            }
            catch (Exception te)
            {

                // Any failure outside the mail block, including the business-layer call,
                // propagates to the caller instead of producing a JSON response.
                throw te;
            }

            return Json(new JsonReturnClass<string>(Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Lists staff visible to the caller's role, where a missing Session role converts to 0. An
        /// empty result gives the view an empty list rather than a mapped value.
        /// </summary>
        public ActionResult StaffDetailsView()
        {
            int Roleid = Convert.ToInt32(Session["Roleid"]);

            List<LanroMex.Models.HR.EmployeeRegistration> EmpViewList = new List<LanroMex.Models.HR.EmployeeRegistration>();

            var EmpStaffView = _hrBusiness.GetAllStaff(Roleid);

            if (EmpStaffView.Any())
            {
                EmpViewList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>, List<LanroMex.Models.HR.EmployeeRegistration>>(EmpStaffView);
            }
            return View(EmpViewList);
        }

        /// <summary>
        /// Read-only view of one staff member, fetched by reference number alone with no role
        /// argument. Only documents are prepared and written to Session, together with the edit
        /// flag.
        /// </summary>
        public ActionResult StaffIndividualView(string EmpRefNo)
        {
            EmployeeRegistration EmployeeData = new EmployeeRegistration();
            var EmployeeInidividualData = _hrBusiness.GetStaffDetailsbyRefNo(EmpRefNo);

            EmployeeData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration, LanroMex.Models.HR.EmployeeRegistration>(EmployeeInidividualData);


            if (EmployeeData != null)
            {

                //Document Details

                List<EmpDocument> edata = EmployeeData.DocumentData;

                List<EmpDocument> _model = new List<EmpDocument>();

                List<Doclist> doclist = new List<Doclist>();

                if (EmployeeData.DocumentData.Count > 0)
                {

                    foreach (EmpDocument e in edata)
                    {
                        EmpDocument item = e as EmpDocument;
                        string base64 = "";
                        if (item.FileType == "Image")
                        {
                            string imagebase64 = Convert.ToBase64String(item.DocBinaryData, 0, item.DocBinaryData.Length);
                            base64 = imagebase64;
                        }
                        else
                        {
                            string pdfbase64 = Convert.ToBase64String(item.DocBinaryData, 0, item.DocBinaryData.Length);

                            base64 = pdfbase64;
                        }


                        item.PDFBaseData = base64;
                        _model.Add(item);

                        Doclist doc = new Doclist();
                        doc.Name = e.DocName;

                        doclist.Add(doc);

                    }


                }

                // DocumentData is replaced by _model, which holds the same objects when documents
                // exist and is empty otherwise. Session gets that same list, so
                // ApproveStaffRegistration sees these documents if it runs next in this session.
                EmployeeData.DocumentData = _model;

                Session["EditEmpDocument"] = _model;

                Session["Doclist"] = doclist;
                Session["EmpAction"] = "Edit";
            }

            return PartialView(EmployeeData);
        }

        /// <summary>
        /// Edit page for an existing registration, fetched with the same role-scoped call as the
        /// verification view. It fills the dropdowns and Session detail sections in the same way.
        /// Salary setup here covers only a direct appointment that has no salary yet, and the
        /// result is a full View rather than a partial one.
        /// </summary>
        public ActionResult UpdateStaffFromView(string EmpRefNo)
        {
            EmployeeRegistration EmployeeData = new EmployeeRegistration();
            int Roleid = Convert.ToInt32(Session["Roleid"].ToString());
            var EmployeeRegistrationData = _hrBusiness.GetVerificationStaffDatabyId(EmpRefNo, Roleid);

            EmployeeData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration, LanroMex.Models.HR.EmployeeRegistration>(EmployeeRegistrationData);

            if (EmployeeData != null)
            {
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp> ReporttoEmplist = _hrBusiness.GetReportToEmpid(EmployeeData.CategoryId);

                EmployeeData.ReporttoEmplist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp>, List<LanroMex.Models.HR.ReporttoEmp>>(ReporttoEmplist);

                // Same fixed dropdown lists as the verification form, each with the placeholder at
                // index 0.
                EmployeeData.EmpAppointmenttypeList = new List<LanroMex.Models.HR.EmpAppointmenttype>()
                {
                        new LanroMex.Models.HR.EmpAppointmenttype() { EAppointmenttype = "-Please Select-" },
                        new LanroMex.Models.HR.EmpAppointmenttype() { EAppointmenttype = "Direct" },
                        new LanroMex.Models.HR.EmpAppointmenttype() { EAppointmenttype = "Normal" },
                };

                EmployeeData.EmpDataList = new List<LanroMex.Models.HR.EmpData>()
                {
                        new LanroMex.Models.HR.EmpData() { EmpUserName = "-Please Select-" }
                };

                EmployeeData.EmpSexList = new List<LanroMex.Models.HR.EmpSex>()
                {
                        new LanroMex.Models.HR.EmpSex() { ESex = "-Please Select-" },
                        new LanroMex.Models.HR.EmpSex() { ESex = "Male" },
                        new LanroMex.Models.HR.EmpSex() { ESex = "Female" },
                };

                EmployeeData.EmpMaritalStatusList = new List<LanroMex.Models.HR.EmpMaritalStatus>()
                {
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "-Please Select-" },
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Single"},
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Married" },
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Divorced"},
                        new LanroMex.Models.HR.EmpMaritalStatus() { EMaritalStatus = "Widower" },
                };

                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole> UserroleList = _hrBusiness.GetUserRoles();
                List<LanroMex.Models.UserRole> roles = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<LanroMex.Models.UserRole>>(UserroleList);

                EmployeeData.EmpJobTypeList = new List<LanroMex.Models.HR.EmpJobType>()
                {
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "-Please Select-" },
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "Permanent" },
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "Semi Permanent/Contractual"},
                        new LanroMex.Models.HR.EmpJobType() { EJobType = "Temporary" },
                };
                EmployeeData.EmpTransitDaysList = new List<LanroMex.Models.HR.EmpTransitDays>()
                {
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 0},
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 1},
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 2},
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 3},
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 4},
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 5},
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 6},
                        new LanroMex.Models.HR.EmpTransitDays() { ETransitdayno = 7},
                };

                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> BankList = _hrBusiness.GetEmployeeBanks();
                List<LanroMex.Models.BankDetails> Banks = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(BankList);

                EmployeeData.BankNamesList = Banks;

                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> CostCenterList = _hrBusiness.GetAllCostCenters();
                List<LanroMex.Models.CostCenter> CostCenters = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(CostCenterList);

                EmployeeData.CCCodesList = CostCenters;
                //Family Member Details
                List<FamilyMember> fmdata = new List<FamilyMember>();
                // Same Session pattern as the verification view: the loaded list is stored if
                // non-empty, otherwise a new empty list.
                if (EmployeeData.FamilyMemberData.Count > 0)
                {
                    Session["EditFamilyMember"] = EmployeeData.FamilyMemberData;
                }
                else
                {

                    Session["EditFamilyMember"] = fmdata;
                }

                //Childrens Details
                List<Childrens> cdata = new List<Childrens>();
                if (EmployeeData.ChildrensData.Count > 0)
                {
                    Session["EditChildrens"] = EmployeeData.ChildrensData;
                }
                else
                {

                    Session["EditChildrens"] = cdata;
                }



                // Academic Qualification
                List<AcademicQualification> acdata = new List<AcademicQualification>();
                if (EmployeeData.AcademicQualificationData.Count > 0)
                {
                    Session["EditAcademicQualification"] = EmployeeData.AcademicQualificationData;
                }
                else
                {
                    Session["EditAcademicQualification"] = acdata;
                }

                //Technical Qualification
                List<TechnicalQualification> tqdata = new List<TechnicalQualification>();
                if (EmployeeData.TechnicalData.Count > 0)
                {
                    Session["EditTechnicalQualification"] = EmployeeData.TechnicalData;
                }
                else
                {
                    Session["EditTechnicalQualification"] = tqdata;
                }


                //Experience Details
                List<ExperienceHistory> exdata = new List<ExperienceHistory>();
                if (EmployeeData.ExperienceData.Count > 0)
                {
                    Session["EditExperienceHistory"] = EmployeeData.ExperienceData;
                }
                else
                {
                    Session["EditExperienceHistory"] = exdata;
                }

                //Document Details

                List<EmpDocument> edata = new List<EmpDocument>();
                List<Doclist> doclist = new List<Doclist>();
                // Same Base64 conversion and name list as in the verification view, stored under
                // the same Session keys.
                if (EmployeeData.DocumentData.Count > 0)
                {

                    List<EmpDocument> _empdoclist = EmployeeData.DocumentData;
                    List<EmpDocument> _model = new List<EmpDocument>();

                    foreach (EmpDocument e in _empdoclist)
                    {
                        EmpDocument item = e as EmpDocument;
                        string base64 = "";
                        if (item.FileType == "Image")
                        {
                            string imagebase64 = Convert.ToBase64String(item.DocBinaryData, 0, item.DocBinaryData.Length);
                            base64 = imagebase64;
                        }
                        else
                        {
                            string pdfbase64 = Convert.ToBase64String(item.DocBinaryData, 0, item.DocBinaryData.Length);

                            base64 = pdfbase64;
                        }


                        item.PDFBaseData = base64;
                        _model.Add(item);

                        Doclist doc = new Doclist();
                        doc.Name = e.DocName;

                        doclist.Add(doc);

                    }
                    Session["EditEmpDocument"] = _model;
                    Session["Doclist"] = doclist;


                }
                else
                {

                    Session["Doclist"] = doclist;
                    Session["EditEmpDocument"] = edata;
                }


                // Salary setup applies only to a "Direct" appointment with SalaryExist set to
                // "SalaryNotExist". Access is decided against the configured access role, and the
                // salary heads are loaded only when the caller holds that role. Otherwise
                // SalaryRuleData stays as mapped.
                if (EmployeeData.Appointmenttype == "Direct" && EmployeeData.SalaryExist == "SalaryNotExist")
                {
               
                    var _StaffSalaryAccessList = _hrBusiness.GetStaffSalaryAccessRole();
                    EmployeeData.SalaryAccessRoleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryAccessRoleData, LanroMex.Models.HR.StaffSalaryAccessRoleData>(_StaffSalaryAccessList);

                    int rolid = Convert.ToInt32(Session["Roleid"]);

                    if (EmployeeData.SalaryAccessRoleData.RoleName == "NotConfigured")
                    {
                        EmployeeData.SalaryAccess = "NotConfigured";
                    }
                    else if (EmployeeData.SalaryAccessRoleData.RoleId == rolid)
                    {
                        EmployeeData.SalaryAccess = "Exist";

                        // Salary heads are looked up by the category and joining cost centre from
                        // the fetched record.
                        var SalaryHeadsList = _hrBusiness.GetSalaryHeadsForCategory(EmployeeData.CategoryId, EmployeeData.JoiningCostCenter);
                        EmployeeData.SalaryRuleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpSalaryRuleData, LanroMex.Models.HR.EmpSalaryRuleData>(SalaryHeadsList);
                    }
                    else
                    {
                        EmployeeData.SalaryAccess = "NotExist";
                    }
                }

                // This action stores no SalaryRuleData in Session; only the edit flag is set here.
                Session["EmpAction"] = "Edit";

              
            }
            // EmployeeData may be null here when the fetch found nothing, and the view then
            // receives null.
            return View(EmployeeData);
        }
    }
}
