/*
 * Metadata that pairs a drag data format with the type of its data and the drop operation.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    public interface IDragDropMetadata
    {
        DragDropDataFormats Format { get; }

        Type DragDropDataType { get; }

        DropOperation DropOperation { get; }
    }
}
