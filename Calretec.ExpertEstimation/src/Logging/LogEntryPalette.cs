/*
 * Four console colours for one log level: background and text, for both plain and highlighted
 * parts.
 */
using System;

namespace Calretec.ExpertEstimation.Logging
{
    public class LogEntryPalette
    {
        public ConsoleColor Base { get; set; }
        public ConsoleColor BaseText { get; set; }
        public ConsoleColor Highlight { get; set; }
        public ConsoleColor HighlightText { get; set; }
    }
}
