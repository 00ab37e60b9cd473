using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using OpenQA.Selenium;
using OpenQA.Selenium.Firefox;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.IE;
using OpenQA.Selenium.Safari;
using OpenQA.Selenium.Android;

namespace SePSX.Commands
{
    /// <summary>
    /// <para type="synopsis">Launches web driver</para>
    /// <para type="description">Launches a web driver for Firefox, Chrome, IE, Safari or Android</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Start-SeWebDriver [-DriverName]</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Launches a driver to be controlled by Selenium WebDriver. The currently supported drivers are 
    /// Firefox, Chrome, Safari, Internet Explorer and Android. Use this cmdlet after you create a driver 
    /// by using any of the following commands: Start-SeFirefox, Start-SeChrome, Start-SeInternetExplorer, 
    /// Start-SeSafari or Start-SeAndroid.</code>
    /// </example>
    /// </para>
    /// <para type="link">Start-SeWebDriver (online version)</para>
    /// </summary>
    /// <seealso cref="Start-SeFirefox"/>
    /// <seealso cref="Start-SeChrome"/>
    /// <seealso cref="Start-SeInternetExplorer"/>
    /// <seealso cref="Start-SeSafari"/>
    /// <seealso cref=" Start-SeAndroid"/>
    ///<seealso cref="Stop-SeWebDriver"/>
    [Cmdlet(VerbsLifecycle.Start, "SeWebDriver")]
    [OutputType(typeof(IWebDriver))]
    public class StartSeWebDriverCommand : DriverCmdletBase
    {
        private string driverName;
        private string driverInstanceName;

        /// <summary>
        /// This cmdlet has two parameters
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory=false)]
        public string DriverName
        {
            get { return driverName; }
            set { driverName = value; }
        }
        /// <summary>
        /// Optional key for the driver in CurrentData.Drivers. When it is empty, a time-based name
        /// is generated instead.
        /// </summary>
        [Parameter(Mandatory = false)]
        public string Name
        {
            get { return driverInstanceName; }
            set { driverInstanceName = value; }
        }

        /// <summary>
        /// The class constructor
        /// </summary>
        public StartSeWebDriverCommand ()
        {
        }

        /// <summary>
        /// The execution of this cmdlet might take some time, first 
        /// the proper WebDriver is created according to DriverName 
        /// parameter, then the driver is stored into system data as a last
        /// WebDriver to operate with based on its name 
        /// </summary>
        protected override void BeginProcessing()
        {
            IWebDriver webDriver=null;

            // ValidateNotNullOrEmpty only checks values that are actually bound. Calling
            // Start-SeWebDriver without -DriverName leaves it null, and this check catches that
            // case. The subclasses set DriverName in their constructors, which run before
            // parameter binding, so an explicit -DriverName still overrides their value.
            if ((DriverName == null)||(DriverName == string.Empty)||(DriverName.Length == 0))
            {
                ErrorRecord errorRecord = new ErrorRecord(
                    new Exception("You must choose the driver"),
                    "NoTypeOfDriver", ErrorCategory.InvalidArgument, null);
                errorRecord.ErrorDetails = new ErrorDetails("You must choose the driver");
                ThrowTerminatingError(errorRecord);
			}

            try
            {
			    // Matching ignores case because the input is upper-cased and all the constants are
			    // upper case, so "firefox", "Ff" and "FF" all select Firefox.
			    switch (DriverName.ToUpper())
			    {
				    case driverNameFirefox:
				    case driverNameFirefoxShort:
				    {
					    webDriver = new FirefoxDriver();
					    break;
				    }
				    case driverNameChrome:
				    case driverNameChromeShort:
				    {
					    webDriver = new ChromeDriver();
					    break;
				    }
				    // Internet Explorer accepts only "IE" and has no second alias.
				    case driverNameInternetExplorer:
				    {
					    webDriver = new InternetExplorerDriver();
					    break;
				    }
				    case driverNameSafari:  
				    case driverNameSafariShort:
				    {
					    webDriver = new SafariDriver();
					    break;
				    }
				    case driverNameAndroid:
				    case driverNameAndroidShort:
				    {
					    webDriver = new AndroidDriver();
					    break;
				    }
				    default: throw new ArgumentException("There is no driver of this name");
			    }

			    // Drivers is keyed by name. If Add throws for a name already present, the catch
			    // below quits the driver and reports it as WebDriverFailed.
			    if ((Name != null) && (Name != string.Empty) && (Name.Length>0))
                {
				    CurrentData.Drivers.Add(Name, webDriver);
                }
                else
                {
				    CurrentData.Drivers.Add(generateDriverName(), webDriver);
                }
			    // The driver becomes the current one only after it has been registered.
			    CurrentData.CurrentWebDriver = webDriver;

                // The driver is written to the pipeline so it can be piped into Stop-SeWebDriver
                // or its browser variants, which find it in the table by reference.
                WriteObject(webDriver);
            }
            catch (Exception ex)
            {
                // Any failure, including a browser that fails to launch, ends the command with a
                // terminating error naming the requested driver and carrying the inner message.
                // A driver launched but left out of the table is quit first.
                if ((webDriver != null) && !CurrentData.Drivers.ContainsValue(webDriver))
                {
                    webDriver.Quit();
                }
                string errorMessage = "Failed to create the WebDriver: " + DriverName + "\r\n" + ex.Message;
                ErrorRecord errorRecord = new ErrorRecord(
                    new Exception(errorMessage),
                    "WebDriverFailed", ErrorCategory.InvalidResult, null);
                errorRecord.ErrorDetails = new ErrorDetails(errorMessage);
                ThrowTerminatingError(errorRecord);
            }
		}

        /// <summary>
        /// Builds "driver" followed by year, month, day, hour, minute, second and millisecond,
        /// each zero-padded and with no separators, so distinct start times give distinct names.
        /// </summary>
        private string generateDriverName()
        {
            string driverName = string.Empty;
            DateTime dateTime = DateTime.Now;
            driverName = "driver";
            driverName += dateTime.Year.ToString();
            driverName += dateTime.Month.ToString("00");
            driverName += dateTime.Day.ToString("00");
            driverName += dateTime.Hour.ToString("00");
            driverName += dateTime.Minute.ToString("00");
            driverName += dateTime.Second.ToString("00");
            driverName += dateTime.Millisecond.ToString("000");
            return driverName;
        }
    }

    /// <summary>
    /// <para type="synopsis">Launches Firefox web driver</para>
    /// <para type="description">Launches Firefox web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Start-SeFirefox</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Launches Firefox driver to be controlled by Selenium WebDriver</code>
    /// </example>
    /// </para>
    /// <para type="link">Start-SeFirefox (online version)</para>
    /// </summary>
    /// <seealso cref="Start-SeWebDriver"/>
    /// <seealso cref="Start-SeChrome"/>
    /// <seealso cref="Start-SeInternetExplorer"/>
    /// <seealso cref="Start-SeSafari"/>
    /// <seealso cref=" Start-SeAndroid"/>
    ///<seealso cref="Stop-SeFirefox"/>
    [Cmdlet(VerbsLifecycle.Start, "SeFirefox")]
    public class StartSeFirefoxCommand : StartSeWebDriverCommand
    {
        /// <summary>
        /// The constructor that sets the type of the driver
        /// </summary>
        public StartSeFirefoxCommand() : base()
        {
            // Set before parameter binding, so -DriverName given to Start-SeFirefox can still
            // replace it.
            DriverName = driverNameFirefox;
        }
    }

    /// <summary>
    /// <para type="synopsis">Launches Chrome web driver</para>
    /// <para type="description">Launches Chrome web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Start-SeChrome</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Launches Chrome driver to be controlled by Selenium WebDriver</code>
    /// </example>
    /// </para>
    /// <para type="link">Start-SeChrome (online version)</para>
    /// </summary>
    /// <seealso cref="Start-SeWebDriver"/>
    /// <seealso cref="Start-SeFirefox"/>
    /// <seealso cref="Start-SeInternetExplorer"/>
    /// <seealso cref="Start-SeSafari"/>
    /// <seealso cref=" Start-SeAndroid"/>
    ///<seealso cref="Stop-SeChrome"/>
    [Cmdlet(VerbsLifecycle.Start, "SeChrome")]
    public class StartSeChromeCommand : StartSeWebDriverCommand
    {
        /// <summary>
        /// The constructor that sets the type of the driver
        /// </summary>
        public StartSeChromeCommand (): base()
        {
            DriverName = driverNameChrome;
        }
    }

    /// <summary>
    /// <para type="synopsis">Launches Internet Explorer web driver</para>
    /// <para type="description">Launches Internet Explorer web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Start-SeInternetExplorer</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Launches Internet Explorer driver to be controlled by Selenium WebDriver</code>
    /// </example>
    /// </para>
    /// <para type="link">Start-SeInternetExplorer (online version)</para>
    /// </summary>
    /// <seealso cref="Start-SeWebDriver"/>
    /// <seealso cref="Start-SeFirefox"/>
    /// <seealso cref="Start-SeChrome"/>
    /// <seealso cref="Start-SeSafari"/>
    /// <seealso cref=" Start-SeAndroid"/>
    ///<seealso cref="Stop-SeInternetExplorer"/>
    [Cmdlet(VerbsLifecycle.Start, "SeInternetExplorer")]
    public class StartSeInternetExplorerCommand : StartSeWebDriverCommand
    {
        /// <summary>
        /// The constructor that sets the type of the driver
        /// </summary>
        public StartSeInternetExplorerCommand () : base()
        {
            DriverName = driverNameInternetExplorer;
        }
    }

    /// <summary>
    /// <para type="synopsis">Launches Safari web driver</para>
    /// <para type="description">Launches Safari web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Start-SeSafari</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Launches Safari driver to be controlled by Selenium WebDriver</code>
    /// </example>
    /// </para>
    /// <para type="link">Start-SeSafari (online version)</para>
    /// </summary>
    /// <seealso cref="Start-SeWebDriver"/>
    /// <seealso cref="Start-SeFirefox"/>
    /// <seealso cref="Start-SeChrome"/>
    /// <seealso cref="Start-SeInternetExplorer"/>
    /// <seealso cref=" Start-SeAndroid"/>
    ///<seealso cref="Stop-SeSafari"/>
    [Cmdlet(VerbsLifecycle.Start, "SeSafari")]
    public class StartSeSafariCommand : StartSeWebDriverCommand
    {
        /// <summary>
        /// The constructor that sets the type of the driver
        /// </summary>
        public StartSeSafariCommand () : base()
        {
            DriverName = driverNameSafari;
        }
    }

    /// <summary>
    /// <para type="synopsis">Launches Android web driver</para>
    /// <para type="description">Launches Android web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Start-SeAndroid</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Launches Android driver to be controlled by Selenium WebDriver</code>
    /// </example>
    /// </para>
    /// <para type="link">Start-SeAndroid (online version)</para>
    /// </summary>
    /// <seealso cref="Start-SeWebDriver"/>
    /// <seealso cref="Start-SeFirefox"/>
    /// <seealso cref="Start-SeChrome"/>
    /// <seealso cref="Start-SeInternetExplorer"/>
    /// <seealso cref=" Start-SeSafari"/>
    ///<seealso cref="Stop-SeAndroid"/>
    [Cmdlet(VerbsLifecycle.Start, "SeAndroid")]
    public class StartSeAndroidCommand : StartSeWebDriverCommand
    {
        /// <summary>
        /// The constructor that sets the type of the driver
        /// </summary>
        public StartSeAndroidCommand () : base()
        {
            DriverName = driverNameAndroid;
        }
    }
}
