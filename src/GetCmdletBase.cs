using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using OpenQA.Selenium;

namespace SePSX
{
    /// <summary>
    /// <para type="synopsis">Base class of the Get- cmdlet parameters</para>
    /// <para type="description">Used by Get- cmdlets to have harmonized and inherited cmdlet parameters</para>
    /// </summary>
    /// <para type="link">Get-SeWebElement (online version)</para>
    public class GetCmdletBase : HasWebElementInputCmdletBase
    {
        /// <summary>
        /// Each locator lives in its own parameter set, so PowerShell binds at most one of them per
        /// call.
        /// </summary>
        private string id;
        private string className;
        private string tagName;
        private string name;
        private string linkText;
        private string partialLinkText;
        private string css;
        private string xPath;

        /// <summary>
        /// <para type="synopsis">Defines the DOM element ID</para>
        /// <para type="description">Defines the DOM element identifier, this value is set up by using "id" attribute for the element in DOM</para>
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Id")]
        public string Id
		{
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// <para type="synopsis">Defines the DOM element by class name</para>
        /// <para type="description">Defines the DOM element to be found by its class name, this value is set up by using "class" attribute for the element in DOM</para>
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Class")]
        public string ClassName
		{
            get { return className; }
            set { className = value; }
        }

        /// <summary>
        /// <para type="synopsis">Defines the DOM element by its tag name</para>
        /// <para type="description">Defines the DOM element to be found by its tag name, this value defines the element in DOM to be found</para>
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Tag")]
        public string TagName
		{
            get { return tagName; }
            set { tagName = value; }
        }

        /// <summary>
        /// <para type="synopsis">Defines the DOM element by its Name</para>
        /// <para type="description">Defines the DOM element to be found by its Name, this value is set up by using "name" attribute for the element in DOM</para>
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "Name")]
        public string Name
		{
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// <para type="synopsis">Defines the DOM element by its Link</para>
        /// <para type="description">Defines the DOM/HTML element of type Link to be found by its Name, used to locate links with HTML reference attribute</para>
        /// </summary>

        [Parameter(Mandatory = false, ParameterSetName = "LInk")]
        public string LinkText
		{
            get { return linkText; }
            set { linkText = value; }
        }

        /// <summary>
        /// <para type="synopsis">Defines the DOM element by partial name of the link inside</para>
        /// <para type="description">Defines the DOM/HTML element of type Link to be found by partial name of its HTML reference attribute</para>
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "PartialLink")]
        public string PartialLinkText
		{
            get { return partialLinkText; }
            set { partialLinkText = value; }
        }

        /// <summary>
        /// <para type="synopsis">Defines the DOM element CSS class selector</para>
        /// <para type="description">Defines the DOM element to be found by its CSS selector</para>
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "CSS")]
        public string CSS
		{
            get { return css; }
            set { css = value; }
        }

        /// <summary>
        /// <para type="synopsis">Defines path to DOM element</para>
        /// <para type="description">Defines XPath for the element in DOM to be found</para>
        /// </summary>
        [Parameter(Mandatory = false, ParameterSetName = "XPath")]
        public string XPath
		{
            get { return xPath; }
            set { xPath = value; }
        }

        /// <summary>
        /// A private helper function to find one or a set of web elements
        /// </summary>
        /// <param name="element">The element or web driver being looked up</param>
        /// <param name="parameterId">The type of the element parameter</param>
        /// <param name="parameterValue">The value of the element parameter</param>
        /// <param name="oneElement">Can be true - only one element being looked up or false - a set of elements</param>
        /// <returns>A read-only set IWebElement's</returns>
        protected ReadOnlyCollection<IWebElement> getWebElement(object element, FindElementParameters parameterId, string parameterValue, bool oneElement)
        {
            WriteVerbose("The name of the parameter used is '" + parameterId.ToString() + "'");
            WriteVerbose("The value of the parameter used equals to '" + parameterValue + "'");

            IWebDriver driverObject = null;
            try
            {
                // The input is expected to be wrapped in a PSObject. If it is not, the cast
                // throws, the empty catch swallows the exception and the reference stays null. A
                // wrapped object that is not a driver also gives null through "as".
                driverObject = ((PSObject)element).BaseObject as IWebDriver;
            }
            catch
            {
            }

            IWebElement webElementObject = null;
            try
            {
                // Same unwrapping for an element. At most one of the two references is expected to
                // be non-null.
                webElementObject = ((PSObject)element).BaseObject as IWebElement;
            }
            catch
            {
            }

            ReadOnlyCollection<IWebElement> result = null;
            List<IWebElement> list = new List<IWebElement>();

            string parameterName = string.Empty;
            By by = null;
            // Maps the parameter kind to the matching Selenium By locator.
            switch (parameterId)
            {
                case FindElementParameters.ByClassName:
                {
                    parameterName = "ClassName";
                    by = By.ClassName(parameterValue);
                    break;
                }
                case FindElementParameters.ByCSS:
                {
                    parameterName = "CSS";
                    by = By.CssSelector(parameterValue);
                    break;
                }
                case FindElementParameters.ById:
                {
                    parameterName = "Id";
                    by = By.Id(parameterValue);
                    break;
                }
                case FindElementParameters.ByLinkText:
                {
                    parameterName = "LinkText";
                    by = By.LinkText(parameterValue);
                    break;
                }
                case FindElementParameters.ByName:
                {
                    parameterName = "Name";
                    by = By.Name(parameterValue);
                    break;
                }
                case FindElementParameters.ByPartialLinkText:
                {
                    parameterName = "PartialLinkText";
                    by = By.PartialLinkText(parameterValue);
                    break;
                }
                case FindElementParameters.ByTagName:
                {
                    parameterName = "TagName";
                    by = By.TagName(parameterValue);
                    break;
                }
                case FindElementParameters.ByXPath:
                {
                    parameterName = "XPath";
                    by = By.XPath(parameterValue);
                    break;
                }
            }
            parameterName = parameterName + " = \"" + parameterValue + "\"";

            if (driverObject != null)
            {
                WriteVerbose("IWebDriver as input");
                // FindElement throws when nothing matches, while FindElements returns an empty
                // collection. A single lookup therefore either gives one element or ends in the
                // caller's catch. The single element is wrapped in a list so both paths return the
                // same type.
                if (oneElement)
                {
                    WriteVerbose("one element, IWebDriver as input");
                    list.Add(driverObject.FindElement(by));
                    result = new ReadOnlyCollection<IWebElement>(list);
                }
                else
                {
                    WriteVerbose("a set of elements, IWebDriver as input");
                    result = driverObject.FindElements(by);

                }
            }
            // Checked after the driver branch, so if the input were both a driver and an element,
            // this result would replace the driver result.
            if (webElementObject != null)
            {
                WriteVerbose("IWebElement as input");
                if (oneElement)
                {
                    WriteVerbose("one element, IWebElement as input");
                    list.Add(webElementObject.FindElement(by));
                    result = new ReadOnlyCollection<IWebElement>(list);
                }
                else
                {
                    WriteVerbose("a set of elements, IWebElement as input");
                    result = webElementObject.FindElements(by);
                }
            }

            // Null when the input is neither a driver nor an element.
            return result;
        }
    }
}
