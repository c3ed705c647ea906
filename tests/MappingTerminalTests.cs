/*
 * Drives the mapping terminal page over HTTP as a browser would. Load fetches a fresh page, Post
 * rebuilds a WebForms postback from the hidden and text inputs of the current page plus the chosen
 * level, and each response replaces page. Link and TextBoxWith read control names from the current
 * page, so they must follow the postback whose page they read. The fields page and level carry
 * state between steps of one test, and OpenConnections counts the server's open connections for
 * user 'pos' through the mariadb command line.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// Uses the page as a browser would, served by start.sh, on the product levels of seed.sql.
// One class, so the tests run one after another while one of them stops the database.
public class MappingTerminalTests
{
    readonly HttpClient browser = new() { BaseAddress = new Uri("http://127.0.0.1:8080/mapping_terminal.aspx") };
    string page = "";
    string level = "";

    async Task Load() => page = await browser.GetStringAsync("");

    // Posts the form back with its hidden and text fields, the chosen level, and what the user did.
    async Task Post(params string[] changes)
    {
        // Inputs lacking a value attribute post "", and ToDictionary throws if two inputs share a
        // name; values are HTML-decoded because they are rendered encoded.
        var form = Regex.Matches(page, "<input [^>]*type=\"(hidden|text)\"[^>]*>")
            .ToDictionary(input => Attribute(input.Value, "name"), input => WebUtility.HtmlDecode(Attribute(input.Value, "value")));
        // The level dropdown is a select, not an input, so it is added on every post.
        form["ddlproductlevel"] = level;
        // Changes come as name/value pairs: ("btnshowdata", "Show") posts the button as if
        // clicked; an odd count throws.
        for (int i = 0; i < changes.Length; i += 2) form[changes[i]] = changes[i + 1];
        var response = await browser.PostAsync("", new FormUrlEncodedContent(form));
        page = await response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The leading space keeps "name" from matching inside a longer attribute name; no match gives
    /// "".
    /// </summary>
    static string Attribute(string tag, string name) => Regex.Match(tag, $" {name}=\"([^\"]*)\"").Groups[1].Value;

    /// <summary>
    /// Returns the postback target of the first link whose name ends in $id, or "" when none
    /// renders, which tests use to check that edit mode ended.
    /// </summary>
    string Link(string id) => Regex.Match(page, $"__doPostBack\\(&#39;([^&]*\\${id})&#39;").Groups[1].Value;

    /// <summary>
    /// Single throws unless exactly one input holds the value, so seeded values must be unique on
    /// the page.
    /// </summary>
    string TextBoxWith(string value) => Regex.Matches(page, "<input [^>]*>").Select(m => m.Value)
        .Where(tag => Attribute(tag, "value") == value).Select(tag => Attribute(tag, "name")).Single();

    // The connections the page still holds open on the server.
    static string OpenConnections()
    {
        // -N drops the column header, leaving only the count.
        var query = new ProcessStartInfo("mariadb", "-N -e \"SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE USER='pos'\"") { RedirectStandardOutput = true };
        using var mariadb = Process.Start(query)!;
        return mariadb.StandardOutput.ReadToEnd().Trim();
    }

    async Task Show(string productLevel)
    {
        await Load();
        level = productLevel;
        await Post("btnshowdata", "Show");
    }

    [Fact]
    public async Task ListsOnlyLevelsNotDeleted()
    {
        await Load();
        Assert.Contains("<option value=\"1\">Load</option>", page);
        Assert.DoesNotContain("Gone", page);
    }

    [Fact]
    public async Task ShowListsTheLevelsMappingsAndTheAddForm()
    {
        await Show("2");
        Assert.Contains("<td>T-201</td>", page);
        Assert.DoesNotContain("T-301", page);
        Assert.DoesNotContain("display:none", page);
    }

    [Fact]
    public async Task AddInsertsAMappingAndReportsBadInput()
    {
        await Show("3");
        await Post("tbaddcomputerid", "302", "tbaddterminalcode", "T-302", "btnadddata", "Add");
        Assert.Contains("<td>T-302</td>", page);
        Assert.Equal("0", OpenConnections());
        await Post("tbaddcomputerid", "303", "tbaddterminalcode", "", "btnadddata", "Add");
        Assert.Contains("alert('Please insert data.')", page);
        await Post("tbaddcomputerid", "x", "tbaddterminalcode", "T-304", "btnadddata", "Add");
        Assert.Contains("alert('Add data failed.')", page);
        await Show("3");
        Assert.DoesNotContain("303", page);
        Assert.DoesNotContain("T-304", page);
    }

    [Fact]
    public async Task UpdateSavesAChangedComputerId()
    {
        await Show("4");
        // Setting __EVENTTARGET to a link's name replays a click on it.
        await Post("__EVENTTARGET", Link("editsetting"));
        // A non-numeric computer id must fail the update without an exception reaching the page.
        await Post(TextBoxWith("401"), "x", "__EVENTTARGET", Link("updatesetting"));
        Assert.Contains("alert('Update data failed.')", page);
        Assert.DoesNotContain("Exception", page);
        await Post(TextBoxWith("x"), "402", TextBoxWith("T-401"), "T-402", "__EVENTTARGET", Link("updatesetting"));
        Assert.Contains("alert('Update data complete.')", page);
        Assert.Equal("", Link("updatesetting"));
        await Show("4");
        Assert.Contains("<td>402</td><td>T-402</td>", page);
        Assert.DoesNotContain("401", page);
    }

    [Fact]
    public async Task CancelLeavesEditMode()
    {
        await Show("5");
        await Post("__EVENTTARGET", Link("editsetting"));
        Assert.NotEqual("", Link("canclesetting"));
        await Post("__EVENTTARGET", Link("canclesetting"));
        Assert.Equal("", Link("updatesetting"));
        Assert.Contains("<td>501</td><td>T-501</td>", page);
    }

    [Fact]
    public async Task DeleteOnlyAfterConfirmYes()
    {
        await Show("6");
        // confirm_value_delete carries the answer of the confirm dialog.
        await Post("__EVENTTARGET", Link("deletesetting"), "confirm_value_delete", "No");
        Assert.Contains("alert('You are canceled.')", page);
        await Post("__EVENTTARGET", Link("deletesetting"), "confirm_value_delete", "Yes");
        Assert.Contains("alert('Delete complete.')", page);
        await Show("6");
        Assert.DoesNotContain("T-601", page);
    }

    [Fact]
    public async Task SaysWhenTheDatabaseCannotBeReached()
    {
        Process.Start("service", "mariadb stop").WaitForExit();
        try
        {
            await Load();
        }
        finally
        {
            // Restarting in finally keeps the database up for later tests even if Load throws.
            Process.Start("service", "mariadb start").WaitForExit();
        }
        Assert.Contains("alert('connect database failed.')", page);
        Assert.Contains("disabled=\"disabled\" id=\"btnadddata\"", page);
    }
}
