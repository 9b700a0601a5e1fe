/*
 * Gathers the characters of a brace-delimited placeholder that may span several runs and replaces
 * it in the document. The constructor takes the first two characters, AddChar moves EndChar and
 * records each distinct run once in order, and GetKey strips braces from both ends. Replace keeps
 * the text before StartChar and after EndChar, removes the runs in between, and inserts one styled
 * run per line of the value after the first run.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fennorix.Integrations.Microsoft.Word
{
    public class WordPlaceholder
    {
        public List<Run> Runs { get; } = new List<Run>();
        public WordChar StartChar { get; set; }
        public WordChar EndChar { get; set; }
        private readonly StringBuilder _builder = new StringBuilder();
        public WordPlaceholder(WordChar firstBracket, WordChar secondBracket)
        {
            StartChar = firstBracket;
            AddChar(firstBracket);
            AddChar(secondBracket);
        }

        public void AddChar(WordChar wordChar)
        {
            EndChar = wordChar;


            if (!Runs.Contains(wordChar.Run))
            {
                Runs.Add(wordChar.Run);
            }

            _builder.Append(wordChar.Char);
        }

        public string GetKey()
        {
            return _builder.ToString().Trim('{', '}');
        }

        #region placeholders

        public WordChar Replace(string value)
        {
            var firstRun = Runs.First();
            var lastRun = Runs.Last();

            var textInFirstRun = firstRun.GetFirstChild<Text>();
            var textInLastRun = lastRun.GetFirstChild<Text>();

            RemoveMiddleRuns();

            // Split on '\n' only; each line but the last ends with a Break.
            var lines  = value.Split('\n');

            // Example: run text "Dear {{Name}}," with StartChar at 5 and EndChar at 12 keeps the
            // prefix "Dear " and the suffix ",".
            var firstRunText = textInFirstRun.Text.Substring(0, StartChar.PositionInRun);
            var lastRunText = textInLastRun.Text.Substring(EndChar.PositionInRun + 1); ;

            var referenceRun = firstRun;
            for (int i = 0; i < lines.Length; i++)
            {
                Run newRun = CloneRunStyles(firstRun);
                newRun.AppendChild(new Text(lines[i]));

                if (i < lines.Length - 1)
                {
                    newRun.AppendChild(new Break());
                }

                referenceRun.InsertAfterSelf(newRun);
                referenceRun = newRun;
            }

            //Add Text in first run with the single value
            textInFirstRun.Text = firstRunText;

            // With one run, first and last Text are the same element, now reduced to the prefix,
            // so the suffix needs its own run after the value.
            if (Runs.Count == 1)
            {
                //Append the text after the replaced input.
                Run newRun = CloneRunStyles(firstRun);
                newRun.AppendChild(new Text(lastRunText));
                referenceRun.InsertAfterSelf(newRun);
            }
            else
            {
                textInLastRun.Text = lastRunText;
            }


            return new WordChar
            {
                Char = value.LastOrDefault(),
                Run = referenceRun,
                PositionInRun = referenceRun.InnerText.Length == 0 ? 0 : referenceRun.InnerText.Length - 1
            };
        }

        #endregion

        private void RemoveMiddleRuns()
        {
            // Middle runs leave the document but stay in Runs, so the count test in Replace still
            // sees the original span.
            for (var i = 1; i < Runs.Count - 1; i++)
            {
                Runs[i].Remove();
            }
        }

        private Run CloneRunStyles(Run originalRun)
        {
            var newRun = new Run();
            if (originalRun.RunProperties != null)
            {
                newRun.RunProperties = (RunProperties)originalRun.RunProperties.CloneNode(true);
            }

            return newRun;
        }
    }
}
