/*
 * Checks that Resources returns strings for its static Culture, English for the invariant culture
 * and Russian for "ru", while ProductVersion equals the assembly version under both.
 */
using System.Globalization;
using Sytemex.Converter.UI.Properties;
using Xunit;

namespace Sytemex.Converter.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void PropertyReadsEmbeddedResxAndRussianSatellite()
        {
            // Culture is static and shared, so it is saved here and restored in finally, keeping
            // later tests from reading Russian strings.
            var saved = Resources.Culture;
            try
            {
                Resources.Culture = CultureInfo.InvariantCulture;
                Assert.Equal("Open folder", Resources.ButtonOpenFolder);
                // The header shows ProductVersion; Options and the update check use the assembly's.
                string version = typeof(Resources).Assembly.GetName().Version.ToString();
                Assert.Equal(version, Resources.ProductVersion);

                Resources.Culture = new CultureInfo("ru");
                Assert.Equal("Открыть папку", Resources.ButtonOpenFolder);
                // The unchanged value under "ru" shows ProductVersion is not localized.
                Assert.Equal(version, Resources.ProductVersion);
            }
            finally
            {
                Resources.Culture = saved;
            }
        }
    }
}
