/*
 * Holds a client PO together with the values of an amendment to it. It covers dates, povalue, gst
 * and total, client and sub-client ids, advance and RA bill fields, approval fields, and option
 * lists of cost centres, clients and sub-clients. It has no logic, so total is not derived from
 * povalue and gst.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class ClientNewAndAmendPO
    {
        /// <summary>
        /// pono, clientid, subclientid and CostCenter are declared as String and others as string,
        /// but both name the same System.String type.
        /// </summary>
        public String pono { get; set; }
        public DateTime postartdate { get; set; }
        public DateTime pocompletiondate { get; set; }
        public decimal total { get; set; }
        public decimal povalue { get; set; }
        public decimal gst { get; set; }
        public String clientid { get; set; }
        public String subclientid { get; set; }
        /// <summary>
        /// Madvance is a bool while Mobilizeadvance is a String, and nothing here keeps the two in
        /// step.
        /// </summary>
        public bool Madvance { get; set; }
        public string rabill { get; set; }
        public string rabilldues { get; set; }
        public string advancesettelment { get; set; }
        public String CostCenter { get; set; }
        public int RoleId { get; set; }
        public string Action { get; set; }
        public List<SubClient> SubClientList { get; set; }
        public List<CostCenter> AllCostCenters { get; set; }
        public List<CostCenter> AmendCostCenters { get; set; }
        public List<Client> AllClients { get; set; }
        public List<CostCenterList> CostCenterNameList { get; set; }
        public List<MobilizationAdv> Mobadvance { get; set; }
        public String AmendCostCenter { get; set; }
        /// <summary>
        /// oldPONO and the Amend* fields sit beside the current PO fields, so one instance can
        /// carry the present and the amended values at once.
        /// </summary>
        public String oldPONO { get; set; }
        public String Amendpono { get; set; }
        public DateTime amendpocompletiondate { get; set; }
        public decimal Presentpovalue { get; set; }
        public decimal Amendpovalue { get; set; }
        public decimal Amendegst { get; set; }
        public decimal Amendtotalvalue { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Createdby { get; set; }
        public string Status { get; set; }
        public string ApprovalNote { get; set; }
        public String Mobilizeadvance { get; set; }
        public List<CostCenteramendList> CostCenterNameamendList { get; set; }
        public List<PONOamendList> PONOamendList { get; set; }
        public int MOID { get; set; }
        public List<MasterWorkFlowStatus> BudgetWFStatuslist { get; set; }
        public int ROWID { get; set; }
    }
}
