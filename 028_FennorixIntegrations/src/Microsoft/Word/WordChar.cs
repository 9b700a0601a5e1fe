/*
 * A paragraph character plus its run and its index in that run's first Text; Null gives an empty
 * marker value.
 */
using DocumentFormat.OpenXml.Wordprocessing;

namespace Fennorix.Integrations.Microsoft.Word
{
    public struct WordChar
    {
        public char Char { get; set; }
        public Run Run { get; set; }
        public int PositionInRun { get; set; }

        public static WordChar Null => new WordChar
        {
            Char = '\0',
            Run = null,
            PositionInRun = 0
        };
    }
}
