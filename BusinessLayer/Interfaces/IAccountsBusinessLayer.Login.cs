/*
 * Declares the login side of the accounts business layer: checking employee and user credentials,
 * fetching users by username and login type, updating a password, and supplying home-chart data
 * and cost-centre and DCA budget figures for reports.
 */
using System.Collections.Generic;
using TalvaroLocalApplication.BusinessLayer.DomainEntities;

namespace TalvaroLocalApplication.BusinessLayer.Interfaces
{
    public partial interface IAccountsBusinessLayer
    {
        UserInformation GetValidEmployee(string empUsername, string empPassword);
        UserInformation GetValidUser(string username, string password);
        NewUsers GetEmployeeDetailsbyUser(string username);
        NewUsers GetUserbyUsername(string username, string loginType);
        string CheckUserbyUsername(string username, string loginType);
        string UpdatePassword(Users user);
        DomainEntities.Reports.HomeChartData GetDataForChart(int roleId);
        List<DCABudgetDetails> GetDCABudgetDetailsForReport(string ccCode, string fyYear);
        List<CCDetails> GetCCBudgetDetailsByCodeForReport(string ccCode, string fyYear);
    }
}
