using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace POAutoTranslate.Tests
{
    // Main writes to the process-wide Console, so every test that calls it stays in this class,
    // whose tests xunit runs one at a time.
    public class ProgramTests
    {
        [Fact]
        public void LanguageNamesAreConvertedAndAnUnknownNameIsReported()
        {
            Assert.Equal("de", TranslateClient.GetShortLanguageString("German"));
            Assert.Equal("zh-TW", TranslateClient.GetShortLanguageString("ChineseTraditional"));
            Assert.Equal("sr", TranslateClient.GetShortLanguageString("Serbian (Latin)"));
            Assert.Equal("iw", TranslateClient.GetShortLanguageString("Hebrew"));
            Assert.Throws<KeyNotFoundException>(() => TranslateClient.GetShortLanguageString("Klingon"));
            Assert.Throws<KeyNotFoundException>(() => TranslateClient.GetShortLanguageString("french"));

            TextWriter oldError = Console.Error;
            StringWriter error = new StringWriter();
            Console.SetError(error);
            try
            {
                Assert.Equal(1, Program.Main(new[] { "English", "Klingon", "Hello" }));
                Assert.Equal(1, Program.Main(new[] { "English", "French" }));
            }
            finally
            {
                Console.SetError(oldError);
            }
            Assert.StartsWith("Unknown language: Klingon\nUsage: ", error.ToString());
        }
    }
}
