/*
 * The out-of-sync managed define message for a quotation comparison cost estimate. Its constructor
 * passes QuotationComparisonCostEstimate, which leads the base to the QuotationComparison message
 * resource, and its clone passes the stored values back through that constructor.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.ProjectMessageTypes.ManagedDefines
{
    /// <summary>
    /// UseDetails refers to the abstract base type.
    /// </summary>
    [UseDetails(typeof(ManagedDefineValueOutOfSyncProjectMessage))]
    public class QuotationComparisonManagedDefineValueOutOfSyncProjectMessage : ManagedDefineValueOutOfSyncProjectMessage
    {
        /// <summary>
        /// Leaves every field at its default.
        /// </summary>
        public QuotationComparisonManagedDefineValueOutOfSyncProjectMessage()
        { }

        /// <summary>
        /// Only the area differs from the sibling classes; formatting and storing the values happen
        /// in the base.
        /// </summary>
        public QuotationComparisonManagedDefineValueOutOfSyncProjectMessage(string defineName,
                                                                            decimal defineValue,
                                                                            string namedCellDisplayName,
                                                                            decimal? spreadsheetValue,
                                                                            Guid entityId,
                                                                            Guid childEntityId)
            : base(defineName,
                   defineValue,
                   namedCellDisplayName,
                   spreadsheetValue,
                   entityId,
                   childEntityId,
                   ManagedDefinesArea.QuotationComparisonCostEstimate)
        { }

        /// <summary>
        /// ChildEntityId falls back to Guid.Empty when null, to match the Guid parameter.
        /// </summary>
        protected override ProjectMessage CloneProjectMessage() =>
            new QuotationComparisonManagedDefineValueOutOfSyncProjectMessage(DefineName, DefineValue, NamedCellDisplayName, SpreadsheetValue, EntityId, ChildEntityId ?? Guid.Empty);
    }
}
