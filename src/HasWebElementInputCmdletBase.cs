using System;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX
{
    /// <summary>
    /// <para type="synopsis">Base class of the cmdlets that operate with web element objects</para>
    /// <para type="description">Used by the cmdlets to operate with a web element object passed into cmdlet</para>
    /// </summary>
    /// <para type="link">SePSX.HasWebElementInputCmdletBase (online version)</para>
    public class HasWebElementInputCmdletBase : CommonCmdletBase
    {
        /// <summary>
        /// Typed as object so that either an IWebDriver or an IWebElement can bind. GetCmdletBase
        /// unwraps it from PSObject and tests which of the two it is.
        /// </summary>
        private object webElementOrDriver;

        /// <summary>
        /// <para type="synopsis">A web element in a IWebElement object type or web driver as input</para>
        /// <para type="description">A web element is an IWebElement object and a web driver is is an IWebDriver object</para>
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = true)]
		public object InputObject
		{
            get { return webElementOrDriver; }
            set { webElementOrDriver = value; }
        }

        /// <summary>
        /// The constructor of the cmdlet class, does nothing
        /// </summary>
        public HasWebElementInputCmdletBase() : base()
        {
        }

        /// <summary>
        /// Ends the command with a terminating error when InputObject, unwrapped from PSObject,
        /// is neither an IWebDriver nor an IWebElement
        /// </summary>
        protected void checkInputWebDriverOrWebElement()
        {
            object input = InputObject is PSObject ? ((PSObject)InputObject).BaseObject : InputObject;
            if ((input is IWebDriver) || (input is IWebElement))
            {
                return;
            }
            string msg = "The input object is neither a web driver nor a web element";
            ErrorRecord errorRecord = new ErrorRecord(new Exception(msg), "WrongInputObject", ErrorCategory.InvalidArgument, InputObject);
            errorRecord.ErrorDetails = new ErrorDetails(msg);
            ThrowTerminatingError(errorRecord);
        }
    }
}
