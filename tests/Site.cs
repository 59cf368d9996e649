global using static LanroMex.Tests.Site;
using System.Net;
using System.Text.Json;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LanroMex.Tests;

/// <summary>A browser session on the running site: cookies kept, redirects not followed.</summary>
public class Site
{
    public static readonly string Url = Environment.GetEnvironmentVariable("LANROMEX_URL") ?? "http://127.0.0.1:8080";
    private readonly HttpClient _client = new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
    {
        BaseAddress = new Uri(Url),
        Timeout = TimeSpan.FromMinutes(3)
    };

    public HttpResponseMessage Get(string path) => _client.GetAsync(path).Result;

    public string Page(string path)
    {
        var response = Get(path);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return response.Content.ReadAsStringAsync().Result;
    }

    public HttpResponseMessage Post(string path, params (string Name, string Value)[] fields) =>
        _client.PostAsync(path, new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)))).Result;

    public JsonElement Json(string path, params (string Name, string Value)[] fields)
    {
        var response = Post(path, fields);
        string body = response.Content.ReadAsStringAsync().Result;
        Assert.True(response.IsSuccessStatusCode, body);
        return JsonDocument.Parse(body).RootElement;
    }

    /// <summary>Signs in as an employee; returns where the site sends the browser.</summary>
    public string SignIn(string username, string password) =>
        Post("/Login/AuthenticateLogin", ("EmpUsername", username), ("EmpPassword", password)).Headers.Location?.ToString();

    /// <summary>A role sign-in (firm set up) of the login given, or of a new login of the role.</summary>
    public static Site SignedIn(int roleId, string user = null)
    {
        user ??= Db.NewUser(roleId);
        Db.EnsureFirm();
        var site = new Site();
        site.RoleSignIn(user, "pass123");
        return site;
    }

    /// <summary>The approval hierarchy of an operation, saved on the hierarchy screen: the roles in level order (none: no hierarchy).</summary>
    public static void Levels(int moid, params int[] roles)
    {
        Db.Execute("delete from workflowlevels where moid = @m", ("m", moid));
        if (roles.Length > 0)
            SignedIn(100).Json("/Home/SaveApprovalHierarchy", ("MasterIds", moid.ToString()), ("RoleIds", string.Join(",", roles)));
    }

    /// <summary>Signs in as the employee, then to its role; returns the role sign-in's message.</summary>
    public string RoleSignIn(string username, string password)
    {
        SignIn(username, password);
        return Json("/Login/SubmitRoleLogin", ("Username", username), ("Password", password)).GetProperty("Message").GetString();
    }
}

/// <summary>The program's database, for arranging rows and for checks a screen can't show.</summary>
public static class Db
{
    public static readonly string ConnectionString = Environment.GetEnvironmentVariable("LANROMEX_DB")
        ?? "Host=127.0.0.1;Port=54329;Database=lanromex;Username=postgres";

    public static object Scalar(string sql, params (string Name, object Value)[] values)
    {
        using var connection = new NpgsqlConnection(ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        foreach (var (name, value) in values)
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        return command.ExecuteScalar();
    }

    public static void Execute(string sql, params (string Name, object Value)[] values) => Scalar(sql, values);

    /// <summary>A new employee with a role login of the same name and password (not first-time unless asked).</summary>
    public static string NewUser(int roleId = 100, bool firstTime = false, string password = "pass123")
    {
        string name = "u" + Guid.NewGuid().ToString("N")[..10];
        Execute("insert into employees (username, password, isfirsttimelogin, firstname, workemail) values (@n, @p, @f, 'Test ' || @n, @n || '@lanromex.local')",
            ("n", name), ("p", password), ("f", firstTime));
        Execute("insert into users (username, password, roleid, isfirsttimelogin) values (@n, @p, @r, @f)",
            ("n", name), ("p", password), ("r", roleId), ("f", firstTime));
        return name;
    }

    public static void EnsureFirm() =>
        Execute("insert into firminfo (firmname) select 'Test firm' where not exists (select 1 from firminfo)");
}
