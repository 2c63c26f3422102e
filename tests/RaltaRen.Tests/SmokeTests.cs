using RaltaRen;
using Xunit;

namespace RaltaRen.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Strings()
        {
            new DbResourceUtil("en-US");
            Assert.Equal("Toolbar", DbResourceUtil.GetString("ID_INFO3729"));
        }
    }
}
