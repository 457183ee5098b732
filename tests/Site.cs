using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalroVio.Tests;

// The started site over HTTP, and its MariaDB database.
static class Site
{
    public const string AdminPassword = "Admin@123";

    /// <summary>
    /// Each call gets its own cookie container, so two clients never share a session.
    /// </summary>
    public static HttpClient Client() =>
        new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        { BaseAddress = new Uri("http://127.0.0.1:8080") };

    /// <summary>
    /// Returns the client only after the login redirect to the dashboard, so it carries the session
    /// cookie.
    /// </summary>
    public static async Task<HttpClient> Admin(string password = AdminPassword, string userName = "admin")
    {
        var client = Client();
        var response = await client.PostForm("/Admin", "/Admin", ("UserName", userName), ("Password", password));
        Assert.Equal("/Admin/Dashboard", response.Location());
        return client;
    }

    // Reads the form page as a browser would, then posts its token (when it has one) with the fields.
    public static async Task<HttpResponseMessage> PostForm(this HttpClient client, string page, string action, params (string Name, string Value)[] fields)
    {
        // ToDictionary throws if two fields share a name; a token read from the page replaces any
        // passed in.
        var values = fields.ToDictionary(f => f.Name, f => f.Value);
        if (Inputs(await client.GetStringAsync(page)).TryGetValue("__RequestVerificationToken", out var token))
            values["__RequestVerificationToken"] = token;
        return await client.PostAsync(action, new FormUrlEncodedContent(values));
    }

    // The names and values of a page's inputs, as a browser would post them back.
    public static Dictionary<string, string> Inputs(string html) =>
        Regex.Matches(html, "name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));

    /// <summary>
    /// OriginalString keeps a relative Location as sent, such as "/Admin"; null when the response
    /// has no Location.
    /// </summary>
    public static string? Location(this HttpResponseMessage response) => response.Headers.Location?.OriginalString;

    /// <summary>
    /// One past the largest id, or 1 for an empty table; ids 3 and 7 give 8. The table name goes
    /// into the SQL text as given.
    /// </summary>
    public static long NextId(string table) => (long)Query($"SELECT COALESCE(MAX(Id), 0) + 1 FROM {table}")[0][0];

    /// <summary>
    /// Null when no row has that id.
    /// </summary>
    public static object[]? Row(string table, long id) => Query($"SELECT * FROM {table} WHERE Id = @id", id).FirstOrDefault();

    public static List<object[]> Query(string sql, long id = 0)
    {
        using var connection = new MySqlConnection("server=127.0.0.1;database=CalroVio_DB;user id=calrovio;password=calrovio");
        connection.Open();
        using var command = new MySqlCommand(sql, connection);
        command.Parameters.AddWithValue("@id", id);
        using var reader = command.ExecuteReader();
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
        }
        return rows;
    }
}
