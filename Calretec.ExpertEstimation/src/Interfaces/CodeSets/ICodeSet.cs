using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Interfaces.CodeSets
{
    /// <summary>
    /// A user-defined code set to code ProEst entities like Cost Schedule Items and Cost Estimate Lines.
    /// Only used for non-Cashflow Code Sets. Code Sets with CodeSetFunction = Cashflow are references to CashFlow Code Sets (CashFlowCodeSet).
    /// </summary>
    public interface ICodeSet : ICodeSetBase, IGetPersisted
    {
        /// <summary>
        /// Property setters record the change against the project id.
        /// </summary>
        void SetName(Guid projectId, string name);
        void SetDescription(Guid projectId, string description);
		void SetReference(Guid projectId, string reference);
        void SetValuesCalculatedBasedOnSpreadResults(Guid projectId, bool valuesCalculatedBasedOnSpreadResults);
        void SetInheritAllocationsMode(Guid projectId, CodeSetInheritAllocationsMode inheritAllocationsMode);

        /// <summary>
        /// Re-inserts codes from their models, for example to restore deleted codes, and returns
        /// the inserted codes.
        /// </summary>
        ICode[] ReInsertCodes(CodeReInsertModel[] reinsertModels);
        /// <summary>
        /// When checkParentExists is true, the parent must already be in the set.
        /// </summary>
        ICode ReInsertCode(CodeReInsertModel reinsertModel, bool checkParentExists);

        /// <summary>
        /// All Codes in the Code Set.
        /// </summary>
        IEnumerable<ICode> Items { get; }

        /// <summary>
        /// Creates a child under the given parent and returns it.
        /// </summary>
        ICode AddCode(Guid parentId, string codeName);

        void DeleteCode(Guid codeId);

        /// <summary>
        /// A null id or a code that is not found is allowed unless required is true.
        /// exceptionDetail is added to the error that is then raised.
        /// </summary>
        ICode GetCode(Guid? codeId, bool required = false, string exceptionDetail = "");
    }
}
