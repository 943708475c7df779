/*
 * Checks that Translation replaces [#key] markers in output bytes from an INI text. Only keys of
 * the Global section and of the section matching the given path are used, both in plain pages and
 * in ASP.NET AJAX partial responses.
 */
using System.IO;
using System.Text;
using ThinServer.Language;
using Xunit;

namespace SyleZo.Tests.ThinServer
{
    public class TranslationTests
    {
        private const string Ini =
            "; comment\n" +
            "[Global]\n" +
            "OK = Okay\n" +
            "Sum = 1 + 1 = 2\n" +
            "Empty =\n" +
            "[Default.aspx]\n" +
            "Title = Servers\n" +
            "# Hidden = no\n" +
            "[Other.aspx]\n" +
            "Other = Elsewhere\n" +
            "OK = Overridden\n";

        private static string Translate(string text, string path, bool ajax)
        {
            byte[] output = Encoding.UTF8.GetBytes(text);
            var translation = new Translation(new MemoryStream(Encoding.UTF8.GetBytes(Ini)), path);
            if (ajax)
            {
                translation.ReplaceFileWordsWhenAjax(ref output);
            }
            else
            {
                translation.ReplaceFileWords(ref output);
            }

            return Encoding.UTF8.GetString(output);
        }

        [Fact]
        public void TakesKeysOfGlobalAndOfThePathSectionOnly()
        {
            // Okay comes from Global, not Other.aspx's override. Other and Hidden stay as their
            // bare names because one is in another section and the other is commented out with #.
            // Empty, having no value, shows its name. Sum keeps everything after its first equals
            // sign.
            Assert.Equal("<b>Okay Servers Other Empty Hidden 1 + 1 = 2</b>",
                Translate("<b>[#OK] [#Title] [#Other] [#Empty] [#Hidden] [#Sum]</b>", "Default\\.aspx", false));
        }

        [Fact]
        public void AjaxPartialResponseTranslatesContextFieldsAndTheirLengths()
        {
            // Each length is rewritten to the translated content's length: "Okay!" is 5 and
            // "Servers" is 7. Fields without markers, such as asyncPostBackTimeout, stay as they
            // were.
            Assert.Equal("5|updatePanel|up1|Okay!|7|hiddenField|__X|Servers|1|asyncPostBackTimeout||9|",
                Translate("6|updatePanel|up1|[#OK]!|10|hiddenField|__X|[#Title]|1|asyncPostBackTimeout||9|", "Default\\.aspx", true));
        }
    }
}
