using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    /// <summary>
    /// Builds the drop data a strategy receives, working out the 1-based line number new lines go
    /// to from the target row's place among all rows and the drop position.
    /// </summary>
    public static class DragDropDataBuilder
    {
        public static DropData<TTarget, TSourceData> Build<TTarget, TSourceData>(TTarget target, TTarget[] allItems, TSourceData sourceData,
            DragDropDataFormats format, DropPosition dropPosition) where TTarget : class
        {
            // No target (an empty grid or below the last row) appends after the last line. A drop on
            // the bottom of a row goes after it; top and centre go at the row's own line.
            var index = target == null ? -1 : Array.IndexOf(allItems, target);
            var insertAtLineNumber = index < 0
                ? allItems.Length + 1
                : dropPosition == DropPosition.Bottom ? index + 2 : index + 1;

            return new DropData<TTarget, TSourceData>
            {
                Format = format,
                Target = target,
                SourceData = sourceData,
                InsertAtLineNumber = insertAtLineNumber
            };
        }
    }
}
