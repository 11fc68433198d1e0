/*
 * Checks the name text rules: plain ASCII allows a tab, alpha tags do not, and a name tag takes at
 * most 16 characters, keeping its value when input is refused.
 */
using Calvelin.Scaner.SS;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BC75XLT_SS.Tests
{
    public class TextCheckTests
    {
        [Fact]
        public void NamesAreCheckedForLengthAndPrintableAscii()
        {
            Assert.True(SntlLib.IsAsciiString("Bank\t1"));
            Assert.False(SntlLib.IsAsciiString("Bänk"));
            Assert.True(SntlLib.IsAlphaTagChar(" ~Bank 1"));
            Assert.False(SntlLib.IsAlphaTagChar("Bank\t1"));

            AlphaTagItem name = new ChannelDb().NameTag;
            Assert.True(name.FromGui("Sixteen chars ok"));
            Assert.Equal("Sixteen chars ok", name.ToString());
            Assert.False(name.FromGui("Seventeen chars!!"));
            Assert.False(name.FromGui("Bänk"));
            Assert.Equal("Sixteen chars ok", name.ToString());
        }
    }
}
