using System;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX.Commands
{
    /// <summary>
    /// <para type="synopsis">Calls Clear() method of IWebElement</para>
    /// <para type="description">Clears element, if used in text boxes or text area controls, clears all text typed into them</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Clear-SeWebElement [-InputObject]</code>
    /// <code>Get-SeWebElement -InputObject $Driver -Id "input1" -Verbose | Clear-SeWebElement</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Clears a web element</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Clears a web element by using pipeline</code>
    /// </example>
    /// </para>
    /// <para type="link">Clear-SeWebElement (online version)</para>
    /// </summary>
	[OutputType(typeof(IWebElement))]
	[Cmdlet(VerbsCommon.Clear, "SeWebElement")]
	public class ClearSeWebElementCommand : WebElementCmdletBase 
	{
        /// <summary>
        /// The constructor of the cmdlet class, does nothing
        /// </summary>
        public ClearSeWebElementCommand()
            : base()
        {
        }

        /// <summary>
        /// Main part of the code, simply calls Clear() method of IWebElement
        /// </summary>
        protected override void ProcessRecord()
        {
            checkInputWebElement(true);
            try
            {
                InputObject.Clear();
                // The element is passed on so that clearing can be chained with further element
                // commands.
                WriteObject(InputObject);
            }
            catch
            {
                // Writes a non-terminating error with the element as its target, so the remaining
                // piped elements are still cleared.
                string msg = "The Clear() method has failed";
                ErrorRecord errorRecord = new ErrorRecord(new Exception(msg), "ClearFailed", ErrorCategory.InvalidArgument, InputObject);
                errorRecord.ErrorDetails = new ErrorDetails(msg);
                WriteError(errorRecord);
            }
		}
	}
}
