using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting question define lists.
    /// </summary>
    public interface IQuestionDefineImportExportDomainService
    {
        /// <summary>
        /// Exports logged question defines.
        /// </summary>
        QuestionDefineExportModel[] Export(IQuestionDefines defines);

        /// <summary>
        /// Imports logged question defines.
        /// </summary>
        IQuestionDefines Import(IEnumerable<QuestionDefineExportModel> questionDefines);
    }
}
