/*
 * Sealed scoped message toggling a unit quantity summary column for a unit string, with flags for
 * rate and checked state; all three values are get-only after construction.
 */
using System;
// ReSharper disable CheckNamespace
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public sealed class ToggleUnitQuantitySummaryColumnScopedClientMessage : ScopedClientMessageBase
    {
        public ToggleUnitQuantitySummaryColumnScopedClientMessage(Guid scopeId, string unit, bool isRate, bool isChecked) : base(scopeId)
        {
            Unit = unit;
            IsRate = isRate;
            IsChecked = isChecked;
        }

        public string Unit { get; }

        public bool IsRate { get; }

        public bool IsChecked { get; }
    }
}
