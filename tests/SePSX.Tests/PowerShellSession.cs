using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace SePSX.Tests
{
    /// <summary>
    /// A PowerShell runspace with the built SePSX.dll imported, stubs/ on PATH, the stand-in of the
    /// Android device's WebDriver server running, a local page, and a Chrome driver in $driver
    /// </summary>
    public class PowerShellSession : IDisposable
    {
        private readonly Runspace runspace;
        private readonly Process androidServer;
        private readonly string page;

        public string PageUrl { get; }

        public PowerShellSession()
        {
            string stubs = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs"));
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            androidServer = Process.Start(Path.Combine(stubs, "android-webdriver"));

            page = Path.Combine(Path.GetTempPath(), "sepsx-test-" + Guid.NewGuid().ToString("N") + ".html");
            File.WriteAllText(page,
                "<html><body><input id='t1' name='n1' class='c1' value='hello'>" +
                "<a href='#' onclick=\"document.getElementById('t1').value='clicked'\">the link text</a>" +
                "<div id='box'><span class='inner'>x</span></div></body></html>");
            PageUrl = new Uri(page).AbsoluteUri;

            runspace = RunspaceFactory.CreateRunspace(InitialSessionState.CreateDefault2());
            runspace.Open();
            Run("Import-Module '" + typeof(CurrentData).Assembly.Location + "'");
            Run("$driver = Start-SeChrome -Name shared; $driver.Navigate().GoToUrl('" + PageUrl + "')");
        }

        /// <summary>
        /// Runs a script in the runspace; an error that it does not catch throws
        /// </summary>
        public Collection<PSObject> Run(string script)
        {
            using (PowerShell powerShell = PowerShell.Create(runspace))
            {
                Collection<PSObject> results = powerShell.AddScript(script).Invoke();
                if (powerShell.Streams.Error.Count > 0)
                {
                    throw powerShell.Streams.Error[0].Exception;
                }
                return results;
            }
        }

        public void Dispose()
        {
            Run("Stop-SeWebDriver -Name shared");
            runspace.Dispose();
            androidServer.Kill(true);
            File.Delete(page);
        }
    }
}
