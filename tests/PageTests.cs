/*
 * Checks whole pages end to end: each test runs ExampleHost.exe under mono in its own process with
 * one page path, then matches what it writes to standard output, which is the rendered HTML
 * followed by the dump of the page list's items. Each test instance gets its own temporary folder,
 * which mono uses as a local event log so the error test can read what was logged.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Catalyst.SharePoint.WebPartPageManager.Tests
{
    public class PageTests
    {
        /// <summary>
        /// A fresh path for each test instance keeps one test's log entries apart from another's.
        /// </summary>
        private string eventLog = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        // Serves a page with the example host, as a user does.
        private string Serve(string page)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExampleHost.exe") + " " + page);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            // Mono's local event log writes its entries as files under this folder, in one
            // subfolder per log, such as Application.
            info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + eventLog;
            using (Process process = Process.Start(info))
            {
                // Reading to the end waits until the host closes its output, so the page and the
                // item dump both come back whole.
                return process.StandardOutput.ReadToEnd();
            }
        }

        [Fact]
        public void TestHarnessRendersItsForm()
        {
            Assert.Contains("id=\"form1\">", Serve("src/TestHarness.aspx"));
        }

        [Fact]
        public void ZoneExpanderShowsOnlyItsZoneWithItselfLast()
        {
            string page = Serve("example/ExpandZone.aspx");
            Assert.DoesNotContain("\"Left\"", page);
            Assert.Matches("\"Right\">[\\s\\S]*gwpRightText[\\s\\S]*Manager_Expander\">\\s*</div>\\s*</div>", page);
            Assert.Contains("getElementById('Manager_Expander')", page);
        }

        [Fact]
        public void ZoneHiderClosesThePartsOutsideLeft()
        {
            Assert.Matches("gwpLeftText[\\s\\S]*gwpHider\">\\s*<input .* />\\s*</div>\\s*</div>\\s*<div id=\"Right\">\\s*</div>", Serve("example/HideZones.aspx"));
        }

        [Theory]
        [InlineData("ClearPage.aspx")]
        [InlineData("ClearPageControl.aspx")]
        public void PageClearerEmptiesThePageAndItsItem(string name)
        {
            string page = Serve("example/" + name);
            Assert.Matches("\"Left\">\\s*</div>\\s*<div id=\"Right\">\\s*</div>", page);
            // The served page's item keeps only its Text value, and its check-in comment ends in
            // text that the pattern leaves open.
            Assert.Matches(string.Format("\n{0}: Text=Text of {0}; HTML=; Image=; None; checked in: Checked in via Page Clearer on .*; published: Published via Page Clearer on ", name), page);
            // A page that was not served keeps all its values and has neither check-in nor publish
            // comment.
            Assert.Contains("HTML=HTML of HideZones.aspx; Image=Image of HideZones.aspx; None; checked in: ; published: \n", page);
        }

        [Fact]
        public void ErrorsAreShownWrittenAndLogged()
        {
            string page = Serve("tests/Errors.aspx");
            Assert.Matches("hidFakeAnchor\" type=\"hidden\" />\\s*System.NullReferenceException", page);
            Assert.StartsWith("System.ArgumentException", page);
            // Joins every file in the Application log folder, since the entries are spread over
            // its files.
            string log = string.Concat(Directory.GetFiles(eventLog + "/Application").Select(File.ReadAllText));
            Assert.Contains("ZoneExpander.<OnLoad>", log);
            Assert.Contains("WebParts.PageClearer.<OnLoad>", log);
        }
    }
}
