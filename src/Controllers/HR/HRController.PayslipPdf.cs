/*
 * Builds a payslip as an HTML fragment in a StringBuilder and provides a JSON ESI check.
 * PaySlipInPDF writes a fixed header and an employee details grid, then optional leave and salary
 * tables. Each of those lists is first flattened into a four-column DataTable by LeavesToDataTable
 * or SalaryToDataTable, and its cells are read back by column index rather than by name. Every
 * data row carries inline styles and page-break hints. The ESI check passes the reference number
 * to the HR business layer and returns its string as JSON.
 */
using System;
using System.Data;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using LanroMex.Models.HR;

namespace LanroMex.Controllers.HR
{
    public partial class HRController : Controller
    {
        private static readonly string _controller = "HR Controller ";

        private static string SYSTEM_ACCESS_CACHE_KEY_CC = "SYSTEM_ACCESS_CACHE_KEY_CC";
        private static int CACHE_TIME_CC = 1;

        /// <summary>
        /// Month, Year and NetInWords are HTML-encoded before insertion, so characters such as &lt;
        /// or &amp; in them show as text. The PSReportData values and the amounts are appended
        /// through their ToString.
        /// </summary>
        public StringBuilder PaySlipInPDF(PaySlipGeneration data, string Username, string Month, string Year, string NetInWords)
        {
            StringBuilder MyPaySlip = new StringBuilder();

            // The three header lines are centred, underlined 700px divs, and only the third
            // contains caller data.
            MyPaySlip.Append("<div style='width:700px;text-align:center;text-decoration:underline'>TALVARO PROJECTS PVT LTD</div>");
            MyPaySlip.Append("<div style='width:700px;text-align:center;;text-decoration:underline'>NO-1,SAMPLE BUILDING,MAIN ROAD,SAMPLE CITY-000000</div>");
            // Month and Year are encoded separately and joined with a hyphen after the colon.
            MyPaySlip.Append("<div style='width:700px;text-align:center;;text-decoration:underline'>STATEMENT OF PAY AND ALLOWANCES FOR THE MONTH OF :" + System.Web.HttpUtility.HtmlEncode(Month) + "-" + System.Web.HttpUtility.HtmlEncode(Year) + "</div>");



            // The employee grid has four columns (label, value, label, value) and seven rows,
            // running from EMPLOYEE CODE to PAYABLE DAYS.
            MyPaySlip.Append("<div style='width:100%;text-align:center!important;margin-left:15%;margin-right:15%;'><br/><table style='width:100%;text-align:center;margin-left:15%;margin-right:15%;'>");

            MyPaySlip.Append("<tr><td  style='text-align:left;margin-left:100px'>EMPLOYEE CODE:</td><td style='text-align:left;'>" + data.PSReportData.EmployeeCode + "</td><td style='text-align:left;'>Name:</td><td style='text-align:left;'>" + data.PSReportData.Name + "</td></tr>"
            + "<tr><td style='text-align:left;'>DESIGNATION:</td><td style='text-align:left;'>" + data.PSReportData.Designation + "</td><td style='text-align:left;'>BANK:</td><td style='text-align:left;'>" + data.PSReportData.Bankname + "</td></tr>"
            + "<tr><td style='text-align:left;'>DEPARTMENT:</td><td style='text-align:left;'>" + data.PSReportData.Department + "</td><td style='text-align:left;'>A/C No:</td><td style='text-align:left;'>" + data.PSReportData.ACNO + "</td></tr>"
            + "<tr><td style='text-align:left;'>COST CENTER:</td><td style='text-align:left;'>" + data.PSReportData.CCCode + "</td><td style='text-align:left;'>PF A/C No:</td><td style='text-align:left;'>" + data.PSReportData.PF + "</td></tr>"
            + "<tr><td style='text-align:left;'>LOCATION:</td><td style='text-align:left;'>" + data.PSReportData.Location + "</td><td style='text-align:left;'>UAN:</td><td style='text-align:left;'>" + data.PSReportData.UAN + "</td></tr>"
            + "<tr><td style='text-align:left;'>TOTAL DAYS:</td><td style='text-align:left;'>" + data.PSReportData.TotalDays + "</td><td style='text-align:left;'>ESI NO:</td><td style='text-align:left;'>" + data.PSReportData.ESI + "</td></tr>"
            + "<tr><td style='text-align:left;'>PAYABLE DAYS:</td><td style='text-align:left;'>" + data.PSReportData.PayableDays + "</td><td style='text-align:left;'>LOP:</td><td style='text-align:left;'>" + data.PSReportData.LOP + "</td></tr>"
            + "</table></div>");

            // The leave table, heading included, is written only when PSLeaveData has entries. An
            // empty list leaves it out, and a null list makes this check throw.
            if (data.PSLeaveData.Count > 0)
            {
                // The conversion fixes four columns by position, which is why the loop below reads
                // indexes 0 to 3.
                DataTable MyCiConveertedTable = LeavesToDataTable(data.PSLeaveData);

                MyPaySlip.Append("<div style='width:100%;text-align:center;'><br/><table style='width:100%;text-align:center;color:#000;border:1px solid #000'>");
                MyPaySlip.Append("<tr><td colspan='4'  style='text-align:center;border-bottom:1px solid #000;'><b>Leave Details</b></td></tr>");

                MyPaySlip.Append("<tr>");
                MyPaySlip.Append("<td style='border-right:1px solid #000;border-bottom:1px solid #000'>Leave Type</td>");
                MyPaySlip.Append("<td style='border-right:1px solid #000;border-bottom:1px solid #000'>OP.BALANCE</td>");
                MyPaySlip.Append("<td style='border-right:1px solid #000;border-bottom:1px solid #000'>AVAILED</td>");
                MyPaySlip.Append("<td style='border-bottom:1px solid #000'>CLOSING BALANCE</td>");
                MyPaySlip.Append("</tr>");

                // Each row writes its four cells in column order, and only the last cell has no
                // right border, because the table's outer border closes it. For example, an item
                // whose first four properties hold "CL", 12, 2 and 10 gives the cells CL | 12 | 2
                // | 10.
                for (int j = 0; j < MyCiConveertedTable.Rows.Count; j++)
                {
                    MyPaySlip.Append("<tr style='text-align: left; page-break-inside: auto;");
                    MyPaySlip.Append(" page-break-after: auto; page-break-before: avoid;");
                    MyPaySlip.Append("line-height: 12pt; margin-top: 0pt; margin-bottom: 0pt;'>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; '>" + MyCiConveertedTable.Rows[j][0].ToString() + "</td>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; ' >" + MyCiConveertedTable.Rows[j][1].ToString() + "</td>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; '>" + MyCiConveertedTable.Rows[j][2].ToString() + "</td>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;'>" + MyCiConveertedTable.Rows[j][3].ToString() + "</td>");
                    MyPaySlip.Append("</tr>");
                }
                MyPaySlip.Append("</table></div>");
            }

            // Everything from here to the end is written only when FinalData has entries: the
            // salary rows, the GROSS/TotalDeduction line, net pay and the amount in words. With an
            // empty list, the payslip ends after the leave table or the employee grid.
            if (data.FinalData.Count > 0)
            {
                DataTable MyCiConveertedSalaryTable = SalaryToDataTable(data.FinalData);

                MyPaySlip.Append("<div style='width:100%;text-align:center;'><br/><table style='width:100%;text-align:center;color:#000;border:1px solid #000'>");
                MyPaySlip.Append("<tr><td colspan='4'  style='text-align:center;border-bottom:1px solid #000;'><b>Salary Details</b></td></tr>");

                MyPaySlip.Append("<tr>");
                MyPaySlip.Append("<td style='border-right:1px solid #000;border-bottom:1px solid #000'>EARNINGS</td>");
                MyPaySlip.Append("<td style='border-right:1px solid #000;border-bottom:1px solid #000'>Rs</td>");
                MyPaySlip.Append("<td style='border-right:1px solid #000;border-bottom:1px solid #000'>DEDUCTIONS</td>");
                MyPaySlip.Append("<td style='border-bottom:1px solid #000'>Rs</td>");
                MyPaySlip.Append("</tr>");
                // Each DataTable row puts one earning beside one deduction, so a single item fills
                // both halves of a line.
                for (int j = 0; j < MyCiConveertedSalaryTable.Rows.Count; j++)
                {
                    MyPaySlip.Append("<tr style='text-align: left; page-break-inside: auto; page-break-after: auto; page-break-before: avoid;line-height: 12pt; margin-top: 0pt; margin-bottom: 0pt;'>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; '>" + MyCiConveertedSalaryTable.Rows[j][0].ToString() + "</td>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; ' >" + MyCiConveertedSalaryTable.Rows[j][1].ToString() + "</td>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; '>" + MyCiConveertedSalaryTable.Rows[j][2].ToString() + "</td>");
                    MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;'>" + MyCiConveertedSalaryTable.Rows[j][3].ToString() + "</td>");
                    MyPaySlip.Append("</tr>");
                }

                // The totals line prints data.Gross and data.Deduction exactly as supplied. It
                // does not add up the amounts in the rows above, so whether they agree depends on
                // the caller.
                MyPaySlip.Append("<tr style='text-align: left; page-break-inside: auto; page-break-after: auto; page-break-before: avoid;line-height: 12pt; margin-top: 0pt; margin-bottom: 0pt; border: 1px solid #000;'>");
                MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; '>GROSS</td>");
                MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; ' >" + data.Gross + "</td>");
                MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;border-right:1px solid #000; '>TotalDeduction</td>");
                MyPaySlip.Append("<td style=' font-size: 10pt; text-transform: none; font-weight: normal;font-style: normal; font-variant: normal; mso-spacerun: yes;color: #000;text-align:center;'>" + data.Deduction + "</td>");

                MyPaySlip.Append("</tr>");
                MyPaySlip.Append("</table></div>");


                // Net pay and its wording go in a separate, borderless table below the bordered
                // salary table.
                MyPaySlip.Append("<div style='width:100%;text-align:center;'><br/><table style='width:100%;text-align:center;color:#000;'>");

                MyPaySlip.Append("<tr style='text-align: left; page-break-inside: auto; page-break-after: auto; page-break-before: avoid;line-height: 12pt; margin-top: 0pt; margin-bottom: 0pt;'>");
                MyPaySlip.Append("<td style='text-align:left;font-size:15px'> Net Pay:" + data.NetAmount + "</td>");
                MyPaySlip.Append("</tr>");

                MyPaySlip.Append("<tr style='text-align: left; page-break-inside: auto; page-break-after: auto; page-break-before: avoid;line-height: 12pt; margin-top: 0pt; margin-bottom: 0pt;'>");
                // NetInWords is encoded in the same way as Month and Year, whereas NetAmount on
                // the line above is appended through its ToString.
                MyPaySlip.Append("<td style='text-align:center;font-size:20px;'>" + System.Web.HttpUtility.HtmlEncode(NetInWords) + "</td>");
                MyPaySlip.Append("</tr>");

                MyPaySlip.Append("</table></div>");
            }
            return MyPaySlip;
        }

        /// <summary>
        /// The table is named after T and given four fixed columns. Cell values come from T's
        /// public instance properties, taken by their position in the array reflection returns, not
        /// matched to column names. T needs exactly four such properties: with fewer, props[3] is
        /// out of range, and with more, the values array is longer than the column count and
        /// Rows.Add throws.
        /// </summary>
        public DataTable LeavesToDataTable<T>(List<T> items)
        {
            DataTable tab = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            tab.Columns.Add("LeaveType");
            tab.Columns.Add("OpeningBalance");
            tab.Columns.Add("AvailedLeave");
            tab.Columns.Add("ClosingBalance");

            // An empty list gives a table that has its four columns and no rows.
            foreach (T item in items)
            {
                var values = new object[props.Length];

                values[0] = props[0].GetValue(item, null);
                values[1] = props[1].GetValue(item, null);
                values[2] = props[2].GetValue(item, null);
                values[3] = props[3].GetValue(item, null);

                tab.Rows.Add(values);
            }
            return tab;
        }

        /// <summary>
        /// Uses the same positional mapping and four-property requirement as LeavesToDataTable.
        /// Here the four columns are earning name, earning amount, deduction name and deduction
        /// amount, in that order.
        /// </summary>
        public DataTable SalaryToDataTable<T>(List<T> items)
        {
            DataTable tab = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            tab.Columns.Add("EarningName");
            tab.Columns.Add("EarningAmount");
            tab.Columns.Add("DeductionName");
            tab.Columns.Add("DeductionAmount");
            foreach (T item in items)
            {
                var values = new object[props.Length];

                values[0] = props[0].GetValue(item, null);
                values[1] = props[1].GetValue(item, null);
                values[2] = props[2].GetValue(item, null);
                values[3] = props[3].GetValue(item, null);
                tab.Rows.Add(values);
            }
            return tab;
        }

        /// <summary>
        /// Passes EmpRefno unchanged to the HR business layer and wraps the returned string as
        /// JSON. Because the action accepts POST only, the default JsonRequestBehavior is enough
        /// for it to respond.
        /// </summary>
        [HttpPost]
        public JsonResult CheckifESIExistforCC(string EmpRefno)
        {            
                string Result = "";
                Result = _hrBusiness.CheckifESIExistforCC(EmpRefno);
                return Json(Result);
        }

    }
}
