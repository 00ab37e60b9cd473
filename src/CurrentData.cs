using System.Collections.Generic;
using OpenQA.Selenium;

namespace SePSX
{
    /// <summary>
    /// The drivers started in this session, kept by their names, and the one started last
    /// </summary>
    public static class CurrentData
    {
        /// <summary>
        /// The started drivers by name: Start-SeWebDriver adds to it, Stop-SeWebDriver removes from it
        /// </summary>
        public static Dictionary<string, IWebDriver> Drivers { get; } = new Dictionary<string, IWebDriver>();

        /// <summary>
        /// The driver started last, cleared when it is stopped by its name
        /// </summary>
        public static IWebDriver CurrentWebDriver { get; set; }
    }
}
