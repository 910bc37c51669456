/*
 * Tags a class with a report view model type, exposed unchanged through ReportViewModel.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class ForReportViewModelAttribute(Type reportViewModel) : Attribute
{
    public Type ReportViewModel { get; } = reportViewModel;
}
