/*
 * Contract for a multi-column paste validator. ValidationRequired inspects the pasted columns, and
 * ValidateRow checks one row with no resource lookup passed in.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.ViewModels.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.MultiColumn
{
    public interface IValidateMultiColumnPaste
    {
        bool ValidationRequired(IList<ColumnPasteModel> columns);
        void ValidateRow(RowPasteModel row);
    }
}
