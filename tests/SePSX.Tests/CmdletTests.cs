/*
 * Runs the module's cmdlets as PowerShell scripts in one runspace that every test of this class
 * shares, and checks what they write and what they leave in SePSX.CurrentData. Variables set by
 * one Run call, such as $d, $later or $other, stay for the next call and for later tests, and the
 * fixture's $driver is already open on the test page. So the steps inside a test depend on their
 * order, and each test uses driver names of its own.
 */
using System.Linq;
using Xunit;

namespace SePSX.Tests
{
    /// <summary>
    /// The module's jobs, run through PowerShell as a user runs them
    /// </summary>
    public class CmdletTests : IClassFixture<PowerShellSession>
    {
        /// <summary>
        /// xUnit builds one fixture for the whole class, so the drivers in CurrentData.Drivers stay
        /// there from test to test.
        /// </summary>
        private readonly PowerShellSession session;

        public CmdletTests(PowerShellSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// Single throws unless the script writes exactly one object, so any extra output fails the
        /// test. ToString turns a PowerShell $true into "True".
        /// </summary>
        private string runOne(string script)
        {
            return session.Run(script).Single().ToString();
        }

        [Fact]
        public void ImportListsTheFifteenCmdlets()
        {
            var names = session.Run("(Get-Command -Module SePSX).Name").Select(name => name.ToString()).ToList();
            Assert.Equal(15, names.Count);
            Assert.Contains("Start-SeSafari", names);
            Assert.Contains("Start-SeAndroid", names);
        }

        [Fact]
        public void StartKeepsTheDriverUnderItsNameAndStopByNameDropsIt()
        {
            Assert.Equal("True", runOne("$d = Start-SeChrome -Name byName; [SePSX.CurrentData]::Drivers['byName'] -eq $d -and [SePSX.CurrentData]::CurrentWebDriver -eq $d"));
            // Stopping byName after later was started leaves later as CurrentWebDriver, as the
            // next two asserts check.
            Assert.Equal("True", runOne("$later = Start-SeChrome -Name later; Stop-SeChrome -Name byName"));
            Assert.Equal("False", runOne("[SePSX.CurrentData]::Drivers.ContainsKey('byName')"));
            Assert.Equal("True", runOne("[SePSX.CurrentData]::CurrentWebDriver -eq $later"));
            // Stopping the current driver by its name writes True and leaves CurrentWebDriver
            // null.
            Assert.Equal("True", runOne("(Stop-SeChrome -Name later) -and $null -eq [SePSX.CurrentData]::CurrentWebDriver"));
        }

        [Fact]
        public void StartWithoutNameGivesDistinctNamesAndStopByPipelineDropsThem()
        {
            session.Run("$d1 = Start-SeWebDriver -DriverName ch; $d2 = Start-SeWebDriver -DriverName Chrome");
            // Drivers also holds the shared driver and drivers from other tests, so the filter
            // keeps only the keys of $d1 and $d2.
            var names = session.Run("[SePSX.CurrentData]::Drivers.GetEnumerator() | ? { $_.Value -eq $d1 -or $_.Value -eq $d2 } | % Key")
                .Select(name => name.ToString()).ToList();
            Assert.Equal(2, names.Distinct().Count());
            // A start without -Name stores the driver under "driver" followed by 17 digits, and
            // the two names differ.
            Assert.All(names, name => Assert.Matches("^driver[0-9]{17}$", name));
            // Piping two drivers to Stop-SeWebDriver writes one True for each driver.
            Assert.Equal(new[] { "True", "True" }, session.Run("$d1, $d2 | Stop-SeWebDriver").Select(result => result.ToString()));
            Assert.Equal("0", runOne("@([SePSX.CurrentData]::Drivers.Values | ? { $_ -eq $d1 -or $_ -eq $d2 }).Count"));
        }

        [Theory]
        [InlineData("Start-SeFirefox", "Stop-SeFirefox")]
        [InlineData("Start-SeWebDriver -DriverName ie", "Stop-SeInternetExplorer")]
        [InlineData("Start-SeSafari", "Stop-SeSafari")]
        [InlineData("Start-SeWebDriver -DriverName An", "Stop-SeAndroid")]
        public void EachStandInBrowserOpensAPageFindsClicksAndStops(string start, string stop)
        {
            session.Run("$other = " + start + "; $other.Navigate().GoToUrl('" + session.PageUrl + "')");
            session.Run("$other | Get-SeWebElement -LinkText 'the link text' | Invoke-SeWebElementClick");
            Assert.Equal("clicked", runOne("($other | Get-SeWebElement -Id t1).GetAttribute('value')"));
            // The stop cmdlet gets the driver from the pipeline, not by name.
            Assert.Equal("True", runOne("$other | " + stop));
        }

        [Fact]
        public void StartWithoutOrWithAnUnknownDriverNameFails()
        {
            Assert.Equal("You must choose the driver", runOne("try { Start-SeWebDriver } catch { $_.Exception.Message }"));
            // A terminating error skips 'went on', so the message from catch is the only object
            // written.
            Assert.StartsWith("Failed to create the WebDriver: Opera",
                runOne("try { Start-SeWebDriver -DriverName Opera -Name opera; 'went on' } catch { $_.Exception.Message }"));
            // A failed start stores nothing under the name it was given.
            Assert.Equal("False", runOne("[SePSX.CurrentData]::Drivers.ContainsKey('opera')"));
        }

        [Fact]
        public void StopOfAnUnknownNameWritesFalse()
        {
            Assert.Equal("False", runOne("Stop-SeWebDriver -Name nobody"));
        }

        [Fact]
        public void FindsByEachLocatorFromTheDriverAndFromAnElement()
        {
            string[] fromDriver =
            {
                "-Id t1", "-ClassName c1", "-TagName input", "-Name n1", "-CSS '#t1'", "-XPath '//input'"
            };
            foreach (string locator in fromDriver)
            {
                // Each of these locators matches the input t1 on the test page.
                Assert.Equal("t1", runOne("($driver | Get-SeWebElement " + locator + ").GetAttribute('id')"));
            }
            Assert.Equal("the link text", runOne("(Get-SeWebElement -InputObject $driver -LinkText 'the link text').Text"));
            Assert.Equal("the link text", runOne("(Get-SeWebElement -InputObject $driver -PartialLinkText 'link').Text"));
            // Searching from the box element looks only inside it, where the span with class inner
            // is.
            Assert.Equal("inner", runOne("($driver | Get-SeWebElement -Id box | Get-SeWebElement -TagName span).GetAttribute('class')"));
            Assert.Equal("inner", runOne("(Get-SeWebElement -InputObject ($driver | Get-SeWebElement -Id box) -CSS '.inner').GetAttribute('class')"));
        }

        [Fact]
        public void FindWithNoMatchIsATerminatingError()
        {
            Assert.Equal("Could not find an element by its Id = \"nope\"",
                runOne("try { $driver | Get-SeWebElement -Id nope; 'went on' } catch { $_.Exception.Message }"));
        }

        [Fact]
        public void FindFromNeitherADriverNorAnElementFails()
        {
            Assert.Equal("The input object is neither a web driver nor a web element",
                runOne("try { 'abc' | Get-SeWebElement -Id t1; 'went on' } catch { $_.Exception.Message }"));
        }

        [Fact]
        public void ClearEmptiesATextBoxAndWritesItOn()
        {
            // Clear-SeWebElement writes the element on, so GetAttribute reads the emptied value.
            Assert.Equal("", runOne("($driver | Get-SeWebElement -Name n1 | Clear-SeWebElement).GetAttribute('value')"));
        }

        [Fact]
        public void ClickRunsTheElementsOnclick()
        {
            // Clearing t1 first means the "clicked" read below can only come from this test's
            // click.
            session.Run("$driver | Get-SeWebElement -Id t1 | Clear-SeWebElement");
            // Invoke-SeWebElementClick writes the clicked element on, so TagName gives the link's
            // "a".
            Assert.Equal("a", runOne("($driver | Get-SeWebElement -PartialLinkText link | Invoke-SeWebElementClick).TagName"));
            Assert.Equal("clicked", runOne("($driver | Get-SeWebElement -Id t1).GetAttribute('value')"));
        }
    }
}
