using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX.Commands
{
    /// <summary>
    /// <para type="synopsis">Gets web element by locating it according to different criterias from the element or Web Driver object</para>
    /// <para type="description">Gets an element from DOM structure, often locating through ID attribute or XPath value</para>
    /// <para type="examples">
    /// <example>
    /// <para>Command</para>
    /// <code>Get-SeWebElement [[-InputObject] &lt;IWebDriver or IWebElement&gt;] [[-Id] &lt;String&gt;] [[-ClassName] &lt;String&gt;] [[-TagName] &lt;String&gt;] [[-Name] &lt;String&gt;] [[-LinkText] &lt;String&gt;] [[-PartialLinkText] &lt;String&gt;] [[-CSS] &lt;String&gt;] [[-XPath] &lt;String&gt;] [-Verbose] [-Debug] [-ErrorAction &lt;ActionPreference&gt;] [-ErrorVariable &lt;String&gt;] [-OutBuffer &lt;Int32&gt;] [-OutVariable &lt;String&gt;] [-WarningAction &lt;ActionPreference&gt;] [-WarningVariable &lt;String&gt;] [&lt;CommonParameters&gt;]</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>Get a web element with Id = "t3"</code>
    /// </example>
    /// <example>
    /// <para>Description</para>
    /// <code>$element = $driver | Get-SeWebElement -Id "t3"</code>
    /// </example>
    /// </para>
    /// <para type="link">SePSX.Get-SeWebElement (online version)</para>
    /// </summary>
    ///<seealso cref="Clear-SeWebElement"/>
    ///<seealso cref="Set-SeWebElement"/>
    ///<seealso cref="Invoke-SeWebElementClick"/>
    ///<seealso cref="Get-SeWebElementState"/>
    ///<seealso cref="Test-SeWebElement"/>
    [OutputType(typeof(ReadOnlyCollection<IWebElement>))]
    [Cmdlet(VerbsCommon.Get, "SeWebElement", DefaultParameterSetName = "Name")]
    public class GetSeWebElementCommand : GetCmdletBase
    { 
        /// <summary>
        /// Constructor, does nothing 
        /// </summary>
        public GetSeWebElementCommand() : base()
        {
        }

        /// <summary>
        /// Main body of the command, creates a ReadonlyCollection of web elements from the element or web driver being used
        /// </summary>
        protected override void ProcessRecord()
        {
            checkInputWebDriverOrWebElement();
            // Starts as an empty collection, so a call with no locator writes null instead of
            // failing. An example is the default Name set with Name left unset.
            ReadOnlyCollection<IWebElement> result = new ReadOnlyCollection<IWebElement>(new List<IWebElement>());
            string errorDescription = string.Empty;

            try
            {
				// Only one locator can be bound per call. If several were set, each later check
				// would overwrite the result, which would give XPath the highest priority.
				if ((Id != null) && (Id != string.Empty) && (Id.Length > 0))
				{
					// The description is set before the search so the catch can name the locator
					// that failed.
					errorDescription = "Id = \"" + Id + "\"";
					result = getWebElement(InputObject, FindElementParameters.ById, Id, true);
				}
                if ((ClassName != null) && (ClassName != string.Empty) && (ClassName.Length > 0))
                {
                    errorDescription = "ClassName = \"" + ClassName + "\"";
                    result = getWebElement(InputObject, FindElementParameters.ByClassName, ClassName, true);
                }
				if ((TagName != null) && (TagName != string.Empty) && (TagName.Length > 0))
				{
					errorDescription = "TagName = \"" + TagName + "\"";
					result = getWebElement(InputObject, FindElementParameters.ByTagName, TagName, true);
				}
				if ((Name != null) && (Name != string.Empty) && (Name.Length > 0))
				{
					errorDescription = "Name = \"" + Name + "\"";
					result = getWebElement(InputObject, FindElementParameters.ByName, Name, true);
				}
				if ((LinkText != null) && (LinkText != string.Empty) && (LinkText.Length > 0))
				{
					errorDescription = "LinkText = \"" + LinkText + "\"";
					result = getWebElement(InputObject, FindElementParameters.ByLinkText, LinkText, true);
				}
				if ((PartialLinkText != null) && (PartialLinkText != string.Empty) && (PartialLinkText.Length > 0))
				{
					errorDescription = "PartialLinkText = \"" + PartialLinkText + "\"";
					result = getWebElement(InputObject, FindElementParameters.ByPartialLinkText, PartialLinkText, true);
				}
				if ((CSS != null) && (CSS != string.Empty) && (CSS.Length > 0))
				{
					errorDescription = "CSS = \"" + CSS + "\"";
					result = getWebElement(InputObject, FindElementParameters.ByCSS, CSS, true);
				}
				if ((XPath != null) && (XPath != string.Empty) && (XPath.Length > 0))
				{
					errorDescription = "XPath = \"" + XPath + "\"";
					result = getWebElement(InputObject, FindElementParameters.ByXPath, XPath, true);
				}
				// Every lookup above asks for a single element, so the result holds at most one.
				// Only that element is written, not the collection.
				if (result.Count > 0)
                {
                    WriteVerbose("The result is a set of " + result.Count.ToString() + " elements");
                    WriteObject(result[0]);
                }
                else 
                {
                    WriteVerbose("The result is an empty collection");
                    WriteObject(null);
                }
            }
            catch 
            {
                // Any failure, including a locator with no match, stops the whole pipeline with a
                // terminating error. Clear and Click instead write non-terminating errors.
                ErrorRecord errorRecord = new ErrorRecord(new Exception("Could not find an element by its " + errorDescription), string.Empty, ErrorCategory.InvalidArgument, null);
                errorRecord.ErrorDetails = new ErrorDetails("Could not find an element by its " + errorDescription);
                ThrowTerminatingError(errorRecord);
            }
        }
    }
}
