/*
 * Tags a class with an options model type, exposed unchanged through OptionsModelType.
 */
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class ReportDisplayOptionsModelAttribute(Type optionsModelType) : Attribute
{
    public Type OptionsModelType { get; } = optionsModelType;
}
