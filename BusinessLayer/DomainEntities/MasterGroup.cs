/*
 * Holds one master group with its nature group, type, gross profit calc value, income/expenditure
 * link, status, creator, DateTime created date, approval note, action and role. GroupNameList,
 * GrossProfitCalcList, GroupIdList and IncomeExpenditureList are single strings that sit beside
 * their singular counterparts. NatureofGroupsList is a typed list.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class MasterGroup
    {
        public int Id { get; set; }
        public string GroupId { get; set; }
        public string NatureGroupId { get; set; }
        public string GroupName { get; set; }
        public string GroupDesc { get; set; }
        public string Grouptype { get; set; }
        public string GrossProfitCalc { get; set; }
        public string Status { get; set; }
        public string Createdby { get; set; }
        public DateTime CreatedDate { get; set; }
        public string ApprovalNote { get; set; }
        public string GroupNameList { get; set; }
        public string GrossProfitCalcList { get; set; }
        public string GroupIdList { get; set; }
        public string Action { get; set; }
        public string NatureGroupName { get; set; }
        public int IncomeExpenditureId { get; set; }
        public string IncomeExpenditureList { get; set; }
        public string IncomeExpenditure { get; set; }
        public int RoleId { get; set; }
        public List<NaturOfGroups> NatureofGroupsList { get; set; }
        public int MOID { get; set; }
    }
}
