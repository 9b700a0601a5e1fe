using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Fennorix.Integrations.Microsoft.Word;
using Xunit;

namespace Fennorix.Integrations.Tests
{
    public class WordPlaceholderTests
    {
        /// <summary>
        /// Walks each paragraph with WordIterator, gathers every {{key}} into a WordPlaceholder,
        /// replaces it and resumes after the inserted value.
        /// </summary>
        private static void ReplacePlaceholders(Body body, IDictionary<string, string> values)
        {
            // The list is taken up front because replacing placeholders rewrites runs inside the
            // paragraphs being walked.
            foreach (var paragraph in body.Descendants<Paragraph>().ToList())
            {
                var iterator = new WordIterator(paragraph);
                WordChar previous = WordChar.Null;
                WordPlaceholder placeholder = null;
                foreach (var current in iterator)
                {
                    if (placeholder == null)
                    {
                        // Only two consecutive '{' open a placeholder, so a lone brace such as
                        // "{x}" stays plain text.
                        if (previous.Char == '{' && current.Char == '{')
                        {
                            placeholder = new WordPlaceholder(previous, current);
                        }

                        previous = current;
                        continue;
                    }

                    placeholder.AddChar(current);
                    if (previous.Char == '}' && current.Char == '}')
                    {
                        // MoveTo resumes after the inserted value, so its text is never scanned
                        // for braces. A key missing from values throws.
                        iterator.MoveTo(placeholder.Replace(values[placeholder.GetKey()]));
                        placeholder = null;
                        previous = WordChar.Null;
                        continue;
                    }

                    previous = current;
                }
            }
        }

        [Fact]
        public void PlaceholdersSpanningRunsAreReplacedKeepingTheFirstRunsFormatAndLineBreaks()
        {
            var stream = new MemoryStream();
            using (var document = WordprocessingDocument.Create(stream, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var main = document.AddMainDocumentPart();
                main.Document = new Document(new Body(
                    new Paragraph(
                        new Run(new Text("Dear {{na") { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }),
                        new Run(new RunProperties(new Bold()), new Text("me}}, see {")),
                        new Run(new Text("{list}}.")),
                        new Run(new Text("{{name}}"))),
                    new Paragraph(new Run(new Text("No placeholder {x}")))));
                // "name" is split across a plain and a bold run, and "list" across the bold run
                // and a plain one. The last run holds a whole "{{name}}".
                ReplacePlaceholders(main.Document.Body, new Dictionary<string, string> { { "name", "Ana" }, { "list", "a\nb" } });
                main.Document.Save();
            }

            stream.Position = 0;
            using (var document = WordprocessingDocument.Open(stream, false))
            {
                var paragraphs = document.MainDocumentPart.Document.Body.Elements<Paragraph>().ToList();
                Assert.Equal("Dear Ana, see ab.Ana", paragraphs[0].InnerText);
                // The "\n" in "a\nb" becomes one Break, which InnerText leaves out, hence "ab".
                Assert.Equal(1, paragraphs[0].Descendants<Break>().Count());
                Assert.Equal("No placeholder {x}", paragraphs[1].InnerText);
                var listRuns = paragraphs[0].Elements<Run>().Where(r => r.InnerText == "a" || r.InnerText == "b").ToList();
                Assert.Equal(2, listRuns.Count);
                // The list placeholder begins in the bold run, so both value runs copy its bold
                // format.
                Assert.All(listRuns, r => Assert.NotNull(r.RunProperties?.Bold));
                // The first "name" begins in the unformatted run, so its value has no run
                // properties although its "}}" was bold.
                Assert.Null(paragraphs[0].Elements<Run>().First(r => r.InnerText == "Ana").RunProperties);
            }
        }
    }
}
