/*
 * Validates a pair of parsed CATS import models together and returns a sequence of validation
 * message strings.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import.CatsValidationRules
{
    public interface IValidateCatsXml
    {
        IEnumerable<string> ValidateModels(
                CatsProjectImportModel dcModel,
                CatsProjectImportModel ohModel);
    }
}
