/*
 * Declares conversions of ICode values into CodeDto objects tied to a code set id, and two
 * operations that take CodeDto lists for a project's code set.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Calretec.ExpertEstimation.Dtos.Codes;
    using ExpertEstimation.Interfaces.CodeSets;
    using System;
    using System.Collections.Generic;
    using WebServices.Code;
    
    public interface ICodeReInsertDomainService
    {
        CodeDto ToReInsertModel(ICode code, Guid codeSetId);

        CodeDto[] ToReInsertModels(IEnumerable<ICode> code, Guid codeSetId);

        /// <summary>
        /// Unlike PasteCodes, it accepts an optional undoable operation id, and null means none is
        /// given.
        /// </summary>
        ReinsertCodesResponse ReInsertCodeItems(Guid projectId, Guid codeSetId, List<CodeDto> codes, Guid? undoableOperationId);

        PasteCodesResponse PasteCodes(Guid projectId, Guid codeSetId, List<CodeDto> codes);
    }
}
