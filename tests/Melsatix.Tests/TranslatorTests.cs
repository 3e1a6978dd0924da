/*
 * Checks dictionary lookups: the default culture gives the BG texts, an unknown key comes back
 * unchanged, and setting Culture switches the texts.
 */
using Melsatix.Translation;
using Xunit;

namespace Melsatix.Tests
{
    public class TranslatorTests
    {
        [Fact]
        public void GetStringGivesTheDictionaryTextOfTheDefaultCulture()
        {
            Assert.Equal("Запиши", Translator.GetString("Save"));
            Assert.Equal("Настройки на Melsatix", Translator.GetString("Settings"));
            Assert.Equal("NoSuchKey", Translator.GetString("NoSuchKey"));
        }

        [Fact]
        public void GetStringGivesTheTextsOfACultureSetAfterALookup()
        {
            // This lookup runs first, so the test checks that a Culture set afterwards still takes
            // effect.
            Assert.Equal("Запиши", Translator.GetString("Save"));
            try
            {
                Translator.Culture = "EN";
                Assert.Equal("Melsatix settings", Translator.GetString("Settings"));
            }
            finally
            {
                // Culture is shared static state, so it is put back to BG for the other tests.
                Translator.Culture = "BG";
            }
        }
    }
}
