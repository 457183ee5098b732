/*
 * Every theory here runs once for Enquiry and once for EmailLeads against the running site, and
 * checks the database straight through Site. Each test logs in, makes a row through the Create
 * form, then checks the list, details, edit or delete page for it. Create posts the row's id
 * itself, taken as one past the table's largest id, so each test knows which row and which details
 * link to look for. Row checks take the last two columns to be the active flag and the posted
 * date.
 */
namespace CalroVio.Tests;

// Enquiries and Email leads in the Admin area: the same actions through two controllers.
public class AdminListTests
{
    /// <summary>
    /// Each theory below takes one entry from here, so both controllers face the same checks.
    /// </summary>
    public static TheoryData<string> Lists = new() { "Enquiry", "EmailLeads" };
    /// <summary>
    /// Posted as Get_Date in the "s" format, which has no fractions of a second, so a whole-second
    /// value lets the stored date be compared for exact equality.
    /// </summary>
    static readonly DateTime Date = new(2026, 12, 1, 10, 0, 0);

    static async Task<long> Create(HttpClient admin, string list, string email, string isActive = "1")
    {
        // Computed before posting and sent as the Id field, so the returned id names the row this
        // call made.
        var id = Site.NextId("Tbl_" + list);
        (string, string)[] fields = list == "Enquiry" ? [("FullName", "Bo Ray"), ("Phone", "777"), ("Message", "Need help")] : [];
        var response = await admin.PostForm($"/Admin/{list}/Create", $"/Admin/{list}/Create",
            [("Id", id.ToString()), ("Email", email), ("IsActive", isActive), ("Get_Date", Date.ToString("s")), .. fields]);
        // Success is judged only by the redirect to the list page; a form that failed validation
        // would answer without this Location.
        Assert.Equal($"/Admin/{list}", response.Location());
        return id;
    }

    /// <summary>
    /// A row counts as listed only when this exact details link appears in the page.
    /// </summary>
    static string Link(string list, long id) => $"href=\"/Admin/{list}/Details/{id}\"";

    [Theory, MemberData(nameof(Lists))]
    public async Task CreateStoresRowThatListShows(string list)
    {
        var admin = await Site.Admin();
        var id = await Create(admin, list, "created@example.com");
        // [^2..] takes the last two columns: the active flag, read back from MariaDB as the long
        // 1, and the posted date.
        Assert.Equal([1L, Date], Site.Row("Tbl_" + list, id)![^2..]);
        Assert.Contains(Link(list, id), await admin.GetStringAsync($"/Admin/{list}"));
    }

    [Theory, MemberData(nameof(Lists))]
    public async Task ListShowsActiveRowsNewestFirst(string list)
    {
        var admin = await Site.Admin();
        var older = await Create(admin, list, "older@example.com");
        // "0" posts the row as inactive, so the list must leave it out.
        var inactive = await Create(admin, list, "inactive@example.com", "0");
        var newer = await Create(admin, list, "newer@example.com");
        var html = await admin.GetStringAsync($"/Admin/{list}");
        Assert.DoesNotContain(Link(list, inactive), html);
        // With 0 as the lower bound, the newer link must be present (IndexOf gives -1 when
        // missing) and must come before the older one; a missing older link makes the upper bound
        // -1, which also fails.
        Assert.InRange(html.IndexOf(Link(list, newer)), 0, html.IndexOf(Link(list, older)));
    }

    [Theory, MemberData(nameof(Lists))]
    public async Task DetailsShowsRowAndAnswers400WithoutIdAnd404ForUnknownId(string list)
    {
        var admin = await Site.Admin();
        var id = await Create(admin, list, "details@example.com");
        Assert.Contains("details@example.com", await admin.GetStringAsync($"/Admin/{list}/Details/{id}"));
        Assert.Equal(400, (int)(await admin.GetAsync($"/Admin/{list}/Details")).StatusCode);
        // An id 1000 past a fresh row is taken as one with no row, so the page must answer 404.
        Assert.Equal(404, (int)(await admin.GetAsync($"/Admin/{list}/Details/{id + 1000}")).StatusCode);
    }

    [Theory, MemberData(nameof(Lists))]
    public async Task EditChangesRowWhichStaysListedWithItsDate(string list)
    {
        var admin = await Site.Admin();
        var id = await Create(admin, list, "before@example.com");
        var page = $"/Admin/{list}/Edit/{id}";
        // The edit form's own inputs, hidden fields and token included, are posted back with only
        // Email changed, so the flag and date must come through untouched.
        var inputs = Site.Inputs(await admin.GetStringAsync(page));
        inputs["Email"] = "after@example.com";
        Assert.Equal($"/Admin/{list}", (await admin.PostForm(page, page, inputs.Select(i => (i.Key, i.Value)).ToArray())).Location());
        var row = Site.Row("Tbl_" + list, id)!;
        Assert.Contains("after@example.com", row);
        Assert.Equal([1L, Date], row[^2..]);
        Assert.Contains(Link(list, id), await admin.GetStringAsync($"/Admin/{list}"));
    }

    [Theory, MemberData(nameof(Lists))]
    public async Task DeleteTakesRowOffList(string list)
    {
        var admin = await Site.Admin();
        var id = await Create(admin, list, "delete@example.com");
        // Delete is a plain GET that redirects back to the list.
        Assert.Equal($"/Admin/{list}", (await admin.GetAsync($"/Admin/{list}/Delete/{id}")).Location());
        Assert.DoesNotContain(Link(list, id), await admin.GetStringAsync($"/Admin/{list}"));
    }
}
