/*
 * Runs an importer executable with arguments, returning a ReturnCode and exposing its exit state,
 * output and error text.
 */
using Calretec.ExpertEstimation.Enums.Import;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    public interface IImportExeInvoker
    {
        bool Exited { get; }

        string Output { get; }

        string Errors { get; }

        ReturnCode Run(string importerFileName, string args, bool ignoreWarnings);
    }
}
