/*
 * Serves the HR screens: staff registration, the HR rules page, holidays, employee categories,
 * earned or paid leave rules and advance rules. Page actions build a view model and fill its
 * dropdowns from fixed lists and from business-layer lookups. AutoMapper converts those lookups
 * from domain entities into MVC models before a view or partial view is rendered. Write actions
 * wrap the posted model in an HRRules model stamped with the session's Createdby value, map it to
 * the domain HRRules, pass it to the business layer and return its result string as JSON. The
 * session keys Roleid and Createdby are read throughout, and AddNewEmployee resets the
 * per-employee session lists.
 */
namespace LanroMex.Controllers.HR
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using TalvaroLocalApplication.BusinessLayer;
    using TalvaroTestApplication.Utilities;
    using TalvaroLocalApplication.BusinessLayer.Interfaces;
    using AutoMapper;
    using LanroMex.Models.HR;
    using TalvaroLocalApplication.BusinessLayer.DomainEntities;
    using LanroMex.Models;
    /// <summary>
    /// Summary description for HR
    /// </summary>
    [CustomAuthenticationFilter]
    public partial class HRController : Controller
    {
        /// <summary>
        /// Logger created by the constructor and handed to the business layer; no action in this
        /// class writes to it directly.
        /// </summary>
        INLogHelper _logHelper;
        /// <summary>
        /// Business layer used by every action for lookups and saves. MVC's default controller
        /// factory creates a controller per request, so each request gets its own instance.
        /// </summary>
        IHRBusinessLayer _hrBusiness;

        /// <summary>
        /// Builds its own dependencies instead of receiving them, so MVC's default factory can use
        /// this parameterless constructor. The logger must exist first because it is passed into
        /// the business layer.
        /// </summary>
        public HRController()
        {
             _logHelper = new NLogHelper();
             this._hrBusiness = new HRBusinessLayer(_logHelper);
        }
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult EmployeeRegistration()
        {
            return View();
        }


        //--------------------------------AddStaff----------------------------------

        public ActionResult StaffRegistration()
        {
            EmployeeRegistration _empForm = new EmployeeRegistration();

            // Joining type offers New and ReJoin after a "-Please Select-" entry at index 0.
            _empForm.EmpJoiningTypeList = new List<EmpJoiningType>()
            {
                new EmpJoiningType() {EJoiningType = "-Please Select-"},
                new EmpJoiningType() {EJoiningType = "New"},
                new EmpJoiningType() {EJoiningType = "ReJoin"}
            };

            // Convert.ToInt32 returns 0 when the Roleid session value is missing, so a user with
            // no role in session gets both appointment types. Only a role id of exactly 100 is
            // limited to Direct. Example: Roleid 100 gives two entries (placeholder, Direct), and
            // any other value, including a missing one, gives three.
            int RoleId = Convert.ToInt32(Session["Roleid"]);
            if (RoleId != 100)
            {
                _empForm.EmpAppointmenttypeList = new List<EmpAppointmenttype>()
            {
                new EmpAppointmenttype() {EAppointmenttype = "-Please Select-"},
                new EmpAppointmenttype() {EAppointmenttype = "Direct"},
                new EmpAppointmenttype() {EAppointmenttype = "Normal"}               
            };
            }
            else
            {
                _empForm.EmpAppointmenttypeList = new List<EmpAppointmenttype>()
            {
                new EmpAppointmenttype() {EAppointmenttype = "-Please Select-"},
                new EmpAppointmenttype() {EAppointmenttype = "Direct"}               
               
            };

            }
            // Categories come straight from the business layer with no placeholder added, unlike
            // the HRRules action, which prepends one.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> _empCategories = _hrBusiness.GetAllEmpCategories();
            _empForm.EmpCategoryList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(_empCategories);
           
            return View(_empForm);
        }

        /// <summary>
        /// Builds the full new-employee form for the category passed in, then resets every
        /// per-employee session list so the new record starts with empty collections.
        /// </summary>
        public ActionResult AddNewEmployee(int EmpCategoryId)
        {
            EmployeeRegistration _empForm = new EmployeeRegistration();
            // Report-to candidates depend on EmpCategoryId, so calling this action with different
            // categories yields different supervisor lists.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp> _reportToEmpList = _hrBusiness.GetReportToEmpid(EmpCategoryId);
            _empForm.ReporttoEmplist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ReporttoEmp>, List<LanroMex.Models.HR.ReporttoEmp>>(_reportToEmpList);


            // Holds only the placeholder; no employee data is loaded into this list here.
            _empForm.EmpDataList = new List<EmpData>()
            {
                new EmpData() {EmpUserName = "-Please Select-"}
            };


            _empForm.EmpSexList = new List<EmpSex>()
            {
                new EmpSex() {ESex = "-Please Select-"},
                new EmpSex() {ESex = "Male"},
                new EmpSex() {ESex = "Female"}
            };
            _empForm.EmpMaritalStatusList = new List<EmpMaritalStatus>()
            {
                new EmpMaritalStatus() {EMaritalStatus = "-Please Select-"},
                new EmpMaritalStatus() {EMaritalStatus = "Single"},
                new EmpMaritalStatus() {EMaritalStatus = "Married"},
                new EmpMaritalStatus() {EMaritalStatus = "Divorced"},
                new EmpMaritalStatus() {EMaritalStatus = "Widower"},
            };

            // Roles are fetched here but are only assigned to EmpRoleList further down, after
            // departments are loaded.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole> _empUR = _hrBusiness.GetUserRoles();
            List<LanroMex.Models.UserRole> _empRoles = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.UserRole>, List<LanroMex.Models.UserRole>>(_empUR);
            _empForm.EmpJobTypeList = new List<EmpJobType>()
            {
                new EmpJobType() {EJobType = "-Please Select-"},
                new EmpJobType() {EJobType = "Permanent"},
                new EmpJobType() {EJobType = "Semi Permanent/Contractual"},
                new EmpJobType() {EJobType = "Temporary"}
            };

            // Transit days are the eight whole numbers 0 through 7, with no placeholder entry, so
            // 0 is the first choice.
            _empForm.EmpTransitDaysList = new List<EmpTransitDays>()
            {
                new EmpTransitDays() {ETransitdayno = 0},
                new EmpTransitDays() {ETransitdayno = 1},
                new EmpTransitDays() {ETransitdayno = 2},
                new EmpTransitDays() {ETransitdayno = 3},
                new EmpTransitDays() {ETransitdayno = 4},
                new EmpTransitDays() {ETransitdayno = 5},
                new EmpTransitDays() {ETransitdayno = 6},
                new EmpTransitDays() {ETransitdayno = 7},
            };

            // Departments, banks, designations and cost centres all follow the same fetch-then-map
            // pattern. Each mapped list is assigned unchanged, with no placeholder.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDepartments> _empDeptList= _hrBusiness.GetAllDeparments();
            List<LanroMex.Models.HR.EmpDepartments> _empDepList= Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDepartments>, List<LanroMex.Models.HR.EmpDepartments>>(_empDeptList);
            _empForm.EmpDeptList = _empDepList;


            _empForm.EmpRoleList = _empRoles;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails> _bankList = _hrBusiness.GetEmployeeBanks();
            List<LanroMex.Models.BankDetails> _empbankList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.BankDetails>, List<LanroMex.Models.BankDetails>>(_bankList);
            _empForm.BankNamesList = _empbankList;

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations> _Designations = _hrBusiness.GetAllDesignations();
            List<LanroMex.Models.Designations> _desigList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.Designations>, List<LanroMex.Models.Designations>>(_Designations);
            _empForm.DesignationList = _desigList;


            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> _cclist = _hrBusiness.GetAllCostCenters();
            List<LanroMex.Models.CostCenter> __ccodelist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(_cclist);
            _empForm.CCCodesList = __ccodelist;

            // SalaryAccess ends up as one of three strings, and the role-name check runs first, so
            // an unconfigured record never reaches the id comparison. It is "NotConfigured" when
            // the returned role name is "NotConfigured", "Exist" when the configured role id
            // equals the login role, and "NotExist" otherwise. Example: configured RoleId 5 with
            // session Roleid 5 gives "Exist", while session Roleid 7 gives "NotExist".
            TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryAccessRoleData _salRole = _hrBusiness.GetStaffSalaryAccessRole();
            _empForm.SalaryAccessRoleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.StaffSalaryAccessRoleData, LanroMex.Models.HR.StaffSalaryAccessRoleData>(_salRole);
            // A missing Roleid converts to 0, which matches only a configured RoleId of 0.
            int _loginRoleId = Convert.ToInt32(Session["Roleid"]);
            if (_empForm.SalaryAccessRoleData.RoleName == "NotConfigured")
            {
                _empForm.SalaryAccess = "NotConfigured";
            }
            else if (_empForm.SalaryAccessRoleData.RoleId == _loginRoleId)
            {
                _empForm.SalaryAccess = "Exist";
            }
            else
            {
                _empForm.SalaryAccess = "NotExist";
            }
            // The same new list object is assigned under both the plain key and the Edit key. The
            // same is done below for children, academic and technical qualifications, experience
            // and documents.
            List<FamilyMember> familyMemberList = new List<FamilyMember>();
            Session["FamilyMember"] = familyMemberList;
            Session["EditFamilyMember"] = familyMemberList;



            List<Childrens> childrensList = new List<Childrens>();
            Session["Childrens"] = childrensList;
            Session["EditChildrens"] = childrensList;


            List<AcademicQualification> acedamicList = new List<AcademicQualification>();
            Session["AcademicQualification"] = acedamicList;
            Session["EditAcademicQualification"] = acedamicList;


            List<TechnicalQualification> technicalQualificationsList = new List<TechnicalQualification>();

            Session["TechnicalQualification"] = technicalQualificationsList;
            Session["EditTechnicalQualification"] = technicalQualificationsList;
       

            List<ExperienceHistory> ExperienceHistoryList = new List<ExperienceHistory>();
            Session["ExperienceHistory"] = ExperienceHistoryList;
            Session["EditExperienceHistory"] = ExperienceHistoryList;


            List<EmpDocument> empDocumentList = new List<EmpDocument>();
            Session["EmpDocument"] = empDocumentList;
            Session["EditEmpDocument"] = empDocumentList;

            Session["EmpAction"] = "New";

            // The document list is reset last, and unlike the others it has no Edit counterpart.
            List<LanroMex.Models.HR.Doclist> Doclist = new List<LanroMex.Models.HR.Doclist>();
            Session["Doclist"] = Doclist;
            return View(_empForm);
        }

        public ActionResult AddEmpCategory()
        {
            // Partial form for adding a category, in which the existing categories are offered as
            // report-to choices.
            EmpCategorys _empNew = new EmpCategorys();

            List<EmpCategorys> _empCatList = new List<EmpCategorys>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> _EmpCatCategories = _hrBusiness.GetAllEmpCategories();
            _empCatList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(_EmpCatCategories);

            // With no categories, EmpReportToCategorysList keeps whatever value the EmpCategorys
            // model gives it by default.
            if (_empCatList.Count > 0)
            {
                _empNew.EmpReportToCategorysList = _empCatList;
            }

            return PartialView(_empNew);
        }
        public ActionResult ShowEmployeeGrid()
        {
            
            return View();
        }


        //-----------------------------HRRules-------------------------------------------

        public ActionResult HRRules()
        {
            // Model for the HR rules page, carrying cost centres and employee categories for the
            // rule screens.
            HRRules _hrRuleForm = new HRRules();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> _cclist = _hrBusiness.GetAllCostCenters();

            List<LanroMex.Models.CostCenter> __ccodelist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(_cclist);

            _hrRuleForm.CCCodesList = __ccodelist;


            List<EmpCategorys> _empCategories = new List<EmpCategorys>();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> _EmpCatCategories = _hrBusiness.GetAllEmpCategories();
            _empCategories = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(_EmpCatCategories);
            // Example: three categories produce four entries, with "SelectAll" (id 0) at index 0
            // followed by the three. No categories produce a single "-Please Select-" entry, also
            // with id 0, so code receiving the selection cannot tell the two cases apart by id.
            if (_empCategories.Count > 0)
            {
                _hrRuleForm.EmpCategorysList = _empCategories;

                // EmpCategorysList and _empCategories are the same object, so this Insert changes
                // the mapped list itself.
                _hrRuleForm.EmpCategorysList.Insert(0,
                                                   new EmpCategorys()
                                                   {
                                                       CategoryId = 0,
                                                       CategoryName = "SelectAll"
                                                   }
                                                   );
            }
            else
            {
                _hrRuleForm.EmpCategorysList = new List<EmpCategorys>(){
                     new EmpCategorys() {CategoryId = 0,CategoryName = "-Please Select-" }
                 
                };
            }

            return View(_hrRuleForm);
        }

        public ActionResult HolidaysRules()
        {
            Holidays _holidayForm = new Holidays();

            // Holiday types have no placeholder; "Optional" is the first entry.
            _holidayForm.HolidayTypeslist = new List<HolidayTypes>()
            {
                new HolidayTypes() { HolidayTypeName = "Optional"},
                new HolidayTypes() { HolidayTypeName = "Normal"}
            };
            // States come from the cost-centre state list, the same source that
            // BindAllCostCenterStates and ELorPaidLeave use.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> CostCenterstatesList = _hrBusiness.GetCostCenterStatesList();
            List<LanroMex.Models.State> CCStateList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(CostCenterstatesList);
            _holidayForm.hoilidayStatesList = CCStateList;
            return View(_holidayForm);
        }

        /// <summary>
        ///  Getting All the Holidays
        /// </summary>
        /// <returns></returns>
        public ActionResult GetAllHolidays()
        {
            // Returns the holidays grid partial, with each holiday whose date has passed flagged
            // through pastDate.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Holidays> HolidaysList = _hrBusiness.GetAllHolidays();
            List<LanroMex.Models.HR.Holidays> returnHolde = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.Holidays>, List<LanroMex.Models.HR.Holidays>>(HolidaysList);
            foreach (LanroMex.Models.HR.Holidays hList in returnHolde)
            {
                // Convert.ToDateTime parses with the current culture. It returns DateTime.MinValue
                // for a null string, which counts as past, and throws FormatException for text it
                // cannot parse. A date given without a time parses as midnight and is compared
                // with the current time, so a holiday on the current day is already flagged as
                // past.
                DateTime existingdt = Convert.ToDateTime(hList.HolidayDate);
                DateTime dtCur = DateTime.Now;

                // pastDate is only ever set here, never cleared, so future holidays keep whatever
                // value the mapping gave them.
                if (existingdt < dtCur)
                {
                    hList.pastDate = 1;
                }
            }
            return PartialView("HolidaysGrid", returnHolde);
        }

        /// <summary>
        /// Inserting Holidays
        /// </summary>
        /// <param name="holidayData"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult InsertHolidays(LanroMex.Models.HR.Holidays holidayData)
        {
            string result = "";
            try
            {
                // The posted holiday is wrapped in HRRules so that every rule type reaches the
                // business layer through the one domain HRRules mapping. Only HolidaysData and
                // CreatedBy are set.
                HRRules objHRRules = new HRRules();
                objHRRules.HolidaysData = holidayData;
                // Session["Createdby"] must be present. If it is missing, the indexer yields null
                // and ToString throws NullReferenceException, which the catch rethrows.
                objHRRules.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules _hrRules = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                _hrRules = Mapper.Map<LanroMex.Models.HR.HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(objHRRules);

                // result is the business layer's string, sent back as JSON of the form {"result":
                // ...}.
                result = _hrBusiness.SaveNewHoliday(_hrRules);
            }
            catch (Exception ex)
            {
                // The catch adds no handling, so any exception leaves the action and no JSON is
                // returned.
                throw ex;
            }
            return Json(new { result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        ///  Deleting the Holidays
        /// </summary>
        /// <param name="Holidayname"></param>
        /// <param name="Holidaydate"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult DeleteHolidays(string Holidayname, string Holidaydate)
        {
            string result = "Error";
            try
            {
                HRRules objHRRules = new HRRules();
                LanroMex.Models.HR.Holidays holidayData = new LanroMex.Models.HR.Holidays();
                holidayData.HolidayName = Holidayname;
                holidayData.HolidayDate = Holidaydate;
                // Only the name, the date and the Action value "Delete" are filled in, which
                // separates this request from an insert that uses the same holiday model; every
                // other field keeps its default.
                holidayData.Action = "Delete";
                 objHRRules.HolidaysData = holidayData;
                objHRRules.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules _hrRules = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                _hrRules = Mapper.Map<LanroMex.Models.HR.HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(objHRRules);

                // If DeleteHoliday returns normally, its string replaces the initial "Error".
                result =  _hrBusiness.DeleteHoliday(_hrRules);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result }, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Binding the Charge/Cost Centers
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult BindAllCccodes()
        {
            // Returns cost centres as JSON. Json without AllowGet refuses only GET requests, and
            // this action accepts POST only.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter> _cclist = _hrBusiness.GetAllCostCenters();
            List<LanroMex.Models.CostCenter> cccodelist = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.CostCenter>, List<LanroMex.Models.CostCenter>>(_cclist);
            return Json(cccodelist);
        }

        /// <summary>
        /// Gettin all the Employee Categories
        /// </summary>
        /// <returns></returns>
        public ActionResult GetAllEmpCategories()
        {
            // Assiging the Ouput to Output Object list
            List<LanroMex.Models.HR.EmpCategorys> EmpCategoryList = new List<LanroMex.Models.HR.EmpCategorys>();

            // Getting all Employee Categories
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> _empCategories = _hrBusiness.GetAllEmpCategories();
            // Assiging the Ouput to Output Object list            
            EmpCategoryList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(_empCategories);

            // Returning the Employee Category List as Partial View
            return PartialView("EmployeeCategoriesGrid", EmpCategoryList);
        }

        /// <summary>
        /// INserting the New EMployee Category
        /// </summary>
        /// <param name="CategoryData"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult InsertNewEmpCategory(LanroMex.Models.HR.EmpCategorys CategoryData)
        {
            string result = "";
            try
            {
                // Follows the same wrap-and-map path as InsertHolidays, with the category carried
                // in EmpCategorysData.
                HRRules objHRRules = new HRRules();
                objHRRules.EmpCategorysData = CategoryData;
                objHRRules.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules _hrRules = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                _hrRules = Mapper.Map<LanroMex.Models.HR.HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(objHRRules);

                result = _hrBusiness.SaveNewEmpCategory(_hrRules);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Binding all the Cost Center States
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult BindAllCostCenterStates()
        {
            // Uses the same state source as HolidaysRules, but returns the states as JSON instead
            // of a view model.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> CostCenterstatesList = _hrBusiness.GetCostCenterStatesList();
            List<LanroMex.Models.State> CCStateList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(CostCenterstatesList);
            return Json(CCStateList);
        }


        //-----------------------------------ELorPaidLeaveObj------------------------------------------
        public ActionResult ELorPaidLeave()
        {
            // Builds the leave rule partial from leave types, a category placeholder, cost-centre
            // states, the currently active rule and the crediting periods.
            ELorPaidLeaveRule _EorPItem = new ELorPaidLeaveRule();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveTypes> _LeavetList = _hrBusiness.GetEmpLeaveTypes();
            List<LanroMex.Models.HR.LeaveTypes> _LeaveList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveTypes>, List<LanroMex.Models.HR.LeaveTypes>>(_LeavetList);
             _EorPItem.LeaveTypeslist = _LeaveList;

             LanroMex.Models.HR.EmpCategorys _empObj = new LanroMex.Models.HR.EmpCategorys();
             _empObj.CategoryId = 0;
             _empObj.CategoryName = "-Please Select-";
              // Nothing in this action assigns elofpaidleaveCategorysList, so the call relies on
              // the ELorPaidLeaveRule model creating that list itself. This action adds only the
              // placeholder with id 0.
              _EorPItem.elofpaidleaveCategorysList.Insert(0, _empObj);


             List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State> eleorfpaidleaveStateList = _hrBusiness.GetCostCenterStatesList();
             List<LanroMex.Models.State> CCLeavesList= Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.State>, List<LanroMex.Models.State>>(eleorfpaidleaveStateList);
               _EorPItem.elofpaidleaveStatesList = CCLeavesList;


               // The business layer's record of the existing rule is mapped into
               // CurrentActiveRuleData, so the page opens with the active rule available.
               TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ExistingElPaidLeave _existingData = _hrBusiness.CheckCustomLeaveExistForPageload();

               _EorPItem.CurrentActiveRuleData = Mapper.Map<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ExistingElPaidLeave, LanroMex.Models.HR.ExistingElPaidLeave>(_existingData);
          
             // Crediting periods are fixed as Monthly, Quarterly and Yearly, with no placeholder.
             _EorPItem.LeavesCreditedPortionslst = new List<LanroMex.Models.HR.LeavesCreditedPortions>()
             {
                        new LanroMex.Models.HR.LeavesCreditedPortions() { Type = "Monthly"},
                        new LanroMex.Models.HR.LeavesCreditedPortions() { Type = "Quarterly"},
                        new LanroMex.Models.HR.LeavesCreditedPortions() { Type = "Yearly"}
             };

             return PartialView(_EorPItem);
        }

        /// <summary>
        /// Getting All the El Paid Leaves
        /// </summary>
        /// <returns></returns>
        public ActionResult GetAllELorPaidLeaves()
        {
            // Renders the leave rules grid from the mapped list without any per-row changes,
            // unlike the holiday grid.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ELorPaidLeaveRule> ELPaidLeaves = _hrBusiness.GetAllLPaidLeavesData();
            List<LanroMex.Models.HR.ELorPaidLeaveRule> returnHolde = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.ELorPaidLeaveRule>, List<LanroMex.Models.HR.ELorPaidLeaveRule>>(ELPaidLeaves);
            return PartialView("LeavesGrid", returnHolde);
        }

        /// <summary>
        /// Inserting the E PaidLeaves
        /// </summary>
        /// <param name="leaveData"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult InsertELorPaidLeaves(LanroMex.Models.HR.ELorPaidLeaveRule leaveData)
        {
            string result = "";
            try
            {
                // Follows the same wrap-and-map path as the other saves, with the posted rule
                // carried in ELorPaidLeaveRuleData.
                HRRules objHRRules = new HRRules();
                objHRRules.ELorPaidLeaveRuleData = leaveData;
                objHRRules.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules _hrRules = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                _hrRules = Mapper.Map<LanroMex.Models.HR.HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(objHRRules);

                result = _hrBusiness.SaveELorPaidLeaveRule(_hrRules);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result }, JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        public JsonResult DeleteELorPaidLeavess(LanroMex.Models.HR.ELorPaidLeaveRule leaveData)
        {
              string result = "Error";
            try
            {
                // Deletion posts the whole rule model rather than individual key fields, wrapped
                // exactly as the insert does.
                HRRules objHRRules = new HRRules();
                objHRRules.ELorPaidLeaveRuleData = leaveData;
                objHRRules.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules _hrRules = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                _hrRules = Mapper.Map<LanroMex.Models.HR.HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(objHRRules);

                result = _hrBusiness.DeleteELPaidLeave(_hrRules);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Binding the Categories to Other Leaves
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult GetEmpCategoriesForOtherLeaves(int Leavetypeid)
        {
            // Returns as JSON the categories that the business layer offers for the leave type
            // given by Leavetypeid.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> _empCategories = _hrBusiness.GetEmpCategoriesForOtherLeaves(Leavetypeid);
            List<LanroMex.Models.HR.EmpCategorys> _empCategoriesList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(_empCategories);
            return Json(_empCategoriesList);
        }

        /// <summary>
        /// Binding the Remianing Leaveso
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public JsonResult GetRemainingLeaves()
        {
            // Returns whatever GetEmpLeaveTypes yields, the same call ELorPaidLeave uses when it
            // builds the page.
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveTypes> _LeavetList = _hrBusiness.GetEmpLeaveTypes();
            List<LanroMex.Models.HR.LeaveTypes> _LeaveList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.LeaveTypes>, List<LanroMex.Models.HR.LeaveTypes>>(_LeavetList);
             return Json(_LeaveList);
        }


        /// <summary>
        /// Checking Leave Is Exist or not
        /// </summary>
        /// <param name="leavetypeid"></param>
        /// <param name="CategoryId"></param>
        /// <param name="States"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult CheckifLeaveExist(int leavetypeid, int CategoryId, string States)
        {
            // States arrives as one string and is passed on unchanged. Existtype is the business
            // layer's string answer, returned as {"Existtype": ...}.
            string Existtype = _hrBusiness.CheckCustomLeaveExist(leavetypeid, CategoryId, States);          
            return Json(new { Existtype }, JsonRequestBehavior.AllowGet);
        }


        //------------------------------------AdvanceRulesObj----------------------------------------
        public ActionResult AdvanceRules()
        {
            // Advance rules page, filled with categories from a lookup specific to advance rules,
            // DCA codes for HR rules and two sub-DCA lists.
            AdvanceRules _advanceObj = new AdvanceRules();

            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys> _empAdvanceCategories = _hrBusiness.GetEmpCategoriesForAdvanceRule();
            List<LanroMex.Models.HR.EmpCategorys> _advanceEmpCategories = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpCategorys>, List<LanroMex.Models.HR.EmpCategorys>>(_empAdvanceCategories);
             _advanceObj.AdvanceRuleCategorysList = _advanceEmpCategories;


             List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA> _dcaList = _hrBusiness.GetDCAForHRRules();

             _advanceObj.DCACodes = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.DCA>, List<LanroMex.Models.DCA>>(_dcaList);
            
             // Both sub-DCA lists start with only a placeholder whose code and id string are both
             // "-Please Select-". No sub-DCA codes are loaded by this action.
             _advanceObj.SASubDCACodes = new List<LanroMex.Models.SubDCA>()
            {
                new LanroMex.Models.SubDCA() {SubDCACode = "-Please Select-",SubDCAIDSTR = "-Please Select-"}                
            };


            _advanceObj.LTASubDCACodes = new List<LanroMex.Models.SubDCA>()
            {
                new LanroMex.Models.SubDCA() {SubDCACode = "-Please Select-",SubDCAIDSTR = "-Please Select-"}                
            };

            return View(_advanceObj);
        }

        /// <summary>
        /// Insert and update the Advance Rule to the Server
        /// </summary>
        /// <param name="AdvData"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult SaveHRAdvanceRule(LanroMex.Models.HR.AdvanceRules AdvData)
        {
            string result = "";
            try
            {
                // The controller sends the same HRRules shape for a new or an existing advance
                // rule, leaving SaveHRAdvanceRule to handle the difference.
                HRRules objHRRules = new HRRules();
                objHRRules.AdvanceRuleData = AdvData;
                objHRRules.CreatedBy = Session["Createdby"].ToString();

                TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules _hrRules = new TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules();
                _hrRules = Mapper.Map<LanroMex.Models.HR.HRRules, TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.HRRules>(objHRRules);

                result = _hrBusiness.SaveHRAdvanceRule(_hrRules);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Json(new { result }, JsonRequestBehavior.AllowGet);
        }            




    }
}
