/*
 * Checks the visitor side: the home page forms, the layout links, and that enquiries and email
 * leads sent through either Home or ContactUs are stored and redirect. Each storing test reads the
 * next id first, posts once alone and then four times at once, and expects the next id to have
 * moved by exactly five. Stored rows are then compared column by column, with the date checked
 * against this machine's clock.
 */
namespace CalroVio.Tests;

public class PublicTests
{
    [Fact]
    public async Task HomePageShowsEnquiryAndEmailForms()
    {
        var html = await Site.Client().GetStringAsync("/");
        Assert.Contains("<form method=\"post\" action=\"/Home/Contact\">", html);
        Assert.Contains("<form method=\"post\" action=\"/Home/Email\">", html);
        // These names are only looked for anywhere in the page, not inside a particular form.
        foreach (var name in new[] { "FullName", "Email", "Phone", "Message" })
            Assert.Contains($"name=\"{name}\"", html);
    }

    [Fact]
    public async Task LayoutLinksReachEachPublicPage()
    {
        var client = Site.Client();
        var home = await client.GetStringAsync("/");
        // Each link must appear in the home layout and lead to a page with the matching heading.
        foreach (var (link, heading) in new[] { ("/Aboutus", "About us"), ("/Services", "Services"), ("/ContactUs", "Contact us") })
        {
            Assert.Contains($"<a href=\"{link}\">", home);
            Assert.Contains($"<h1>{heading}</h1>", await client.GetStringAsync(link));
        }
        // Service details is reached from the Services page, not from the home layout.
        Assert.Contains("<a href=\"/ServiceDetails\">", await client.GetStringAsync("/Services"));
        Assert.Contains("<h1>Service details</h1>", await client.GetStringAsync("/ServiceDetails"));
        var contact = await client.GetStringAsync("/ContactUs");
        Assert.Contains("<form method=\"post\" action=\"/ContactUs/Contact\">", contact);
        Assert.Contains("<form method=\"post\" action=\"/ContactUs/Email\">", contact);
    }

    [Theory]
    [InlineData("/", "Home")]
    [InlineData("/ContactUs", "ContactUs")]
    public async Task SentEnquiryIsStoredWithNextIdAndVisitorLandsBack(string page, string controller)
    {
        var id = Site.NextId("Tbl_Enquiry");
        var response = await Site.Client().PostForm(page, $"/{controller}/Contact",
            ("FullName", "Ann Lee"), ("Email", "ann@example.com"), ("Phone", "555 0100"), ("Message", "Please call me"));
        Assert.Equal(page, response.Location());
        // Four clients post at once; with the first post that makes five rows, so a lost insert or
        // two posts taking one id would leave the next id short of id + 5.
        var together = await Task.WhenAll(Enumerable.Range(0, 4).Select(_ => Site.Client().PostForm(page, $"/{controller}/Contact",
            ("FullName", "Bea"), ("Email", "bea@example.com"), ("Phone", "1"), ("Message", "At once"))));
        Assert.All(together, r => Assert.Equal(page, r.Location()));
        Assert.Equal(id + 5, Site.NextId("Tbl_Enquiry"));
        var row = Site.Row("Tbl_Enquiry", id)!;
        // The first post lands at the id read before posting; its first six columns are id, name,
        // email, phone, message and the active flag 1 as a long.
        Assert.Equal(new object[] { id, "Ann Lee", "ann@example.com", "555 0100", "Please call me", 1L }, row[..6]);
        // The date is set by the site when storing, so it must lie within a minute either way of
        // this machine's clock.
        Assert.InRange((DateTime)row[6], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }

    [Theory]
    [InlineData("/", "Home")]
    [InlineData("/ContactUs", "ContactUs")]
    public async Task LeftEmailIsStoredWithNextIdAndVisitorLandsHome(string page, string controller)
    {
        var id = Site.NextId("Tbl_EmailLeads");
        var response = await Site.Client().PostForm(page, $"/{controller}/Email", ("Email", "news@example.com"));
        // Email posts send the visitor to "/" even from ContactUs, unlike enquiries, which return
        // to the page they came from.
        Assert.Equal("/", response.Location());
        var together = await Task.WhenAll(Enumerable.Range(0, 4).Select(_ => Site.Client().PostForm(page, $"/{controller}/Email", ("Email", "bea@example.com"))));
        Assert.All(together, r => Assert.Equal("/", r.Location()));
        Assert.Equal(id + 5, Site.NextId("Tbl_EmailLeads"));
        var row = Site.Row("Tbl_EmailLeads", id)!;
        // An email lead row holds id, email and the active flag, with the date next at column 3.
        Assert.Equal(new object[] { id, "news@example.com", 1L }, row[..3]);
        Assert.InRange((DateTime)row[3], DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
    }
}
