/*
 * Tracks the current progress section name and counts changes: the index starts at 0 and rises by
 * one whenever the name differs ignoring case, so SetSection("Install") then SetSection("install")
 * leaves it at 1.
 */
using System;

namespace Calretec.ProductSelector.Core.Engine
{
    public sealed class ProgressSection : IProgressSection
    {
        public string Section { get; private set; } = string.Empty;

        public int SectionIndex { get; private set; } = 0;
        
        public void SetSection(string section)
        {
            if (!string.Equals(Section, section, StringComparison.OrdinalIgnoreCase))
            {
                    SectionIndex++;
            }
            Section = section;
        }
    }
}
