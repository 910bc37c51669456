/*
 * Plain data shapes for an error report: an ErrorReport carries installation, application and
 * version identifiers, free-text extra lines, a ComputerSystem hardware summary and an array of
 * ApplicationError entries, each pairing a UTC timestamp with report text.
 */
using System;
using Calretec.InterApp.SystemInformation;

namespace Calretec.InterApp.ErrorReporting
{
    public class ApplicationError
    {
        public DateTime CollectedAtUtc { get; set; }

        public string ReportText { get; set; }
    }

    public class ErrorReport
    {
        public string ClientInstallationIdentifier { get; set; }

        public string[] ExtraInformation { get; set; }

        public string Application { get; set; }

        public string ApplicationVersion { get; set; }

        public ApplicationError[] ApplicationErrors { get; set; }

        public ComputerSystem SystemInformation { get; set; }
    }
}
