/*
 * Sealed scoped message toggling a factor summary column: it carries the CarbonFactorDataModel
 * concerned and whether the column is checked, both get-only after construction.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public sealed class ToggleFactorSummaryColumnScopedClientMessage : ScopedClientMessageBase
    {
        public ToggleFactorSummaryColumnScopedClientMessage(Guid scopeId, CarbonFactorDataModel factor, bool isChecked) : base(scopeId)
        {
            Factor = factor;
            IsChecked = isChecked;
        }

        public CarbonFactorDataModel Factor { get; }

        public bool IsChecked { get; }
    }
}
