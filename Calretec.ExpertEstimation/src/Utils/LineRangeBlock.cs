/*
 * A block of lines keyed by its first line, whose number is already in IncludedLineNumbers once
 * constructed.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Utils
{
    public class LineRangeBlock
    {
        public LineRangeBlock(int lineNumber)
        {
            LineNumber = lineNumber;
            IncludedLineNumbers = new HashSet<int> { lineNumber };
        }

        public int LineNumber { get; set; }

        public HashSet<int> IncludedLineNumbers { get; set; }
    }
}
