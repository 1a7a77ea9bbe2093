using System.Xml;
using Xunit;

namespace Program.Tests.Licensing3;

public class LicenseRecordTests
{
    // Licence records and the test file live under the key location, which is not found here; the
    // record's XML names are hidden strings, so even a loaded document cannot be read.
    [Fact]
    public void RecordsAndConfigFileStopAtTheKeyLocation()
    {
        Assert.Contains("LicenseStorage.ComputePaths", Assert.Throws<NullReferenceException>(() => new global::Licensing3.ProductLicense("product", 1, 2, "tag", 72)).StackTrace);
        Assert.Contains("CommonConfig.GetKeyLocation", Assert.Throws<NullReferenceException>(() => new global::Licensing3.ConfigFileVerifier()).StackTrace);
        Assert.Throws<System.Xml.XPath.XPathException>(() => global::Licensing3.LicenseStorage.ParseIds(new XmlDocument()));
    }
}
