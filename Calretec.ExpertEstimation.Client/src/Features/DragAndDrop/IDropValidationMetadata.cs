/*
 * Metadata naming the source type and target type for a drop validation.
 */
using System;

namespace Calretec.ExpertEstimation.Client.Features.DragAndDrop
{
    public interface IDropValidationMetadata
    {
        Type SourceType { get; }

        Type TargetType { get; }
    }
}
