using System;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX.Commands
{
    /// <summary>
    /// <para type="synopsis">Calls Click() method of IWebElement</para>
    /// <para type="description">Clicks element, use this command if a web site has certain DOM element that should be clicked</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Invoke-SeWebElementClick [-InputObject]</code>
    /// <code>Get-SeWebElement -InputObject $driver -Id "button1" -Verbose | Invoke-SeWebElementClick</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Clicks a web element</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Clicks a web element by using pipeline</code>
    /// </example>
    /// </para>
    /// <para type="link">SePSX.Invoke-SeWebElementClick (online version)</para>
    /// </summary>
    [OutputType(typeof(IWebElement))]
    [Cmdlet(VerbsLifecycle.Invoke, "SeWebElementClick")]
    public class InvokeSeWebElementClickCommand : WebElementCmdletBase
    {
        /// <summary>
        /// The constructor, parameters are inherited from WebElementCmdletBase class 
        /// </summary>
        public InvokeSeWebElementClickCommand()
            : base()
        {
        }

        /// <summary>
        /// Main part of the command
        /// </summary>
        protected override void ProcessRecord()
        {
            checkInputWebElement(true);
            try
            {
                InputObject.Click();
                // The element is passed on so that a click can be chained with further element
                // commands.
                WriteObject(InputObject);
            }
            catch
            {
                // Writes a non-terminating error with the element as its target, so later piped
                // elements are still clicked. The category is InvalidArgument whatever caused the
                // failure.
                string msg = "The Click() method has failed";
                ErrorRecord errorRecord = new ErrorRecord(new Exception(msg), "ClickFailed", ErrorCategory.InvalidArgument, InputObject);
                errorRecord.ErrorDetails = new ErrorDetails(msg);
                WriteError(errorRecord);
            }
        }
    }
}
