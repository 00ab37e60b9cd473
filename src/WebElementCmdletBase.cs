using System;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX
{
    /// <summary>
    /// <para type="synopsis">Base class of the cmdlets that operate with web element objects</para>
    /// <para type="description">Used by the cmdlets to operate with a web element object passed into cmdlet</para>
    /// </summary>
    /// <para type="link">SePSX.WebElementCmdletBase (online version)</para>
    public class WebElementCmdletBase : CommonCmdletBase
	{
		/// <summary>
		/// Mandatory and taken from the pipeline, so PowerShell has bound an element before each
		/// ProcessRecord call, one call per piped element.
		/// </summary>
		private IWebElement webElement;

        /// <summary>
        /// <para type="synopsis">A web element in a IWebElement object type as input</para>
        /// <para type="description">A web element is an IWebElement object on which a command will be called</para>
        /// </summary>
        [Parameter(Mandatory = true, ValueFromPipeline = true)]
		public IWebElement InputObject
		{
			get { return webElement; }
			set { webElement = value; }
		}

        /// <summary>
        /// The constructor of the cmdlet class, does nothing
        /// </summary>
		public WebElementCmdletBase () : base ()
		{
		}

        /// <summary>
        /// Reports a missing web element in InputObject: a terminating error when isTerminating is
        /// true, a non-terminating error otherwise
        /// </summary>
        protected void checkInputWebElement(bool isTerminating)
        {
            if (InputObject != null)
            {
                return;
            }
            string msg = "The input object is not a web element";
            ErrorRecord errorRecord = new ErrorRecord(new Exception(msg), "WrongInputObject", ErrorCategory.InvalidArgument, null);
            errorRecord.ErrorDetails = new ErrorDetails(msg);
            if (isTerminating)
            {
                ThrowTerminatingError(errorRecord);
            }
            WriteError(errorRecord);
        }
	}
}
