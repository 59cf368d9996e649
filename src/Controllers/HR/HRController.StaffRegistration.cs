/*
 * Staff registration actions of the HR controller: they supply lookup lists mapped from the
 * business layer, keep an employee's documents, experience and family data in session while the
 * form is filled in, and post the finished record for saving or updating. The string in
 * Session["EmpAction"] decides which set of keys is used: "New" selects EmpDocument and
 * ExperienceHistory, and any other value selects the Edit-prefixed keys. UpdateStaffData seeds the
 * Edit keys and sets EmpAction to "Edit", while SetEmployeeAction stores whatever mode the page
 * sends. EmpAction and the list for the chosen mode, plus Doclist, must be in session before
 * DocumentPreview, StoreDocuments or ClearExperienceData run, because those actions read them
 * without a null check. SaveStaffRegistration reads the "New" documents and
 * UpdateStaffRegistration reads the "Edit" documents.
 */
#region Directives
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex;
using LanroMex.Models;
using TalvaroTestApplication.Utilities;
using LanroMex.Models.HR;
using Newtonsoft.Json;
using AutoMapper;
using LanroMex.Controllers;
#endregion

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {
        #region Employee Registration
        /// <summary>
        /// Passes the category id to the business layer, maps the returned domain entities to view
        /// models, and sends the list back as JSON. The action accepts only POST, so the default
        /// Json behaviour, which refuses GET, is enough here.
        /// </summary>
        [HttpPost]
        public JsonResult GetEmpReportToCategories(int Categoryid)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> empCategories = _hrBusiness.GetEmpReportToCategories(Categoryid);
            List<LanroMex.Models.HR.EmpCategorys> empCatList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(empCategories);
            return Json(empCatList);
        }

        /// <summary>
        /// Looks up one stored document by name so a partial view can show it. When no stored name
        /// matches, the view gets an empty EmpDocument whose fields are null.
        /// </summary>
        public ActionResult DocumentPreview(Doclist datadoc)
        {
            List<EmpDocument> empdoc = new List<EmpDocument>();
            // Throws if EmpAction was never set in this session. Only the exact value "New"
            // selects the new-registration list, and every other value falls through to the edit
            // list.
            string empaction = Session["EmpAction"].ToString();
            if (empaction == "New")
            {
                empdoc = (List<EmpDocument>)Session["EmpDocument"];
            }
            else
            {
                empdoc = (List<EmpDocument>)Session["EditEmpDocument"];
            }
            List<EmpDocument> emp = new List<EmpDocument>();
            // Names are compared exactly, so case and spacing must match. StoreDocuments refuses a
            // name that is already in the list, so a list built only through that action has at
            // most one match.
            emp = empdoc.Where(item => item.DocName == datadoc.Name).ToList();
            EmpDocument finamp = new EmpDocument();
            // Each match overwrites the same object, so if several documents share the name, the
            // last one wins.
            foreach (EmpDocument data in emp)
            {
                finamp.DocName = data.DocName;
                finamp.PDFBaseData = data.PDFBaseData;
                finamp.FileType = data.FileType;
            }

            return PartialView(finamp);
        }
        /// <summary>
        /// Hands the designation form an empty model to bind to.
        /// </summary>
        public ActionResult AddEmpDesignation()
        {
            EmpDesignation empDesignation = new EmpDesignation();
            return PartialView(empDesignation);
        }
        /// <summary>
        /// Loads every designation and maps it for the grid partial; nothing is filtered here.
        /// </summary>
        public ActionResult EmpDesignationGrid()
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> designations = _hrBusiness.GetAllDesignations();
            List<LanroMex.Models.Designations> designationsList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(designations);
            return PartialView(designationsList);
        }
        /// <summary>
        /// Completes a new registration. It attaches the documents held under the new-flow key and
        /// adds the creator and role from session. Then it maps to the domain entity and returns
        /// the business layer's result string as JSON under "msg".
        /// </summary>
        [HttpPost]
        public JsonResult SaveStaffRegistration(EmployeeRegistration empReg)
        {
            string isSaved = "";
            try
            {
                // Documents come from the session, not from the posted form. The page must have
                // uploaded them through StoreDocuments while EmpAction was "New".
                empReg.DocumentData = (List<EmpDocument>)Session["EmpDocument"];
                empReg.Createdby = Session["Createdby"].ToString();
                // Convert.ToInt32 returns 0 for a missing Roleid, so an absent role becomes role
                // id 0 rather than an error.
                empReg.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration _empRegBusiness = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration();
                _empRegBusiness = Mapper.Map<EmployeeRegistration, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>(empReg);
                isSaved = _hrBusiness.SaveStaffRegistration(_empRegBusiness);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { msg = isSaved }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Checks the new-flow document list in a fixed order and reports the first problem it
        /// finds. An empty list gives "NotExists", then Photo is checked, then BankDetails, then
        /// Aadhar Card; when all three are present the result is "Exists". For example, a list
        /// holding Photo and Aadhar Card but no BankDetails returns "BankDetailsNotExists". A list
        /// missing only Aadhar Card returns "AadharCardBankDetails".
        /// </summary>
        public JsonResult CheckDocuments()
        {
            string result = "";
            try
            {
                List<EmpDocument> empDocuments = (List<EmpDocument>)Session["EmpDocument"];
                if (empDocuments.Count > 0)
                {
                    bool IsPhotoExists = empDocuments.Any(item => item.DocName == "Photo");
                    if (IsPhotoExists)
                    {
                        bool IsBankDetailsExists = empDocuments.Any(item => item.DocName == "BankDetails");
                        if (IsBankDetailsExists)
                        {
                            bool IsAadharExists = empDocuments.Any(item => item.DocName == "Aadhar Card");
                            if (IsAadharExists)
                            {
                                result = "Exists";
                            }
                            else
                            {
                                result = "AadharCardBankDetails";
                            }
                        }
                        else
                        {
                            result = "BankDetailsNotExists";
                        }
                    }
                    else
                    {
                        result = "PhotoNotExists";
                    }
                }
                else
                {
                    result = "NotExists";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { msg = result }, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Reports only whether the new-flow experience list has any entries. The edit-flow key is
        /// never consulted, and a missing session entry throws.
        /// </summary>
        public JsonResult CheckExperience()
        {
            string result = "";
            try
            {
                List<ExperienceHistory> empExpHistory = (List<ExperienceHistory>)Session["ExperienceHistory"];
                if (empExpHistory.Count > 0)
                {
                    result = "Exists";
                }
                else
                {
                    result = "NotExists";
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { msg = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads an existing employee by reference number and prepares the edit form. It fills the
        /// dropdown lists, copies each sub-collection into its Edit session key, converts the
        /// document bytes to base64 for preview and works out salary access. Finally it switches
        /// the session to edit mode. If the mapped model is null, the partial gets a null model and
        /// the session is left untouched.
        /// </summary>
        public ActionResult UpdateStaffData(string EmpRegno)
        {
            EmployeeRegistration empReg = new EmployeeRegistration();
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration _emDomain = _hrBusiness.GetStaffDetailsbyRefNo(EmpRegno);
            empReg = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration, LanroMex.Models.HR.EmployeeRegistration>(_emDomain);
            if (empReg != null)
            {
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp> reportToEmpList = _hrBusiness.GetReportToEmpid(empReg.CategoryId);
                empReg.ReporttoEmplist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp>, List<LanroMex.Models.HR.ReporttoEmp>>(reportToEmpList);

                // Fixed lists start with a "-Please Select-" entry so the dropdown has a
                // placeholder as its first option.
                empReg.EmpAppointmenttypeList = new List<EmpAppointmenttype>()
                {
                    new EmpAppointmenttype(){EAppointmenttype="-Please Select-"},
                    new EmpAppointmenttype(){EAppointmenttype="Direct"},
                    new EmpAppointmenttype(){EAppointmenttype="Normal"}
                };
                // Only the placeholder is supplied here; no user names are loaded for this list.
                empReg.EmpDataList = new List<EmpData>()
                {
                    new EmpData(){EmpUserName="-Please Select-"}
                };
                empReg.EmpSexList = new List<EmpSex>()
                {
                    new EmpSex(){ESex="-Please Select-"},
                    new EmpSex(){ESex="Male"},
                    new EmpSex(){ESex="Female"}
                };
                empReg.EmpMaritalStatusList = new List<EmpMaritalStatus>()
                {
                    new EmpMaritalStatus(){EMaritalStatus="-Please Select-"},
                    new EmpMaritalStatus(){EMaritalStatus="Single"},
                    new EmpMaritalStatus(){EMaritalStatus="Married"},
                    new EmpMaritalStatus(){EMaritalStatus="Divorced"},
                    new EmpMaritalStatus(){EMaritalStatus="Widower"}
                };
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole> userRoles = _hrBusiness.GetUserRoles();
                List<LanroMex.Models.UserRole> userRolesList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<LanroMex.Models.UserRole>>(userRoles);
                empReg.EmpJobTypeList = new List<EmpJobType>()
                {
                    new EmpJobType(){EJobType="-Please Select-"},
                    new EmpJobType(){EJobType="Permanent"},
                    new EmpJobType(){EJobType="Semi Permanent/Contractual"},
                    new EmpJobType(){EJobType="Temporary"}
                };
                // Eight fixed choices, 0 through 7 inclusive, with no placeholder, so 0 is a real
                // selectable value.
                empReg.EmpTransitDaysList = new List<EmpTransitDays>()
                {
                    new EmpTransitDays(){ETransitdayno=0},
                    new EmpTransitDays(){ETransitdayno=1},
                    new EmpTransitDays(){ETransitdayno=2},
                    new EmpTransitDays(){ETransitdayno=3},
                    new EmpTransitDays(){ETransitdayno=4},
                    new EmpTransitDays(){ETransitdayno=5},
                    new EmpTransitDays(){ETransitdayno=6},
                    new EmpTransitDays(){ETransitdayno=7}
                };
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDepartments> empDepartments = _hrBusiness.GetAllDeparments();
                List<EmpDepartments> empDepartmentsList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDepartments>, List<EmpDepartments>>(empDepartments);
                empReg.EmpDeptList = empDepartmentsList;
                empReg.EmpRoleList = userRolesList;
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> bankDetails = _hrBusiness.GetEmployeeBanks();
                List<LanroMex.Models.BankDetails> bankDetailsList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(bankDetails);
                empReg.BankNamesList = bankDetailsList;

                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> designations = _hrBusiness.GetAllDesignations();
                List<LanroMex.Models.Designations> designationsList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(designations);
                empReg.DesignationList = designationsList;
                List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> costCenters = _hrBusiness.GetAllCostCenters();
                List<LanroMex.Models.CostCenter> costCentersList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>,List<LanroMex.Models.CostCenter>>(costCenters);
                empReg.CCCodesList = costCentersList;
                List<FamilyMember> familyMemberList = new List<FamilyMember>();
                // Each sub-collection is assumed non-null. An empty one is replaced by a fresh
                // empty list, so later edit-flow reads always find a list in session.
                if (empReg.FamilyMemberData.Count > 0)
                {
                    Session["EditFamilyMember"] = empReg.FamilyMemberData;
                }
                else
                {
                    Session["EditFamilyMember"] = familyMemberList;
                }

                List<Childrens> childrensList = new List<Childrens>();
                if (empReg.ChildrensData.Count > 0)
                {
                    Session["EditChildrens"] = empReg.ChildrensData;
                }
                else
                {
                    Session["EditChildrens"] = childrensList;
                }

                List<AcademicQualification> academicQualificationList = new List<AcademicQualification>();
                if (empReg.AcademicQualificationData.Count > 0)
                {
                    Session["EditAcademicQualification"] = empReg.AcademicQualificationData;
                }
                else
                {
                    Session["EditAcademicQualification"] = academicQualificationList;
                }

                List<TechnicalQualification> technicalQualificationList = new List<TechnicalQualification>();
                if (empReg.TechnicalData.Count > 0)
                {
                    Session["EditTechnicalQualification"] = empReg.TechnicalData;
                }
                else
                {
                    Session["EditTechnicalQualification"] = technicalQualificationList;
                }

                List<ExperienceHistory> experienceHistoryList = new List<ExperienceHistory>();
                if (empReg.ExperienceData.Count > 0)
                {
                    Session["EditExperienceHistory"] = empReg.ExperienceData;
                }
                else
                {
                    Session["EditExperienceHistory"] = experienceHistoryList;
                }

                List<EmpDocument> empDocument = new List<EmpDocument>();
                List<Doclist> doclist = new List<Doclist>();
                // Rebuilds both the edit document list and Doclist from the stored documents,
                // replacing whatever Doclist held earlier, for example from a new registration
                // started in the same session.
                if (empReg.DocumentData.Count > 0)

                {
                    List<EmpDocument> empDocumentData = empReg.DocumentData;
                    List<EmpDocument> empDocumentNew = new List<EmpDocument>();
                    foreach (EmpDocument data in empDocumentData)
                    {
                        // This is the same object as the loop item, so setting PDFBaseData below
                        // also changes the document inside empReg.DocumentData.
                        EmpDocument empDocObj = data;
                        string FilestreamData = "";
                        // Image files and other file types are both encoded the same way, the
                        // whole byte array to base64. DocBinaryData must therefore be non-null for
                        // every stored document.
                        if (empDocObj.FileType == "Image")
                        {
                            string imageData = System.Convert.ToBase64String(empDocObj.DocBinaryData, 0, empDocObj.DocBinaryData.Length);
                            FilestreamData = imageData;
                        }
                        else
                        {
                            string PdfData = System.Convert.ToBase64String(empDocObj.DocBinaryData, 0, empDocObj.DocBinaryData.Length);
                            FilestreamData = PdfData;
                        }

                        empDocObj.PDFBaseData = FilestreamData;
                        empDocumentNew.Add(empDocObj);
                        Doclist empdoclist = new Doclist();
                        empdoclist.Name = data.DocName;
                        doclist.Add(empdoclist);
                    }
                    Session["EditEmpDocument"] = empDocumentNew;
                    Session["Doclist"] = doclist;
                }
                else
                {
                    Session["EditEmpDocument"] = empDocument;
                    Session["Doclist"] = doclist;
                }

                // Salary access is decided in this order. If the configured role name is
                // "NotConfigured", that wins. Otherwise "Exist" is set when the configured role id
                // equals the session's Roleid, and "NotExist" in every other case. For example, a
                // configured role 4 with Session Roleid "4" gives "Exist". A missing Roleid
                // converts to 0 and gives "NotExist" unless the configured id is also 0.
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryAccessRoleData salaryAccessRole = _hrBusiness.GetStaffSalaryAccessRole();
                empReg.SalaryAccessRoleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryAccessRoleData, LanroMex.Models.HR.StaffSalaryAccessRoleData>(salaryAccessRole);
                int SalaryAccessRoleid = Convert.ToInt32(Session["Roleid"]);
                if (empReg.SalaryAccessRoleData.RoleName == "NotConfigured")
                {
                    empReg.SalaryAccess = "NotConfigured";
                }
                else if (empReg.SalaryAccessRoleData.RoleId == SalaryAccessRoleid)
                {
                    empReg.SalaryAccess = "Exist";
                }
                else
                {
                    empReg.SalaryAccess = "NotExist";
                }
                // Later StoreDocuments, DocumentPreview and ClearExperienceData calls read this
                // value, so from here on they use the Edit keys.
                Session["EmpAction"] = "Edit";
            }

            return PartialView(empReg);
        }

        /// <summary>
        /// Stores the mode chosen by the page and echoes back what was stored. Any value other than
        /// "New" acts as edit mode elsewhere. A null Action is stored as null, and reading it back
        /// throws.
        /// </summary>
        public JsonResult SetEmployeeAction(string Action)
        {
            string Result = "";
            try
            {
                Session["EmpAction"] = Action;
                Result = Session["EmpAction"].ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { msg = Result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Replaces the experience list for the current mode with an empty one. It returns "Exists"
        /// whenever it succeeds, whatever the list held before.
        /// </summary>
        public JsonResult ClearExperienceData()
        {
            string result = "";
            try
            {
                List<ExperienceHistory> experienceHistoryList = new List<ExperienceHistory>();
                string empaction = Session["EmpAction"].ToString();
                if (empaction == "New")
                {
                    Session["ExperienceHistory"] = experienceHistoryList;
                }
                else
                {
                    Session["EditExperienceHistory"] = experienceHistoryList;
                }
                result = "Exists";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { msg = result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Saves changes to an existing employee using the documents held under the edit key.
        /// Besides attaching the list, it flattens names and contents into two comma-terminated
        /// strings before mapping and passing the record to the business layer.
        /// </summary>
        [HttpPost]
        public JsonResult UpdateStaffRegistration(EmployeeRegistration empReg)
        {
            string isUpdated = "";
            try
            {
                empReg.DocumentData = (List<EmpDocument>)Session["EditEmpDocument"];

                string DocName = "";
                string DocBinaryData = "";
                // Every entry is followed by a comma, including the last. For example, two
                // documents named Photo and BankDetails give DocName "Photo,BankDetails,".
                // DocBinaryData gets the two base64 strings in the same order. The base64 alphabet
                // contains no comma, so the contents can be split back by position.
                foreach (EmpDocument doc in empReg.DocumentData)
                {
                    DocName = DocName + doc.DocName + ",";
                    DocBinaryData = DocBinaryData + Convert.ToBase64String(doc.DocBinaryData) + ",";
                }
                empReg.DocName = DocName;
                empReg.DocBinaryData = DocBinaryData;

                empReg.Createdby = Session["Createdby"].ToString();
                empReg.RoleId = Convert.ToInt32(Session["Roleid"]);
                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration _empRegBusiness = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration();
                _empRegBusiness = Mapper.Map<EmployeeRegistration, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>(empReg);
                isUpdated = _hrBusiness.UpdateStaffRegistration(_empRegBusiness);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { msg = isUpdated }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds one uploaded file, sent as base64, to the document list for the current mode. A
        /// name already in that list gets "Exist" and changes nothing. Otherwise the decoded bytes,
        /// path, type and original base64 text are stored, the name is appended to Doclist, and
        /// "Submited" is returned. Invalid base64 makes FromBase64String throw, and that exception
        /// is rethrown from the catch.
        /// </summary>
        [HttpPost]
        public JsonResult StoreDocuments(string Pdfbase64, string name, string path, string filetype)
        {
            string msg = "";
            try
            {
                string empaction = Session["EmpAction"].ToString();
                List<EmpDocument> fileList = new List<EmpDocument>();
                if (empaction == "New")
                {
                    List<Doclist> doclist = new List<Doclist>();
                    // Both Doclist and the document list must already be in session; nothing here
                    // creates them.
                    doclist = (List<Doclist>)Session["Doclist"];
                    fileList = (List<EmpDocument>)Session["EmpDocument"];
                    bool IsDocNameIsExists = fileList.Any(item => item.DocName == name);
                    if (IsDocNameIsExists)
                    {
                        msg = "Exist";
                    }
                    else
                    {
                        byte[] bytes = System.Convert.FromBase64String(Pdfbase64);
                        EmpDocument mydata = new EmpDocument();
                        mydata.DocName = name;
                        mydata.DocBinaryData = bytes;
                        mydata.Path = path;
                        mydata.FileType = filetype;
                        mydata.PDFBaseData = Pdfbase64;
                        fileList.Add(mydata);
                        Session["EmpDocument"] = fileList;

                        Doclist displaydata = new Doclist();
                        displaydata.Name = name;
                        doclist.Add(displaydata);
                        Session["Doclist"] = doclist;
                        msg = "Submited";
                    }
                }
                else
                {
                    fileList = (List<EmpDocument>)Session["EditEmpDocument"];
                    bool IsDocNameIsExists = fileList.Any(item => item.DocName == name);
                    if (IsDocNameIsExists)
                    {
                        msg = "Exist";
                    }
                    else
                    {
                        byte[] bytes = System.Convert.FromBase64String(Pdfbase64);
                        EmpDocument mydata = new EmpDocument();
                        mydata.DocName = name;
                        mydata.DocBinaryData = bytes;
                        mydata.Path = path;
                        mydata.FileType = filetype;
                        mydata.PDFBaseData = Pdfbase64;
                        fileList.Add(mydata);
                        Session["EditEmpDocument"] = fileList;
                        ((List<Doclist>)Session["Doclist"]).Add(new Doclist() { Name = name });
                        msg = "Submited";
                    }
                }
            }
            catch (Exception ex)
            {
                msg = "Something Went Wrong";
                throw ex;
            }

            return Json(msg);
        }

        /// <summary>
        /// Returns the verification page; its grid content comes from VerifyStaffRegistrationGrid.
        /// </summary>
        public ActionResult VerifyStaffRegistration()
        {
            return View();
        }
        /// <summary>
        /// Lists the registrations the business layer returns for the current user's role. It mapps
        /// them only when there is at least one, so an empty result still gives the view an empty
        /// list. Unlike the Convert.ToInt32 calls elsewhere, the ToString call here throws when
        /// Roleid is missing from session.
        /// </summary>
        public ActionResult VerifyStaffRegistrationGrid()
        {
            List<LanroMex.Models.HR.EmployeeRegistration> empList = new List<EmployeeRegistration>();
            int roleid = Convert.ToInt32(Session["Roleid"].ToString());
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration> employeeRegistrations = _hrBusiness.GetVerificationStaff(roleid);

            if (employeeRegistrations.Any())
            {
                empList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>, List<LanroMex.Models.HR.EmployeeRegistration>>(employeeRegistrations);
            }
            return View(empList);
        }
        #endregion
    }
}
