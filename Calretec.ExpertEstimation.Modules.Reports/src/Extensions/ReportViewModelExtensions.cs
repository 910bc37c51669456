/*
 * Builds a default-name resource key from a type name. Every "OptionsViewModel" occurrence is
 * removed, so CashFlowOptionsViewModel gives NameCashFlow.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Extensions
{
    public static class ReportViewModelExtensions
    {
        public static string ToReportDefaultNameResourceKey(this Type reportViewModel)
        {
            return "Name" + reportViewModel.Name.Replace("OptionsViewModel", "");
        }
    }
}
