/*
 * Extends IReporter with messages that carry an optional progress value, and with error reports
 * that carry the exception.
 */
using System;
using Calretec.ProductSelector.InstallerContracts;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IProgressReporter : IReporter
    {
        void Report(string message, int? progress = null);

        void ReportError(String message, Exception exception);
    }
}
