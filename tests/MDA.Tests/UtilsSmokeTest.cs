using Welroren.MDA.Utils;
using Xunit;

namespace MDA.Tests
{
    public class UtilsSmokeTest
    {
        [Fact]
        public void OrderByRendersDescending()
        {
            TOrderByInfo order = new TOrderByInfo();
            order.Add("A", false);
            order.Add("B", true);
            Assert.Equal("A,B desc", order.ToStrs());
        }
    }
}
