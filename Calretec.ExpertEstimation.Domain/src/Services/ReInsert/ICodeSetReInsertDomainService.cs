/*
 * Declares a two-way code set mapping: ToReInsertModel turns an ICodeSet into a
 * CodeSetReInsertModel, and FromReInsertModel takes a ReinsertCodeSetsRequest and returns a
 * ReInsertCodeSetsResponse.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Calretec.ExpertEstimation.Dtos.CodeSets;
    using ExpertEstimation.Interfaces.CodeSets;
    using System;
    using WebServices.CodeSet;
    
    public interface ICodeSetReInsertDomainService
    {
        CodeSetReInsertModel ToReInsertModel(Guid projectId, ICodeSet codeSet);
        ReInsertCodeSetsResponse FromReInsertModel(Guid projectId, ReinsertCodeSetsRequest request);
    }
}
