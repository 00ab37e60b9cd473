// Stand-in for OpenQA.Selenium.Android.AndroidDriver, which left Selenium with its 2.x releases.
// It is a RemoteWebDriver that asks the Android device's WebDriver server, at
// http://localhost:8080/wd/hub, for a session of browserName "android". Here that server is
// stubs/android-webdriver.
using System;
using OpenQA.Selenium.Remote;

namespace OpenQA.Selenium.Android
{
    /// <summary>
    /// A driver for the browser of an Android device
    /// </summary>
    public class AndroidDriver : RemoteWebDriver
    {
        /// <summary>
        /// Starts a session on the device's WebDriver server
        /// </summary>
#pragma warning disable CS0618 // Selenium 3.141 marks DesiredCapabilities obsolete; a browser name of "android" has no Options class
        public AndroidDriver()
            : base(new Uri("http://localhost:8080/wd/hub"), new DesiredCapabilities("android", string.Empty, new Platform(PlatformType.Android)))
        {
        }
#pragma warning restore CS0618
    }
}
