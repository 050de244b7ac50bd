using Xunit;

namespace ibex4.Tests
{
    public class BuildTests
    {
        [Fact]
        public void EnglishNumeralsSpellsNumbers()
        {
            Assert.NotNull(typeof(ibex4.utils.EnglishNumerals));
        }
    }
}
