/*
 * Covers admin login, the guard on admin pages, the dashboard counts, logout and password changes,
 * each test working through fresh cookie clients from Site. Tests that change a password put it
 * back in a finally block, because every other test logs in with Site.AdminPassword and tests run
 * one at a time. Dashboard counts are parsed from the page's text and compared with direct SQL
 * counts.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace CalroVio.Tests;

public class AdminTests
{
    [Fact]
    public async Task LoginWithSchemaAdminReachesDashboard()
    {
        var admin = await Site.Admin();
        Assert.Contains("<h1>Dashboard</h1>", await admin.GetStringAsync("/Admin/Dashboard"));
    }

    [Fact]
    public async Task WrongPasswordStaysOnLoginWithMessage()
    {
        // The login form is read first by PostForm for its token; a wrong password must answer 200
        // with the login page instead of a redirect.
        var response = await Site.Client().PostForm("/Admin", "/Admin", ("UserName", "admin"), ("Password", "wrong"));
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var html = await response.Content.ReadAsStringAsync();
        Assert.Contains("<h1>Admin login</h1>", html);
        Assert.Contains("Invalid User Name Password", html);
    }

    [Fact]
    public async Task AdminPagesWithoutLoginGoBackToAdmin()
    {
        var client = Site.Client();
        foreach (var page in new[] { "/Admin/Dashboard", "/Admin/Enquiry", "/Admin/EmailLeads" })
            Assert.Equal("/Admin", (await client.GetAsync(page)).Location());
        // The change-password post from a client with no session, with its token read from the
        // login page, must also be turned back to /Admin.
        var changePassword = await client.PostForm("/Admin", "/Admin/ChangePassword",
            ("OldPassword", Site.AdminPassword), ("NewPassword", Site.AdminPassword), ("ConfirmPassword", Site.AdminPassword));
        Assert.Equal("/Admin", changePassword.Location());
    }

    static async Task<(int Enquiries, int Emails)> Counts(HttpClient admin)
    {
        var html = await admin.GetStringAsync("/Admin/Dashboard");
        // Finds "label: number" in the dashboard HTML; a missing label leaves the group empty and
        // int.Parse throws, failing the test.
        int Count(string label) => int.Parse(Regex.Match(html, label + @": (\d+)").Groups[1].Value);
        return (Count("Active enquiries"), Count("Active email leads"));
    }

    [Fact]
    public async Task DashboardCountsActiveRowsAndGoesUpWhenVisitorSendsOne()
    {
        var admin = await Site.Admin();
        var before = await Counts(admin);
        // COUNT(*) comes back as a long, so the parsed count is widened to compare.
        Assert.Equal(Site.Query("SELECT COUNT(*) FROM Tbl_Enquiry WHERE IsActive = 1")[0][0], (long)before.Enquiries);
        Assert.Equal(Site.Query("SELECT COUNT(*) FROM Tbl_EmailLeads WHERE IsActive = 1")[0][0], (long)before.Emails);
        var visitor = Site.Client();
        await visitor.PostForm("/", "/Home/Contact", ("FullName", "Cy"), ("Email", "cy@example.com"), ("Phone", "1"), ("Message", "Hi"));
        await visitor.PostForm("/", "/Home/Email", ("Email", "cy@example.com"));
        // Each count must rise by exactly one; this holds only because test classes never run in
        // parallel against the shared database.
        Assert.Equal((before.Enquiries + 1, before.Emails + 1), await Counts(admin));
    }

    [Fact]
    public async Task LogoutEndsSession()
    {
        var admin = await Site.Admin();
        Assert.Contains("<a href=\"/Admin/Dashboard/Logout\">Logout</a>", await admin.GetStringAsync("/Admin/Dashboard"));
        Assert.Equal("/Admin", (await admin.GetAsync("/Admin/Dashboard/Logout")).Location());
        // The same client still holds its cookie, so this redirect shows that logout ended the
        // session on the site.
        Assert.Equal("/Admin", (await admin.GetAsync("/Admin/Dashboard")).Location());
    }

    /// <summary>
    /// Redirects are not followed by these clients, so the helper asserts the redirect back to the
    /// form and fetches that page by hand, returning its HTML for the message check.
    /// </summary>
    static async Task<string> ChangePassword(HttpClient admin, string oldPassword, string newPassword, string confirmPassword)
    {
        var response = await admin.PostForm("/Admin/ChangePassword", "/Admin/ChangePassword",
            ("OldPassword", oldPassword), ("NewPassword", newPassword), ("ConfirmPassword", confirmPassword));
        Assert.Equal("/Admin/ChangePassword", response.Location());
        return await admin.GetStringAsync(response.Location());
    }

    [Fact]
    public async Task ChangePasswordRefusesWrongOldOrMismatchAndTakesRightOne()
    {
        var admin = await Site.Admin();
        // A wrong old password and a confirmation that does not match both give the same message;
        // only the third call changes the password.
        Assert.Contains("Invalid UserName Password", await ChangePassword(admin, "wrong", "New@456", "New@456"));
        Assert.Contains("Invalid UserName Password", await ChangePassword(admin, Site.AdminPassword, "New@456", "Other@456"));
        Assert.Contains("Password Update Succesfullly", await ChangePassword(admin, Site.AdminPassword, "New@456", "New@456"));
        try
        {
            // Admin asserts that login with the new password reaches the dashboard; the finally
            // block then restores the old password even if that check fails.
            await Site.Admin("New@456");
        }
        finally
        {
            Assert.Contains("Password Update Succesfullly", await ChangePassword(admin, "New@456", Site.AdminPassword, Site.AdminPassword));
        }
    }

    [Fact]
    public async Task ChangePasswordChangesOnlyTheLoggedInAdminWhenTwoShareAPassword()
    {
        // Copies the admin row as Id 2 named 'other' with the same stored password, so two
        // accounts share it; REPLACE overwrites any row already holding Id 2.
        Site.Query("REPLACE INTO AdminLogin SELECT 2, 'other', Password, 1, 1 FROM AdminLogin WHERE Id = 1");
        try
        {
            var other = await Site.Admin(Site.AdminPassword, "other");
            Assert.Contains("Password Update Succesfullly", await ChangePassword(other, Site.AdminPassword, "Other@456", "Other@456"));
            await Site.Admin();
            // The first admin still logs in with the old password and 'other' with the new one, so
            // only the logged-in account changed.
            await Site.Admin("Other@456", "other");
        }
        finally
        {
            // Removes the copy whatever the outcome, so later tests see only the first admin.
            Site.Query("DELETE FROM AdminLogin WHERE Id = 2");
        }
    }
}
