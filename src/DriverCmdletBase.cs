using System;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX
{
    /// <summary>
    /// This is the base class for all the cmdlets that deal with webdrivers
    /// </summary>
	public class DriverCmdletBase : CommonCmdletBase
	{
        /// <summary>
        /// String to determine that the driver is a Firefox driver
        /// </summary>
        protected const string driverNameFirefox = "FIREFOX";
        /// <summary>
        /// Short alias accepted alongside the full name. StartSeWebDriverCommand compares these
        /// constants with the upper-cased DriverName, so every value here must stay upper case.
        /// </summary>
        protected const string driverNameFirefoxShort = "FF";

        /// <summary>
        /// String to determine that the driver is a Chrome driver
        /// </summary>
        protected const string driverNameChrome = "CHROME";
        protected const string driverNameChromeShort = "CH";

        /// <summary>
        /// String to determine that the driver is an IE driver
        /// </summary>
        protected const string driverNameInternetExplorer = "IE";

        /// <summary>
        /// String to determine that the driver is a Safari driver
        /// </summary>
        protected const string driverNameSafari = "SAFARI";
        protected const string driverNameSafariShort = "SF";

        /// <summary>
        /// String to determine that the driver is an Android driver
        /// </summary>
        protected const string driverNameAndroid = "ANDROID";
        protected const string driverNameAndroidShort = "AN";
	}
}
