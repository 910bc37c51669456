/*
 * Metadata that pairs a clipboard data format with the type of its sync data.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.Features.Sync
{
    public interface ISyncMetadata
    {
        ClipboardDataFormats Format { get; }

        Type SyncDataType { get; }
    }
}
