using System.Collections.Generic;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX.Commands
{
    /// <summary>
    /// <para type="synopsis">Stops and quits web driver</para>
    /// <para type="description">Stops web driver and closes all browser's windows</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Stop-SeWebDriver [-ByName] [-Name] [-DriverName]</code>
    /// <code>Stop-SeWebDriver [-ByObject] [-InputObject]</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Stops and quits the web driver driver. If the webdriver could not be closed the operation
    /// might be done with Quit() method of the class. This cmdlet should do all the necessary
    /// routine to close a driver.</code>
    /// </example>
    /// </para>
    /// <para type="link">Stop-SeWebDriver (online version)</para>
    /// </summary>
    /// <seealso cref="Start-SeWebDriver"/>
    /// <seealso cref="Start-SeFirefox"/>
    /// <seealso cref="Start-SeChrome"/>
    /// <seealso cref="Start-SeInternetExplorer"/>
    /// <seealso cref=" Start-SeSafari"/>
    /// <seealso cref=" Start-SeAndroid"/>
    [OutputType(typeof(bool))]
    [Cmdlet(VerbsLifecycle.Stop, "SeWebDriver", DefaultParameterSetName = "ByName")]
    public class StopSeWebDriverCommand : DriverCmdletBase
    {
        private string driverName;
        private string driverInstanceName;
        private IWebDriver driverObject = null;

        [Parameter(Mandatory = false)]
        internal string DriverName { get => driverName; set => driverName = value; }

        /// <summary>
        /// The cmdlet allows to stop the driver by its name. The driver should be stored in the system data
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "ByName")]
        public string Name
		{
            get { return driverInstanceName; }
            set { driverInstanceName = value; }
        }

        /// <summary>
        /// The cmdlet allows to Stop and close the driver passed in as an object
        /// </summary>
        [Parameter(Mandatory = false, ValueFromPipeline = true, ParameterSetName = "ByInput")]
        public IWebDriver InputObject
		{
            get { return driverObject; }
            set { driverObject = value; }
        }

        /// <summary>
        /// The constructor of the cmdlet class, does nothing
        /// </summary>
        public StopSeWebDriverCommand () : base ()
        {
        }

        /// <summary>
        /// The cmdlet executes only if the driver is defined in Name parameter. When executed the cmdlet
        /// first deletes the driver from the global system table and then executes the Quit() function
        /// of the driver selected.
        /// </summary>
        protected override void BeginProcessing()
        {
            // This runs in BeginProcessing, once per invocation, because Name is not taken from
            // the pipeline. When Name is empty nothing is written here, and ProcessRecord handles
            // piped drivers instead.
            if ((Name != null)&&(Name != string.Empty)&&(Name.Length>0))
            {
                // If the driver is given by its name, then roll out the ByName scenario
                try
                {
                    // The lookup comes first so an unknown name fails before anything changes.
                    // Removal comes before Quit so the entry is gone even if Quit throws.
                    IWebDriver driverToBeStopped = CurrentData.Drivers[Name];
                    CurrentData.Drivers.Remove(Name);
                    driverToBeStopped.Quit();
                    // Clears the current driver only when it is the one stopped.
                    if (CurrentData.CurrentWebDriver == driverToBeStopped)
                    {
                        CurrentData.CurrentWebDriver = null;
                    }
                    // The outcome is reported as a boolean rather than an error: true here, and
                    // false for any failure in lookup, removal or Quit.
                    WriteObject(true);
                }
                catch
                {
                    WriteObject(false);
                }
                return;
			}
		}

        /// <summary>
        /// The cmdlet executes only if the driver is the object IWebDriver being passed to the cmdlet as input. 
        /// When executed the cmdlet first deletes the driver from the global system table and then executes the 
        /// Quit() function of the driver selected.
        /// </summary>
        protected override void ProcessRecord ()
        {
            // Runs once per piped object. InputObject belongs only to the ByInput parameter set,
            // so in the ByName set this block is skipped.
            if (InputObject != null)
            {
                // If the driver is used via the pipeline, then roll out the ByObject scenario
                try
                {
                    // Entries are matched by reference to the piped driver. A driver that is not
                    // in the table is still quit below, and a failing Quit writes false.
                    foreach (KeyValuePair<string, IWebDriver> driverItem in CurrentData.Drivers)
                    {
                        if (driverItem.Value == InputObject)
                        {
                            // The break right after Remove is required, because continuing to
                            // enumerate a collection after changing it makes the enumerator throw.
                            CurrentData.Drivers.Remove(driverItem.Key);
                            break;
                        }
                    }
                    InputObject.Quit();
                    WriteObject(true);
                }
                catch
                {
                    WriteObject(false);
                }
            }
        }
    }

    /// <summary>
    /// <para type="synopsis">Stops Firefox web driver</para>
    /// <para type="description">Stops Firefox web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Stop-SeFirefox [-ByName]</code>
    /// <code>Stop-SeFirefox [-ByObject]</code>
    /// <code>Start-SeFirefox -Name "myFirefox" | Stop-SeFirefox</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Stops Firefox driver by its name or by its object</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Starts and then stops Firefox driver by using a pipeline</code>
    /// </example>
    /// </para>
    /// <para type="link">Stop-SeFirefox (online version)</para>
    /// </summary>
    /// <seealso cref="Stop-SeWebDriver"/>
    /// <seealso cref="Stop-SeChrome"/>
    /// <seealso cref="Stop-SeInternetExplorer"/>
    /// <seealso cref=" Stop-SeSafari"/>
    /// <seealso cref=" Stop-SeAndroid"/>
    [Cmdlet(VerbsLifecycle.Stop, "SeFirefox")]
    public class StopSeFirefoxCommand : StopSeWebDriverCommand
    {
        /// <summary>
        /// The constructor of the cmdlet, parameters are inherited
        /// </summary>
        public StopSeFirefoxCommand() : base()
        {
        }
    }

    /// <summary>
    /// <para type="synopsis">Stops Chrome web driver</para>
    /// <para type="description">Stops Chrome web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Stop-SeChrome [-ByName]</code>
    /// <code>Stop-SeChrome [-ByObject]</code>
    /// <code>Start-SeChrome -Name "myChrome" | Stop-SeChrome</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Stops Chrome driver by its name or by its object</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Starts and then stops Chrome driver by using a pipeline</code>
    /// </example>
    /// </para>
    /// <para type="link">Stop-SeChrome (online version)</para>
    /// </summary>
    /// <seealso cref="Stop-SeWebDriver"/>
    /// <seealso cref="Stop-SeFirefox"/>
    /// <seealso cref="Stop-SeInternetExplorer"/>
    /// <seealso cref=" Stop-SeSafari"/>
    /// <seealso cref=" Stop-SeAndroid"/>
    [Cmdlet(VerbsLifecycle.Stop, "SeChrome")]
    public class StopSeChromeCommand : StopSeWebDriverCommand
    {
        /// <summary>
        /// The constructor of the cmdlet, parameters are inherited
        /// </summary>
        public StopSeChromeCommand() : base()
        {
        }
    }

    /// <summary>
    /// <para type="synopsis">Stops Internet Explorer web driver</para>
    /// <para type="description">Stops Internet Explorer web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Stop-SeInternetExplorer [-ByName]</code>
    /// <code>Stop-SeInternetExplorer [-ByObject]</code>
    /// <code>Start-SeInternetExplorer -Name "myIE" | Stop-SeInternetExplorer</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Stops Internet Explorer driver by its name or by its object</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Starts and then stops Internet Explorer driver by using a pipeline</code>
    /// </example>
    /// </para>
    /// <para type="link">Stop-SeInternetExplorer (online version)</para>
    /// </summary>
    /// <seealso cref="Stop-SeWebDriver"/>
    /// <seealso cref="Stop-SeFirefox"/>
    /// <seealso cref="Stop-SeChrome"/>
    /// <seealso cref=" Stop-SeSafari"/>
    /// <seealso cref=" Stop-SeAndroid"/>
    [Cmdlet(VerbsLifecycle.Stop, "SeInternetExplorer")]
    public class StopSeInternetExplorerCommand : StopSeWebDriverCommand
    {
        /// <summary>
        /// The constructor of the cmdlet, parameters are inherited
        /// </summary>
        public StopSeInternetExplorerCommand() : base()
        {
        }
    }

    /// <summary>
    /// <para type="synopsis">Stops Safari web driver</para>
    /// <para type="description">Stops Safari web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Stop-SeSafari [-ByName]</code>
    /// <code>Stop-SeSafari [-ByObject]</code>
    /// <code>Start-SeSafari -Name "mySafari" | Stop-SeSafari</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Stops Safari driver by its name or by its object</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Starts and then stops Safari driver by using a pipeline</code>
    /// </example>
    /// </para>
    /// <para type="link">Stop-SeSafari (online version)</para>
    /// </summary>
    /// <seealso cref="Stop-SeWebDriver"/>
    /// <seealso cref="Stop-SeFirefox"/>
    /// <seealso cref="Stop-SeChrome"/>
    /// <seealso cref="Stop-SeInternetExplorer"/>
    /// <seealso cref="Stop-SeAndroid"/>
    [Cmdlet(VerbsLifecycle.Stop, "SeSafari")]
    public class StopSeSafariCommand : StopSeWebDriverCommand
    {
        /// <summary>
        /// The constructor of the cmdlet, parameters are inherited
        /// </summary>
        public StopSeSafariCommand() : base()
        {
        }
    }

    /// <summary>
    /// <para type="synopsis">Stops Android web driver</para>
    /// <para type="description">Stops Android web driver</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Stop-SeAndroid [-ByName]</code>
    /// <code>Stop-SeAndroid [-ByObject]</code>
    /// <code>Start-SeAndroid -Name "myAndroid" | Stop-SeAndroid</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Stops Android driver by its name or by its object</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Starts and then stops Android driver by using a pipeline</code>
    /// </example>
    /// </para>
    /// <para type="link">Stop-SeAndroid (online version)</para>
    /// </summary>
    /// <seealso cref="Stop-SeWebDriver"/>
    /// <seealso cref="Stop-SeFirefox"/>
    /// <seealso cref="Stop-SeChrome"/>
    /// <seealso cref="Stop-SeInternetExplorer"/>
    /// <seealso cref=" Stop-SeSafari"/>
    [Cmdlet(VerbsLifecycle.Stop, "SeAndroid")]
    public class StopSeAndroidCommand : StopSeWebDriverCommand
    {
        /// <summary>
        /// The constructor of the cmdlet, parameters are inherited
        /// </summary>
        public StopSeAndroidCommand() : base()
        {
        }
    }
}
