/*
 * Contract for a view that keeps one column per take-off attribute, adding columns, removing one
 * by attribute id, and renaming one.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs
{
    public interface IHaveAttributeColumns
    {
        void AddTakeOffAttributeColumns(ITakeOffAttributeViewModel[] attributes);

        void RemoveTakeOffAttributeColumn(Guid attributeId);

        void RenameTakeOffAttributeColumn(ITakeOffAttributeViewModel attribute);
    }
}
