/*
 * Project data provider for code sets and codes, with a lookup by code set id and full listings of
 * both.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface ICodeProvider : IProjectModelDataProvider
    {
        /// <summary>
        /// Follows the try pattern: the bool tells whether the code set was found, and the out
        /// value is nullable.
        /// </summary>
        bool TryGetCodeSet(Guid codeSetId, out CodeSetDataModel? codeSet);
        IEnumerable<CodeSetDataModel> GetAllCodeSets();
        IEnumerable<CodeDataModel> GetAllCodes();
    }
}
