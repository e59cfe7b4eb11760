using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Teldalor.Tests
{
    /// <summary>
    /// The program in src/tests, started by its Main on the ACL stand-in's text host.
    /// </summary>
    public class AclTests
    {
        private static string Run(string input)
        {
            return (TextHost.Run(() => typeof(tests.StylesBase<>).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }), input));
        }

        /// <summary>
        /// The entries of the last page printed, in order.
        /// </summary>
        private static string Entries(string input)
        {
            string output = Run(input);
            string page = output.Substring(output.LastIndexOf("\ndiv"));
            return (string.Join(",", Regex.Matches(page, "text \"(\\d+)\" \\.Styles_Entry").Cast<Match>().Select(m => m.Groups[1].Value)));
        }

        [Fact]
        public void Click1AndClick2AddNumberedEntriesAndAClickOnAnEntryRemovesIt()
        {
            // [1] click1; then, with two entries, [5] click2; then [2] the entry "1".
            Assert.Equal("2,3", Entries("1\nshift 1\n5\n2\n"));
        }

        [Fact]
        public void Click3RemovesTheLastEntryAndNothingWhenThereIsNone()
        {
            Assert.Equal("1", Entries("1\n1\n6\n"));
            Assert.Equal("1", Entries("4\n1\n"));
        }

        [Fact]
        public void AnInputValueEndingInXRemovesTheLastEntryAndAnyOtherAddsOne()
        {
            Assert.Equal("1", Entries("2=a\n3=ab\n4=abx\n"));
        }

        [Fact]
        public void CssRulesGiveTheDefaultStylesBeforeTheProgramsStyles()
        {
            string output = Run("");
            Assert.InRange(output.IndexOf(".DefaultStyles_"), 0, output.IndexOf(".Styles_") - 1);
        }
    }
}
