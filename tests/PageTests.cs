/*
 * Drives the import/export page over HTTP on a local server, checking how it opens with and
 * without ids and what follows uploading MAC5 files through a form postback.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class PageTests
{
    private const string Url = "http://127.0.0.1:8080/MODULES/Inventory_ExportImportMac/importexportmac.aspx";
    private static readonly string Modules = AppDomain.CurrentDomain.BaseDirectory + "/../../../../src/POR/MODULES/";

    [Fact]
    public void OpenPage()
    {
        // Redirects are not followed, so the redirect's Location header can be inspected.
        HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        Assert.Contains("require_var = {\"staffId\":2, \"langId\":1}", client.GetStringAsync(Url + "?StaffID=2&LangID=1").Result);
        // Without StaffID and LangID in the query, the page redirects to Logout.
        Assert.EndsWith("/MODULES/Logout.aspx", client.GetAsync(Url).Result.Headers.Location.ToString());
    }

    [Fact]
    public void UploadFile()
    {
        string macFile = Modules + "Inventory_ExportImportMac/MacFile/two.txt";
        string log = Modules + "LogFiles/ImportExportMac.log";
        // The log is deleted first, so the later check sees only this run's entries.
        File.Delete(log);
        // Two valid lines raise no alert and are saved under MacFile as two.txt.
        Assert.DoesNotContain("alert(", Upload("two.mac", "A1\tSugar\t2.5\nA2\tSalt\t1\n"));
        Assert.True(File.Exists(macFile));
        // A file of blank lines raises the alert and removes the saved file.
        Assert.Contains("alert('No data in file')", Upload("blank.txt", "\n\n"));
        Assert.False(File.Exists(macFile));
        // A line with only two fields fails parsing, and the error is logged under UploadFile.
        Upload("bad.txt", "A1\tSugar\n");
        Assert.Contains("UploadFile", File.ReadAllText(log));
    }

    private static string Upload(string name, string text)
    {
        HttpClient client = new HttpClient();
        string url = Url + "?StaffID=2&LangID=1";
        MultipartFormDataContent form = new MultipartFormDataContent();
        // Hidden fields whose ids start with __ are copied from a fresh GET, so the page accepts
        // the post.
        foreach (Match field in Regex.Matches(client.GetStringAsync(url).Result, "id=\"(__\\w+)\" value=\"([^\"]*)\""))
        {
            form.Add(new StringContent(field.Groups[2].Value), field.Groups[1].Value);
        }
        form.Add(new StringContent("Upload"), "btnUpload");
        form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes(text)), "FileUpload1", name);
        return client.PostAsync(url, form).Result.Content.ReadAsStringAsync().Result;
    }
}
