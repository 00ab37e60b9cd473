using System.Management.Automation;

namespace SePSX
{
    /// <summary>
    /// The base class of all the cmdlets of the module
    /// </summary>
    public class CommonCmdletBase : PSCmdlet
    {
    }
}
