using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting managed define lists.
    /// </summary>
    public interface IManagedDefinesImportExportDomainService
    {
        /// <summary>
        /// Imports managed defines.
        /// </summary>
        IManagedDefines Import(IEnumerable<ManagedDefineExportModel> defines);

        /// <summary>
        /// Exports managed defines
        /// </summary>
        ManagedDefineExportModel[] Export(IManagedDefines defines, bool withExcelLinks);
    }
}
