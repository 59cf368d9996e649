/*
 * Keeps per-session working lists for an employee form while it is being filled in: family
 * members, children, academic and technical qualifications, experience history, documents and
 * sample pictures. Most lists sit in Session under a plain key when Session["EmpAction"] is
 * exactly "New" and under an "Edit"-prefixed key otherwise. Insert actions append an item unless
 * one with the same key field is already stored, Delete actions remove every item matching a name,
 * and Grid actions render the current list as a partial view. Apart from SamplePictures, which
 * creates the sample picture list, these actions never create the lists, so EmpAction and the
 * lists must be in session before any of them runs. JSON replies carry a ValidationMessage of
 * "Submited", "Exist", "Deleted" or "Not Exist", or an empty string where no branch sets one.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using LanroMex.Models;
using LanroMex.Models.HR;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using ClosedXML.Excel;
using System.IO;
using AutoMapper;
using System.Web.UI.WebControls;
using LanroMex.Utilities;
using System.Data.SqlClient;
using System.Configuration;
using static LanroMex.Utilities.Configuration.ConnectionConfig;
/////PDF-----//
using iTextSharp.text.pdf;
using System.Web.Configuration;

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {
        /// <summary>
        /// Removes every family member whose FMName equals Name from the list for the current mode.
        /// If two entries share that name, both are removed and the reply is "Deleted". A name with
        /// no match leaves the list as it was and yields "Not Exist".
        /// </summary>
        [HttpPost]
        public JsonResult DeleteFamilyMemberData(string Name)
        {
            string validationMesage = "";
            try
            {
                // If EmpAction is missing, ToString on null throws NullReferenceException, which
                // the catch below passes on unchanged. Only the exact, case-sensitive value "New"
                // selects the new-employee keys; any other value, "new" included, selects the Edit
                // keys.
                string pageAction = Session["EmpAction"].ToString();
                // This empty list is replaced by the session list in both branches. If the chosen
                // session key holds no list, the cast gives null and Any throws
                // ArgumentNullException.
                List<FamilyMember> objFamilyMemberModel = new List<FamilyMember>();
                if (pageAction == "New")
                {
                    objFamilyMemberModel = ((List<FamilyMember>)Session["FamilyMember"]);

                    // Any only decides which message to return; RemoveAll on its own would already
                    // do nothing when no entry matches.
                    bool isExists = objFamilyMemberModel.Any(item => item.FMName == Name);
                    if (isExists == true)
                    {
                        objFamilyMemberModel.RemoveAll(x => x.FMName == Name);
                        validationMesage = "Deleted";
                    }
                    else
                    {
                        validationMesage = "Not Exist";
                    }
                }
                else
                {
                    objFamilyMemberModel = ((List<FamilyMember>)Session["EditFamilyMember"]);

                    bool isExists = objFamilyMemberModel.Any(item => item.FMName == Name);
                    if (isExists == true)
                    {
                        objFamilyMemberModel.RemoveAll(x => x.FMName == Name);
                        validationMesage = "Deleted";
                    }
                    else
                    {
                        validationMesage = "Not Exist";
                    }
                }

                // The list is stored back under the same key it was read from, so later reads of
                // that key see the removal.
                if (pageAction == "New")
                {
                    Session["FamilyMember"] = objFamilyMemberModel;
                }
                else
                {
                    Session["EditFamilyMember"] = objFamilyMemberModel;
                }

            }
            catch (Exception)
            {
                // throw; rethrows the original exception with its stack trace, so the client gets
                // a server error instead of a JSON message.
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Renders the child entry dialog without a model; the entered data comes back through
        /// InsertChildMemberData.
        /// </summary>
        public ActionResult AddEmpChildMember()
        {
            return PartialView();
        }

        /// <summary>
        /// Adds chData to the children list for the current mode unless an entry with the same
        /// ChildName exists, which makes ChildName the key that DeleteChildMemberData removes by.
        /// With "A" stored, posting "A" again returns "Exist" and changes nothing; posting "B"
        /// appends it and returns "Submited".
        /// </summary>
        [HttpPost]
        public JsonResult InsertChildMemberData(Childrens chData)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<Childrens> objchModel = new List<Childrens>();
                if (pageAction == "New")
                {
                    objchModel = (List<Childrens>)Session["Childrens"];
                }
                else
                {
                    objchModel = (List<Childrens>)Session["EditChildrens"];
                }

                // String == is an ordinal, case-sensitive comparison, so "Ann" and "ann" count as
                // different children, while two null names count as equal.
                bool isExists = objchModel.Any(item => item.ChildName == chData.ChildName);
                if (isExists == true)
                {
                    validationMesage = "Exist";
                }
                else
                {
                    // The list is stored back only after a successful add; the "Exist" path leaves
                    // session untouched.
                    objchModel.Add(chData);
                    if (pageAction == "New")
                    {
                        Session["Childrens"] = objchModel;
                    }
                    else
                    {
                        Session["EditChildrens"] = objchModel;
                    }
                    validationMesage = "Submited";
                }
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders whatever the mode's session key holds. If that list was never stored, the cast
        /// yields null and the partial view receives a null model.
        /// </summary>
        public ActionResult ChildrenGrid()
        {
            string pageAction = Session["EmpAction"].ToString();
            List<Childrens> objchModel = new List<Childrens>();
            if (pageAction == "New")
            {
                objchModel = (List<Childrens>)Session["Childrens"];

            }
            else
            {
                objchModel = (List<Childrens>)Session["EditChildrens"];
            }

            return PartialView(objchModel);
        }

        /// <summary>
        /// Removes all children whose ChildName equals Name, which is the same field
        /// InsertChildMemberData uses to reject duplicates.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteChildMemberData(string Name)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<Childrens> objchModel = new List<Childrens>();

                if (pageAction == "New")
                {
                    objchModel = (List<Childrens>)Session["Childrens"];
                }
                else
                {
                    objchModel = (List<Childrens>)Session["EditChildrens"];
                }

                bool isExists = objchModel.Any(item => item.ChildName == Name);
                if (isExists == true)
                {
                    objchModel.RemoveAll(x => x.ChildName == Name);
                    validationMesage = "Deleted";
                }
                else
                {
                    validationMesage = "Not Exist";
                }
                // The list is stored back even after "Not Exist", so the unchanged list is simply
                // stored again.
                if (pageAction == "New")
                {
                    Session["Childrens"] = objchModel;
                }
                else
                {
                    Session["EditChildrens"] = objchModel;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Builds the model for the academic qualification dialog. Degrees come from
        /// _hrBusiness.GetEmpDegrees and are converted to the view-model EmpDegrees by AutoMapper,
        /// which needs a map between these two types to be configured. The year choices run from
        /// 1951 to the current year.
        /// </summary>
        public ActionResult AddEmpAcademicQualification()
        {
            AcademicQualification objaqModel = new AcademicQualification();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDegrees> Degree = _hrBusiness.GetEmpDegrees();
            objaqModel.DegreeList = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDegrees>, List<EmpDegrees>>(Degree);
            int CurrentYear = Convert.ToInt32(System.DateTime.Now.Year.ToString());
            List<AcademicYears> yearList = new List<AcademicYears>();
            // Both ends are inclusive, so for a current year Y the list holds Y − 1950 ascending
            // entries starting at 1951; a current year of 1960 would give ten entries, 1951 to
            // 1960.
            for (int i = 1951; i <= CurrentYear; i++)
            {
                var tmpQualification = new AcademicYears();
                tmpQualification.Year = i;
                yearList.Add(tmpQualification);
            }
            objaqModel.AcademicYearsList = yearList;

            return PartialView(objaqModel);
        }

        /// <summary>
        /// AcademicClass is the uniqueness key. A second qualification with the same AcademicClass
        /// is refused with "Exist" even if its other fields differ, and
        /// DeleteAcademicQualificationData removes by this same field.
        /// </summary>
        [HttpPost]
        public JsonResult InsertAcademicQualificationData(AcademicQualification aqData)
        {
            string validationMesage = "";
            try
            {
                List<AcademicQualification> objaqModel = new List<AcademicQualification>();
                string pageAction = Session["EmpAction"].ToString();
                if (pageAction == "New")
                {
                    objaqModel = (List<AcademicQualification>)Session["AcademicQualification"];
                }
                else
                {
                    objaqModel = (List<AcademicQualification>)Session["EditAcademicQualification"];
                }

                bool isExists = objaqModel.Any(item => item.AcademicClass == aqData.AcademicClass);
                if (isExists == true)
                {
                    validationMesage = "Exist";
                }
                else
                {
                    objaqModel.Add(aqData);
                    if (pageAction == "New")
                    {
                        Session["AcademicQualification"] = objaqModel;
                    }
                    else
                    {
                        Session["EditAcademicQualification"] = objaqModel;
                    }
                    validationMesage = "Submited";
                }
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the academic qualification list for the current mode; the model is null if that
        /// key was never filled.
        /// </summary>
        public ActionResult AcademicQualificationGrid()
        {
            string pageAction = Session["EmpAction"].ToString();
            List<AcademicQualification> objaqModel = new List<AcademicQualification>();
            if (pageAction == "New")
            {
                objaqModel = ((List<AcademicQualification>)Session["AcademicQualification"]);

            }
            else
            {
                objaqModel = ((List<AcademicQualification>)Session["EditAcademicQualification"]);
            }
            return PartialView(objaqModel);
        }

        /// <summary>
        /// AcademicClassName is matched exactly against AcademicClass, and every matching entry is
        /// removed in one call.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteAcademicQualificationData(string AcademicClassName)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<AcademicQualification> objaqModel = new List<AcademicQualification>();
                if (pageAction == "New")
                {
                    objaqModel = ((List<AcademicQualification>)Session["AcademicQualification"]);
                }
                else
                {
                    objaqModel = ((List<AcademicQualification>)Session["EditAcademicQualification"]);
                }

                bool isExists = objaqModel.Any(item => item.AcademicClass == AcademicClassName);
                if (isExists == true)
                {
                    objaqModel.RemoveAll(x => x.AcademicClass == AcademicClassName);
                    validationMesage = "Deleted";
                }
                else
                {
                    validationMesage = "Not Exist";
                }
                if (pageAction == "New")
                {
                    Session["AcademicQualification"] = objaqModel;
                }
                else
                {
                    Session["EditAcademicQualification"] = objaqModel;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Renders the technical qualification dialog without a model; its data is posted to
        /// InsertTechnicalQualificationData.
        /// </summary>
        public ActionResult AddEmpTechnicalQualification()
        {
            return PartialView();
        }

        /// <summary>
        /// TechnicalSkill is the key here: a skill already in the list returns "Exist", and
        /// otherwise the whole tqData object is appended for the current mode.
        /// </summary>
        [HttpPost]
        public JsonResult InsertTechnicalQualificationData(TechnicalQualification tqData)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<TechnicalQualification> objtqModel = new List<TechnicalQualification>();
                if (pageAction == "New")
                {
                    objtqModel = (List<TechnicalQualification>)Session["TechnicalQualification"];
                }
                else
                {
                    objtqModel = (List<TechnicalQualification>)Session["EditTechnicalQualification"];
                }

                bool isExists = objtqModel.Any(item => item.TechnicalSkill == tqData.TechnicalSkill);
                if (isExists == true)
                {
                    validationMesage = "Exist";
                }
                else
                {
                    objtqModel.Add(tqData);
                    if (pageAction == "New")
                    {
                        Session["TechnicalQualification"] = objtqModel;
                    }
                    else
                    {
                        Session["EditTechnicalQualification"] = objtqModel;
                    }
                    validationMesage = "Submited";
                }

            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the technical qualification list for the current mode, passing null through if
        /// the key holds nothing.
        /// </summary>
        public ActionResult TechnicalQualificationGrid()
        {
            string pageAction = Session["EmpAction"].ToString();
            List<TechnicalQualification> objtqModel = new List<TechnicalQualification>();
            if (pageAction == "New")
            {
                objtqModel = (List<TechnicalQualification>)Session["TechnicalQualification"];
            }
            else
            {
                objtqModel = (List<TechnicalQualification>)Session["EditTechnicalQualification"];
            }
            return PartialView(objtqModel);

        }

        /// <summary>
        /// SkillName is compared with TechnicalSkill, the same field the insert action checks, so
        /// an entry added there can be removed by the same text.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteTecgnicalQualificationData(string SkillName)
        {
            string validationMesage = "";
            try
            {
                List<TechnicalQualification> objtqModel = new List<TechnicalQualification>();
                string pageAction = Session["EmpAction"].ToString();
                if (pageAction == "New")
                {
                    objtqModel = (List<TechnicalQualification>)Session["TechnicalQualification"];
                }
                else
                {
                    objtqModel = (List<TechnicalQualification>)Session["EditTechnicalQualification"];
                }

                bool isExists = objtqModel.Any(item => item.TechnicalSkill == SkillName);
                if (isExists == true)
                {
                    objtqModel.RemoveAll(x => x.TechnicalSkill == SkillName);
                    validationMesage = "Deleted";
                }
                else
                {
                    validationMesage = "Not Exist";
                }

                if (pageAction == "New")
                {
                    Session["TechnicalQualification"] = objtqModel;
                }
                else
                {
                    Session["EditTechnicalQualification"] = objtqModel;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
          JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the experience dialog model with the same 1951-to-current-year range as the
        /// academic dialog, stored in YearsList; unlike that dialog, it makes no business-layer
        /// call.
        /// </summary>
        public ActionResult AddEmpExperienceHistory()
        {
            ExperienceHistory objehModel = new ExperienceHistory();
            int CurrentYear = Convert.ToInt32(System.DateTime.Now.Year.ToString());
            List<AcademicYears> yearList = new List<AcademicYears>();
            for (int i = 1951; i <= CurrentYear; i++)
            {
                var tmpQualification = new AcademicYears();
                tmpQualification.Year = i;
                yearList.Add(tmpQualification);
            }
            objehModel.YearsList = yearList;
            return PartialView(objehModel);
        }

        /// <summary>
        /// OrganisationName is the uniqueness key, so two entries for the same organisation cannot
        /// both be stored; the second one returns "Exist" and is dropped.
        /// </summary>
        [HttpPost]
        public JsonResult InsertExperienceHistoryData(ExperienceHistory historyData)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<ExperienceHistory> objehModel = new List<ExperienceHistory>();

                if (pageAction == "New")
                {
                    objehModel = (List<ExperienceHistory>)Session["ExperienceHistory"];
                }
                else
                {
                    objehModel = (List<ExperienceHistory>)Session["EditExperienceHistory"];
                }

                bool isExists = objehModel.Any(item => item.OrganisationName == historyData.OrganisationName);
                if (isExists == true)
                {
                    validationMesage = "Exist";
                }
                else
                {
                    objehModel.Add(historyData);
                    if (pageAction == "New")
                    {
                        Session["ExperienceHistory"] = objehModel;
                    }
                    else
                    {
                        Session["EditExperienceHistory"] = objehModel;
                    }
                    validationMesage = "Submited";
                }
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the experience list for the current mode; a missing key gives the view a null
        /// model.
        /// </summary>
        public ActionResult ExperienceHistoryGrid()
        {
            string pageAction = Session["EmpAction"].ToString();
            List<ExperienceHistory> objehModel = new List<ExperienceHistory>();
            if (pageAction == "New")
            {
                objehModel = (List<ExperienceHistory>)Session["ExperienceHistory"];
            }
            else
            {
                objehModel = (List<ExperienceHistory>)Session["EditExperienceHistory"];
            }
            return PartialView(objehModel);
        }

        /// <summary>
        /// Every entry whose OrganisationName equals the argument is removed at once.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteExperienceHistoryData(string OrganisationName)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<ExperienceHistory> objehModel = new List<ExperienceHistory>();
                if (pageAction == "New")
                {
                    objehModel = (List<ExperienceHistory>)Session["ExperienceHistory"];
                }
                else
                {
                    objehModel = (List<ExperienceHistory>)Session["EditExperienceHistory"];
                }

                bool isExists = objehModel.Any(item => item.OrganisationName == OrganisationName);
                if (isExists == true)
                {
                    objehModel.RemoveAll(x => x.OrganisationName == OrganisationName);
                    validationMesage = "Deleted";
                }
                else
                {
                    validationMesage = "Not Exist";
                }
                if (pageAction == "New")
                {
                    Session["ExperienceHistory"] = objehModel;
                }
                else
                {
                    Session["EditExperienceHistory"] = objehModel;
                }


            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
          JsonRequestBehavior.AllowGet);

        }

        /*********Document Upload Partial View Methods ***********/
        public ActionResult AddEmpDocument()
        {
            // Loads the list from _hrBusiness.GetEmpDocuments and maps it through AutoMapper into
            // EmpDocumentslst for the upload dialog.
            EmpDocument objeddoModel = new EmpDocument();
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDocuments> edlst = _hrBusiness.GetEmpDocuments();
            objeddoModel.EmpDocumentslst = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmpDocuments>, List<EmpDocuments>>(edlst);
            return PartialView(objeddoModel);
        }

        /// <summary>
        /// This overload has no HTTP attribute, so it is the only candidate for GET requests; it
        /// returns an empty ValidationMessage without touching session. For POST, MVC picks the
        /// [HttpPost] overload below, because action selection prefers methods whose selector
        /// attribute matches.
        /// </summary>
        public JsonResult InsertEmpDocumentData(string name)
        {
            string validationMesage = "";
            return Json(new
            {
                ValidationMessage = validationMesage
            },
                 JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Keeps two parallel session lists: "EmpDocument" holds the full entries (bytes, path,
        /// file type and base64 text), and "Doclist" holds only their names for EmpDocumentGrid. It
        /// acts only when EmpAction is "New"; in any other mode it stores nothing and returns an
        /// empty ValidationMessage.
        /// </summary>
        [HttpPost]
        public JsonResult InsertEmpDocumentData(string name, byte[] ImageData, string Path, string filetype, string Pdfbase64)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<EmpDocument> objeddoModel = new List<EmpDocument>();
                if (pageAction == "New")
                {
                    List<Doclist> objedd1Model = new List<Doclist>();
                    // "Doclist" must already hold a list; otherwise the Add on a successful insert
                    // throws NullReferenceException.
                    objedd1Model = (List<Doclist>)Session["Doclist"];

                    objeddoModel = (List<EmpDocument>)Session["EmpDocument"];

                    // objedd2Model refers to the same list as objeddoModel, so adding through it
                    // adds to the list that was just checked for duplicates.
                    List<EmpDocument> objedd2Model = objeddoModel;

                    // Only the full list is checked for the name. The two lists stay in step
                    // because this action appends to both and DeleteEmpDocumentData removes from
                    // both.
                    bool isExists = objeddoModel.Any(item => item.DocName == name);
                    if (isExists == true)
                    {
                        validationMesage = "Exist";
                    }
                    else
                    {
                        // ImageData, Path, filetype and Pdfbase64 are stored as received on a new
                        // entry named name.
                        byte[] a1 = ImageData;
                        EmpDocument tmpQualification = new EmpDocument();
                        tmpQualification.DocName = name;
                        tmpQualification.DocBinaryData = a1;
                        tmpQualification.Path = Path;
                        tmpQualification.FileType = filetype;
                        tmpQualification.PDFBaseData = Pdfbase64;
                        objedd2Model.Add(tmpQualification);
                        Doclist tmpQualification2 = new Doclist();
                        tmpQualification2.Name = name;
                        objedd1Model.Add(tmpQualification2);

                        Session["Doclist"] = objedd1Model;
                        Session["EmpDocument"] = objedd2Model;
                        validationMesage = "Submited";
                    }

                }
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Both branches read "Doclist", so the grid shows that one name list in either mode, and
        /// it gets document names rather than document contents.
        /// </summary>
        public ActionResult EmpDocumentGrid()
        {
            string pageAction = Session["EmpAction"].ToString();
            List<Doclist> objcModel = new List<Doclist>();
            if (pageAction == "New")
            {
                objcModel = (List<Doclist>)Session["Doclist"];
            }
            else
            {
                objcModel = (List<Doclist>)Session["Doclist"];
            }
            return PartialView(objcModel);
        }

        /// <summary>
        /// Removes the document from the full list for the mode and from the shared "Doclist" name
        /// list so the two stay paired. "Doclist" is read in every mode and must hold a list, or
        /// RemoveAll throws once a match is found.
        /// </summary>
        [HttpPost]
        public JsonResult DeleteEmpDocumentData(string DocName)
        {
            string validationMesage = "";
            try
            {
                string pageAction = Session["EmpAction"].ToString();
                List<EmpDocument> objeddoModel = new List<EmpDocument>();
                List<Doclist> objedd1Model = (List<Doclist>)Session["Doclist"];
                if (pageAction == "New")
                {
                    objeddoModel = (List<EmpDocument>)Session["EmpDocument"];
                }
                else
                {
                    objeddoModel = (List<EmpDocument>)Session["EditEmpDocument"];
                }

                // Existence is judged on the full list only. If a name is in "Doclist" but not in
                // the full list, neither list changes and "Not Exist" is returned.
                bool isExists = objeddoModel.Any(item => item.DocName == DocName);
                if (isExists == true)
                {
                    objeddoModel.RemoveAll(x => x.DocName == DocName);
                    objedd1Model.RemoveAll(x => x.Name == DocName);
                    validationMesage = "Deleted";
                }
                else
                {
                    validationMesage = "Not Exist";
                }

                if (pageAction == "New")
                {
                    Session["EditEmpDocument"] = objeddoModel;
                }
                else
                {
                    Session["EditEmpDocument"] = objeddoModel;
                }
                // The name list is stored back in every mode, after any removal above.
                Session["Doclist"] = objedd1Model;
            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
          JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Puts a new, empty sample picture list in session each time this view is requested,
        /// discarding earlier entries. InsertSampleData and SamplePictureGrid depend on this having
        /// run earlier in the same session.
        /// </summary>
        public ActionResult SamplePictures()
        {
            SamplePictureData objdoModel = new SamplePictureData();
            List<SamplePicture> objdoclist = new List<SamplePicture>();
            objdoModel.doclst = objdoclist;
            Session["SamplePicture"] = objdoclist;
            return View();
        }

        /// <summary>
        /// Uses the single "SamplePicture" key with no EmpAction check. DocName is the uniqueness
        /// key, so a repeated name returns "Exist" and is not added.
        /// </summary>
        [HttpPost]
        public JsonResult InsertSampleData(SamplePicture docData)
        {
            string validationMesage = "";
            try
            {

                List<SamplePicture> objsamplepicmodel = (List<SamplePicture>)Session["SamplePicture"];

                bool isExists = objsamplepicmodel.Any(item => item.DocName == docData.DocName);
                if (isExists == true)
                {
                    validationMesage = "Exist";
                }
                else
                {
                    objsamplepicmodel.Add(docData);
                    Session["SamplePicture"] = objsamplepicmodel;
                    validationMesage = "Submited";

                }

            }
            catch (Exception)
            {
                throw;
            }
            return Json(new
            {
                ValidationMessage = validationMesage
            },
           JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the sample list as stored; if SamplePictures has not run in this session, the
        /// cast yields null and the view gets a null model.
        /// </summary>
        public ActionResult SamplePictureGrid()
        {
            List<SamplePicture> objdoclist = (List<SamplePicture>)Session["SamplePicture"];
            return PartialView(objdoclist);

        }

        /// <summary>
        /// Passes Category and Prefix straight to _hrBusiness.GetOldEmpForRejoin, maps the result
        /// to view-model EmployeeRegistration objects and returns them as a JSON array. Unlike the
        /// other actions, it reads no session state.
        /// </summary>
        [HttpPost]
        public JsonResult GetOldEmpForRejoin(string Category, string Prefix)
        {
            List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration> OldDetails = _hrBusiness.GetOldEmpForRejoin(Category, Prefix);
            List<EmployeeRegistration> EmployeeRegistrationDetail = Mapper.Map<List<TalvaroLocalApplication.BusinessLayer.DomainEntities.HR.EmployeeRegistration>, List<EmployeeRegistration>>(OldDetails);
            return Json(EmployeeRegistrationDetail);
        }
    }
}
