namespace SePSX
{
    /// <summary>
    /// The kinds of locator by which an element is found
    /// </summary>
    public enum FindElementParameters
    {
        ById,
        ByClassName,
        ByTagName,
        ByName,
        ByLinkText,
        ByPartialLinkText,
        ByCSS,
        ByXPath
    }
}
