/*
 * Forwards progress messages to an IProgress sink, stamping each with the current section name and
 * index from the shared IProgressSection. A null sink turns both report methods into no-ops;
 * ReportWithoutProgress builds the update without a progress value.
 */
using System;

using Calretec.ProductSelector.Core.Models;

namespace Calretec.ProductSelector.Core.Engine
{
    public class ProgressReporter : IProgressReporter
    {
        private readonly IProgress<UpdatedProgress> _progress;
        private readonly IProgressSection _progressSection;

        public ProgressReporter(IProgress<UpdatedProgress> progress, IProgressSection progressSection)
        {
            _progress = progress;
            _progressSection = progressSection;
        }

        public void Report(string message, LogEntryState state, int? progress = null)
        {
            _progress?.Report(new UpdatedProgress(_progressSection.Section, _progressSection.SectionIndex, message, state, progress));
        }

        public void ReportWithoutProgress(string message, LogEntryState state)
        {
            _progress?.Report(new UpdatedProgress(_progressSection.Section, _progressSection.SectionIndex, message, state));
        }
    }
}
