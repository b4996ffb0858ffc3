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
            var saved = Resources.Culture;
            try
            {
                Resources.Culture = CultureInfo.InvariantCulture;
                Assert.Equal("Open folder", Resources.ButtonOpenFolder);

                Resources.Culture = new CultureInfo("ru");
                Assert.Equal("Открыть папку", Resources.ButtonOpenFolder);
                // The header shows ProducrVersion; Options and the update check use the assembly's.
                Assert.Equal(typeof(Resources).Assembly.GetName().Version.ToString(), Resources.ProducrVersion);
            }
            finally
            {
                Resources.Culture = saved;
            }
        }
    }
}
