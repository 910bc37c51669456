/*
 * Builds WPF pack URIs for icon images stored as application resources under Content/Icons, with
 * one folder per icon size. It also names the image files of a few common icons as constants.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Content
{
    public static class Icons
    {
        public const string SaveReportConfig = "report_add.png";
        public const string Report = "Report.png";
        public const string SavedReportConfig = "report_create.png";
        public const string NoSavedReportConfig = "document_warning.png";
        public const string DeleteSavedReportConfig = "report_delete.png";
        public const string SubcontractorComparison = "subcontractorcomparisons.png";
        public const string TakeOffSets = "TakeOffSets.png";
        public const string Add = "add.png";

        /// <summary>
        /// The result is absolute, so it resolves against the application's own resources wherever
        /// the caller is.
        /// </summary>
        public static Uri GetUrlFor(IconSize iconSize, string icon)
        {
            return new Uri(string.Format("pack://application:,,,/Content/Icons/{0}/{1}", Folder(iconSize),
                ReplaceIllegalCharacters(icon)), UriKind.Absolute);
        }

        /// <summary>
        /// The folder of a size: its own name (Forty, _32x32 ... share Large's value, and which of equal
        /// names ToString gives is not defined).
        /// </summary>
        private static string Folder(IconSize iconSize) => iconSize switch
        {
            IconSize.Small => "Small", IconSize.Medium => "Medium", IconSize.Large => "Large", IconSize.ExtraLarge => "ExtraLarge",
            IconSize.Huge => "Huge", _ => iconSize.ToString()
        };

        private static string ReplaceIllegalCharacters(string iconName)
        {
            // Every ampersand in the name becomes "And", so "A&B.png" resolves to "AAndB.png".
            return iconName.Replace("&", "And");
        }
    }
}
