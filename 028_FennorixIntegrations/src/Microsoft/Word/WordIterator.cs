/*
 * Walks a paragraph's characters run by run, reading only each run's first Text element and
 * yielding a WordChar with the run and index of each character. Runs are reached through
 * NextSibling<Run>, starting from the paragraph's first Run child. Position is kept in fields, so
 * the enumeration and MoveTo share it; after the end, _run is null and enumerating again yields
 * nothing.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using System.Collections;
using System.Collections.Generic;

namespace Fennorix.Integrations.Microsoft.Word
{
    public class WordIterator : IEnumerable<WordChar>
    {
        private readonly Paragraph _paragraph;
        private Run _run;
        private string _text;
        private int _positionInRun;

        public WordIterator(Paragraph paragraph)
        {
            _paragraph = paragraph;
            _run = paragraph.GetFirstChild<Run>();
            _text = _run?.GetFirstChild<Text>()?.Text;
        }

        public IEnumerator<WordChar> GetEnumerator()
        {
            while (_run != null)
            {
                _text = _run.GetFirstChild<Text>()?.Text ?? string.Empty;
                _positionInRun = 0;

                while (_positionInRun < _text.Length)
                {
                    yield return new WordChar
                    {
                        Char = _text[_positionInRun],
                        Run = _run,
                        PositionInRun = _positionInRun
                    };

                    _positionInRun++;
                }

                _run = _run.NextSibling<Run>();
                _positionInRun = 0;
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        #region placeholders

        /// <summary>
        /// Called mid-enumeration, this makes the next yielded character the one after wordChar,
        /// because the loop resumes by incrementing _positionInRun in the new run.
        /// </summary>
        public void MoveTo(WordChar wordChar)
        {
            _run = wordChar.Run;
            _text = _run.GetFirstChild<Text>()?.Text ?? string.Empty;
            _positionInRun = wordChar.PositionInRun;
        }

        #endregion
    }
}
