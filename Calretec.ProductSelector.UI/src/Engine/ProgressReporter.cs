/*
 * Sends each message both to the UI progress sink and to the log; error reports also log the
 * exception details, which the progress sink does not receive.
 */
using System;
using Calretec.ProductSelector.InstallerContracts;
using Calretec.ProductSelector.UI.Extensions;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public class ProgressReporter : IProgressReporter, IReporter
    {
        private readonly IProgress<UpdatedProgress> _progress;
        private readonly ILog _log;

        public ProgressReporter(IProgress<UpdatedProgress> progress, ILog log)
        {
            _progress = progress;
            _log = log;
        }

        public void Report(string message, int? progress = null)
        {
            _progress.Report(new UpdatedProgress(message, progress));
            _log.Info(message);
        }

        public void ReportWithoutProgress(string message)
        {
            // int.MinValue is sent instead of null so receivers can tell this call apart from a
            // Report call that gave no percentage.
            const int ignoreProgress = int.MinValue;

            _progress.Report(new UpdatedProgress(message, ignoreProgress));
            _log.Info(message);
        }

        public void ReportError(string message, Exception exception)
        {
            _progress.Report(new UpdatedProgress(message, null));
            _log.Error(message);
            _log.Error(exception.Format());
        }
    }
}
