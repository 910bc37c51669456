using System;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste
{
    /// <summary>
    /// Pasted rows that update existing carbon emission profiles, found by the Name column.
    /// </summary>
    public class MulticolumnCarbonProfileSyncModel : MulticolumnPasteModel
    {
        public delegate MulticolumnCarbonProfileSyncModel ModelFactory(CarbonProfileItemViewModel[] targets);

        public MulticolumnCarbonProfileSyncModel(CarbonProfileItemViewModel[] targets)
        {
            Targets = targets ?? Array.Empty<CarbonProfileItemViewModel>();
        }

        public CarbonProfileItemViewModel[] Targets { get; }
    }
}
