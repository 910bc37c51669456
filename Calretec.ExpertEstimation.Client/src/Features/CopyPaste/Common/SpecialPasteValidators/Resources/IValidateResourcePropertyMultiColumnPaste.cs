/*
 * Contract for a per-property validator of multi-column resource pastes. ValidationRequired
 * inspects the pasted columns, and ValidateRow checks one row against current resources keyed by
 * name.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common.SpecialPasteValidators.Resources
{
    public interface IValidateResourcePropertyMultiColumnPaste
    {
        bool ValidationRequired(IList<ColumnPasteModel> columns);
        void ValidateRow(RowPasteModel row, IDictionary<string, ResourceModel> currentResourcesByName);
    }
}
