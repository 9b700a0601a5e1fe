using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Fennorix.BusinessLayer.Messages.Forms;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;
using Fennorix.BusinessLayer.Templates;
using Xunit;

namespace Fennorix.BusinessLayer.Tests
{
    public class BusinessLayerTests
    {
        [Fact]
        public void ListDataSourceXmlRoundTripsItsItemsAndReadsBadXmlAsEmpty()
        {
            var items = new List<DomainItemsDto>
            {
                new DomainItemsDto { Key = "1", Value = "Yes & <no>" },
                new DomainItemsDto { Key = "2", Value = string.Empty }
            };

            // The "&" and "<" in the value check that the XML escapes its text, and the empty
            // value must come back as an empty string, not be dropped.
            var parsed = ListDataSourceXmlHandler.ParseListDataSourceConfig(ListDataSourceXmlHandler.BuildListDataSourceXml(items));

            Assert.Equal(new[] { "1:Yes & <no>", "2:" }, parsed.Select(i => i.Key + ":" + i.Value));
            // The default list holds exactly one item.
            Assert.Single(ListDataSourceXmlHandler.ParseListDataSourceConfig(ListDataSourceXmlHandler.GenerateDefaultItemsInList()));
            // Malformed XML with unclosed elements is read as an empty list rather than throwing.
            Assert.Empty(ListDataSourceXmlHandler.ParseListDataSourceConfig("<Configuration><Record>"));
        }

        [Fact]
        public void LogEntryHashDoesNotDependOnCultureAndFailsOnAChangedEntry()
        {
            var entry = new SampleLogEntry { Value = 1234, Timestamp = new DateTime(2024, 3, 1, 10, 0, 0), Enabled = null };
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            byte[] hash;
            try
            {
                // ar-SA uses the Um Al Qura calendar by default, so any culture-dependent date
                // formatting would give a different text and so a different hash.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ar-SA");
                hash = entry.GetHash();
            }
            finally
            {
                // The culture is restored even if hashing throws, so later code on this thread is
                // not affected.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // The hash was taken under ar-SA and is checked under the original culture, so a match
            // shows the text is culture-independent. A null bool? gives an empty value, while a
            // null Guid? is written as the empty Guid.
            Assert.Equal("Value=1234;Timestamp=01-03-2024 10:00:00.0000000;Enabled=;Member=00000000-0000-0000-0000-000000000000;", entry.Text());
            Assert.True(entry.ValidateHash(hash).IsValid);

            entry.Value = 1235;
            // Changing one field by one changes the text and so the SHA-256, which must fail
            // validation.
            Assert.False(entry.ValidateHash(hash).IsValid);
        }

        [Fact]
        public void TemplatePatternFillsPlaceholdersInTheRequestedOrDefaultLanguage()
        {
            var pattern = new TemplatePattern
            {
                DefaultLanguage = "en",
                PatternXml = "<a t=\"[[(Title)]]\">[[(Body)]]</a>",
                LocalizedTexts = new Dictionary<string, Dictionary<string, string>>
                {
                    ["en"] = new Dictionary<string, string> { ["Title"] = "Hi", ["Body"] = "Text" },
                    ["es"] = new Dictionary<string, string> { ["Title"] = "Hola", ["Body"] = "Texto" }
                }
            };

            Assert.Equal("<a t=\"Hola\">Texto</a>", pattern.GetLocalizedXml("es"));
            // "pt" has no texts, so the DefaultLanguage texts are used instead.
            Assert.Equal("<a t=\"Hi\">Text</a>", pattern.GetLocalizedXml("pt"));
            // A placeholder with no entry in the language's texts throws rather than being left in
            // the output.
            Assert.Throws<KeyNotFoundException>(() => new TemplatePattern { DefaultLanguage = "en", PatternXml = "[[(Missing)]]", LocalizedTexts = pattern.LocalizedTexts }.GetLocalizedXml("en"));
        }

        /// <summary>
        /// A log entry hashed the way the business layer lays out its entries: each field through
        /// LogEntryBase.AppendLogInformation, then SHA-256 of the text.
        /// </summary>
        private class SampleLogEntry : LogEntryBase
        {
            public int? Value { get; set; }
            public DateTime Timestamp { get; set; }
            public bool? Enabled { get; set; }
            public Guid? Member { get; set; }

            public override int CurrentHashVersion => 1;

            public string Text()
            {
                var sb = new StringBuilder();
                AppendLogInformation(sb, "Value", Value);
                AppendLogInformation(sb, "Timestamp", Timestamp);
                AppendLogInformation(sb, "Enabled", Enabled);
                AppendLogInformation(sb, "Member", Member);
                return sb.ToString();
            }

            public override byte[] GetHash()
            {
                using (var sha = SHA256.Create())
                {
                    return sha.ComputeHash(Encoding.UTF8.GetBytes(Text()));
                }
            }

            public override HashValidationResult ValidateHash(byte[] hash)
            {
                // A null hash counts as invalid rather than throwing.
                return new HashValidationResult { IsValid = hash != null && GetHash().SequenceEqual(hash), IsUTCTimestamp = IsUtcTimestamp };
            }
        }
    }
}
