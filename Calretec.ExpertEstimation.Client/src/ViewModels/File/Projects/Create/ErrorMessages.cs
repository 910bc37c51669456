/*
 * Holds the validation message text for project creation as compile-time constants.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    public static class ErrorMessages
    {
        public const string ServerHostRequired = "You must select a server to host the project.";
        
        public const string ProjectNameRequired = "You must enter a name for the project.";

        /// <summary>
        /// Const strings are copied into calling assemblies at compile time, so changing a value
        /// requires rebuilding every assembly that uses it.
        /// </summary>
        public const string ProjectNameLength = "The project name must be less than 100 characters.";

        public const string ProjectNameForReportingLength =
                "The `Project Name for Reporting` must be less than 100 characters.";

        /// <summary>
        /// Covers a name made only of spaces, which is separate from the length limit above.
        /// </summary>
        public const string ProjectNameForReportingWhitespace = "The `Project Name for Reporting` cannot contain only spaces";

        public const string ProjectTenderNumberLength = "The project tender number must be less than 100 characters.";

        public const string ProjectToBaseOnRequired = "You must select a project to base the new project on.";
        
        public const string ProjectFileLocationRequired = "You must select a project file location.";

        /// <summary>
        /// This message and the next pair with the two XML inputs a CATS import needs, one for the
        /// Direct and one for the Overhead Cost Schedule.
        /// </summary>
        public const string CatsDirectProjectFileLocationRequired =
                "To import a CATS export you must select the XML file containing Direct Cost Schedule data.";

        public const string CatsOverheadProjectFileLocationRequired =
                "To import a CATS export you must select the XML file containing Overhead Cost Schedule data.";

        public const string ProjectTypeRequired = "You must select a project type.";
    }
}
