/*
 * Builds a LocString from the embedded resources and checks that two of its entries read back as
 * the expected text.
 */
using IxdaRo.localization;
using Xunit;

namespace VampireSmile.Tests
{
    public class TextTests
    {
        [Fact]
        public void LocStringReadsWelnovoTextFromTheEmbeddedResources()
        {
            LocString loc = new LocString();

            Assert.Equal("Welcome", loc.welcome.ToString());
            Assert.Equal("selectDifficulty", loc.selectDifficulty.ToString());
        }
    }
}
