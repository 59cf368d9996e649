/*
 * Drives the client and sub-client screens end to end through signed-in sessions, then checks the
 * results in the JSON and HTML replies and directly in the database. Private helpers save a client
 * or sub-client under a unique name or branch and read back the generated code. Other helpers walk
 * one approver through the verify grid, the view and the decision post. Each test calls Levels
 * with a module number and the approvers it then signs in as, and calls it again with the module
 * alone in a finally block.
 */
using System.Text.Json;
using static LanroMex.Tests.CostCenterTests;

namespace LanroMex.Tests;

/// <summary>Clients and sub-clients with their GST lines (Home) and their approvals (AccountsApproval, 116 and 176).</summary>
public class ClientTests
{
    /// <summary>
    /// Reads the status column of one row straight from the database. The table and column are
    /// spliced into the SQL text, while the code is bound as the parameter c. A freshly saved
    /// record reads "0", and after its last approval it reads "Active".
    /// </summary>
    private static string Status(string table, string column, string code) =>
        (string)Db.Scalar($"select status from {table} where {column} = @c", ("c", code));

    /// <summary>Saves a new client with GST lines in states 11 and 14, as its form does; returns its code.</summary>
    private static string SaveClient(Site site)
    {
        // Eight hex characters of a new GUID make the name unique. The lookup after the save
        // depends on this, because it finds the code by name alone.
        string name = "Client " + Guid.NewGuid().ToString("N")[..8];
        // The state and GST number lists are paired by position, so state 11 goes with GST11 and
        // state 14 with GST14. The reply's Status must be Submitted.
        Assert.Equal("Submitted", site.Json("/Home/SaveNewClientDetails", ("Client_Name", name), ("Category", "ServiceCustomer"), ("PANNo", "PAN1"),
            ("GST_Applicable", "Yes"), ("GSTStatesList", "11,14"), ("GSTNoList", "GST11,GST14")).GetProperty("Status").GetString());
        return (string)Db.Scalar("select client_code from clients where client_name = @n", ("n", name));
    }

    /// <summary>
    /// Saves a sub-client under the given client with one GST line, state 12 with SGST12, and
    /// returns the sub-client code found by its unique branch name.
    /// </summary>
    private static string SaveSubClient(Site site, string client)
    {
        string branch = "Branch " + Guid.NewGuid().ToString("N")[..8];
        Assert.Equal("Submitted", site.Json("/Home/SaveNewSubClient", ("ClientCode", client), ("Branch", branch), ("SC_Person_Name", "Ravi"),
            ("GSTStatesList", "12"), ("GSTNoList", "SGST12")).GetProperty("Status").GetString());
        return (string)Db.Scalar("select subclientcode from subclients where branch = @b", ("b", branch));
    }

    private static string DecideClient(Site approver, string code, string action)
    {
        // The code must appear as a cell of this approver's verify grid before any decision is
        // posted, so calling this for an approver whose turn has not come fails the assertion.
        Assert.Contains("<td>" + code + "</td>", approver.Page("/AccountsApproval/VerifyClientGrid"));
        Assert.Contains("Decision", approver.Page("/AccountsApproval/VerifyClientView?Clientcode=" + code));
        // The decision reply carries a lower-case status, unlike the save replies' Status, and
        // System.Text.Json's GetProperty matches names case-sensitively.
        return approver.Json("/AccountsApproval/ApproveClient", ("Client_Code", code), ("VerificationType", action), ("ApprovalNote", "ok"))
            .GetProperty("status").GetString();
    }

    private static string DecideSubClient(Site approver, string code, string action)
    {
        Assert.Contains("<td>" + code + "</td>", approver.Page("/AccountsApproval/VerifySubClientGrid"));
        string view = approver.Page("/AccountsApproval/VerifySubClientView?subclientcode=" + code);
        // The role id is scraped from the view's hidden RoleId input and sent back with the
        // decision. If nothing matches, Groups[1].Value is an empty string.
        string role = System.Text.RegularExpressions.Regex.Match(view, @"name=""RoleId"" value=""(\d+)""").Groups[1].Value;
        return approver.Json("/AccountsApproval/ApproveSubClient", ("SubClientCode", code), ("RoleId", role), ("Verificationtype", action))
            .GetProperty("status").GetString();
    }

    [Fact]
    public void NewClientWithGstLinesWaitsAtEachLevelAndIsActiveWhenApproved()
    {
        var admin = SignedIn(100);
        Assert.Contains("New sub-client", admin.Page("/Home/AddClient"));
        string form = admin.Page("/Home/AddnewClient");
        Assert.Contains(">Trading Customer</option>", form);
        Assert.Contains(">Liabilities</option>", form);
        Assert.Contains(">Karnataka</option>", form);
        // Two levels for module 116: the session for 102 verifies first, then 108 approves.
        Levels(116, 102, 108);
        try
        {
            string code = SaveClient(admin);
            // The new client waits with status "0" until its last level has decided.
            Assert.Equal("0", Status("clients", "client_code", code));
            Assert.Contains("<td>" + code + "</td>", admin.Page("/Home/ViewClientDetailsGrid"));
            var taxes = admin.Json("/Home/GetTaxesForClient", ("clientcode", code)).EnumerateArray().ToList();
            // The GST lines come back with state names instead of numbers, so the saved states 11
            // and 14 read as Karnataka and Maharashtra.
            Assert.Equal(new[] { "Karnataka GST11", "Maharashtra GST14" }, taxes.Select(t => t.GetProperty("State").GetString() + " " + t.GetProperty("GSTNo").GetString()));

            var chief = SignedIn(102);
            var hr = SignedIn(108);
            // Before the first level decides, the second level's grid does not list the client.
            Assert.DoesNotContain(code, hr.Page("/AccountsApproval/VerifyClientGrid"));
            Assert.Contains("Clients waiting for approval", chief.Page("/AccountsApproval/VerifyClient"));
            Assert.Equal(2, chief.Json("/AccountsApproval/GetVerifyClientTaxes", ("ClientCode", code)).GetArrayLength());
            Assert.Equal("Verified", DecideClient(chief, code, "Verified"));
            Assert.Equal("Approved", DecideClient(hr, code, "Approved"));
            // Only after the second decision is the client Active and offered as an option on the
            // edit screen.
            Assert.Equal("Active", Status("clients", "client_code", code));
            Assert.Contains("<option value=\"" + code + "\">", admin.Page("/Home/UpdateClient"));
        }
        finally
        {
            // Runs even when an assertion above fails.
            Levels(116);
        }
    }

    [Fact]
    public void ReturnedClientIsCorrectedWithItsGstLinesAndWaitsAgainRejectedStaysOut()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        // A single level, so one decision from 102 ends each client's approval.
        Levels(116, 102);
        try
        {
            string returned = SaveClient(admin), rejected = SaveClient(admin);
            Assert.Equal("Returned", DecideClient(chief, returned, "Returned"));
            // DelGSTStatesList drops state 11's line, while the lists replace state 14's number
            // with NEW14 and add state 20. That leaves exactly NEW14 and GST20, as the assert
            // below shows.
            Assert.Equal("Submitted", admin.Json("/Home/UpdateClientDetails", ("Client_Code", returned), ("Client_Name", "Fixed name"), ("DelGSTStatesList", "11"),
                ("GSTStatesList", "14,20"), ("GSTNoList", "NEW14,GST20")).GetProperty("Status").GetString());
            Assert.Equal("Fixed name", admin.Json("/Home/GetClientDetailsbyCode", ("clientcode", returned))[0].GetProperty("Client_Name").GetString());
            Assert.Equal(new[] { "NEW14", "GST20" }, admin.Json("/Home/GetTaxesForClient", ("clientcode", returned)).EnumerateArray().Select(t => t.GetProperty("GSTNo").GetString()));
            // Deleting the state 20 line reports true the first time and false the second, because
            // the line is already gone.
            Assert.True(admin.Json("/Home/DeleteClientGST", ("Client_Code", returned), ("State", "20")).GetProperty("Status").GetBoolean());
            Assert.False(admin.Json("/Home/DeleteClientGST", ("Client_Code", returned), ("State", "20")).GetProperty("Status").GetBoolean());
            // The corrected client goes back into the queue, and with one level this approval
            // finishes it.
            Assert.Equal("Approved", DecideClient(chief, returned, "Approved"));

            Assert.Equal("Rejected", DecideClient(chief, rejected, "Rejected"));
            Assert.Equal("Rejected", Status("clients", "client_code", rejected));
            // After a rejection, a further ApproveClient post comes back with a null status, so
            // the rejected client stays out of approval.
            Assert.Equal(JsonValueKind.Null, chief.Json("/AccountsApproval/ApproveClient", ("Client_Code", rejected), ("VerificationType", "Approved"))
                .GetProperty("status").ValueKind);
        }
        finally
        {
            Levels(116);
        }
    }

    [Fact]
    public void SubClientWaitsForApprovalIsListedUnderItsClientAndEdited()
    {
        var admin = SignedIn(100);
        var chief = SignedIn(102);
        Levels(116);
        string client = SaveClient(admin);
        // A fresh client has no sub-clients, so the check returns an empty array.
        Assert.Empty(admin.Json("/Home/CheckSubClientbyClientCode", ("ClientCode", client)).EnumerateArray());
        Assert.Contains(">Income</option>", admin.Page("/Home/AddNewSubClient"));
        // Sub-clients go through module 176, here with the one level 102.
        Levels(176, 102);
        try
        {
            string sub = SaveSubClient(admin, client), returned = SaveSubClient(admin, client);
            Assert.Equal(2, admin.Json("/Home/CheckSubClientbyClientCode", ("ClientCode", client)).GetArrayLength());
            var check = admin.Json("/Home/CheckSubClientbyClientCodebyRoleid", ("ClientCode", client))[0];
            // The check reports WFExist 1 and SubClientCExist 2, the second matching the two
            // sub-clients just saved.
            Assert.Equal((1, 2), (check.GetProperty("WFExist").GetInt32(), check.GetProperty("SubClientCExist").GetInt32()));
            Assert.Contains(admin.Json("/Home/GetSubClientbyClientCode", ("ClientCode", client)).EnumerateArray(), s => s.GetProperty("SubClientCode").GetString() == sub);

            Assert.Contains("Sub-clients waiting for approval", chief.Page("/AccountsApproval/VerifySubClient"));
            Assert.Equal("Approved", DecideSubClient(chief, sub, "Approved"));
            Assert.Equal("Active", Status("subclients", "subclientcode", sub));
            Assert.Equal("Returned", DecideSubClient(chief, returned, "Returned"));
            // Correcting a returned sub-client resubmits it: the reply is Submitted and its status
            // goes back to "0".
            Assert.Equal("Submitted", admin.Json("/Home/UpdateSubClientDetails", ("SubClientCode", returned), ("Branch", "Fixed branch")).GetProperty("Status").GetString());
            Assert.Equal("0", Status("subclients", "subclientcode", returned));

            Assert.Contains("Edit sub-client", admin.Page("/Home/UpdateSubClient"));
            // Editing an already approved sub-client replies Updated instead of Submitted.
            Assert.Equal("Updated", admin.Json("/Home/UpdateSubClientDetails", ("SubClientCode", sub), ("Branch", "Renamed"), ("SC_Phone_No", "555")).GetProperty("Status").GetString());
            var details = admin.Json("/Home/GetSubClientDtails", ("ClientCode", client), ("Subclient", sub))[0];
            // The edit keeps the GST line saved with the sub-client, SGST12, which the details
            // return under gstDetails.
            Assert.Equal(("Renamed", "555", "SGST12"), (details.GetProperty("Branch").GetString(), details.GetProperty("SC_Phone_No").GetString(),
                details.GetProperty("gstDetails")[0].GetProperty("GstNo").GetString()));
        }
        finally
        {
            Levels(176);
        }
    }
}
