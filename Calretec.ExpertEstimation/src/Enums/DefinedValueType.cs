/*
 * Kinds of value a define or reference can stand for, implicitly numbered 0 to 18, with None at 0
 * as the default. Only some members carry a Description caption, among them the global, managed,
 * local, matrix and take-off defines and MatrixAttribute. ResourceUsageReference is last at 18 and
 * also has one.
 */
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum DefinedValueType
    {
        None,
        [Description("Global Define")]GlobalDefine,
        [Description("Managed Define")]ManagedDefine,
        [Description("Local Define")]LocalDefine,
        QuantityReference,
        LineQuantityReference,
        VerticalReference,
        HorizontalReference,
        [Description("Matrix Define")]MatrixDefine,
        [Description("Matrix Attribute")]MatrixAttribute,
        [Description("Take Off Define")]TakeOffDefine,
        EstimatedQuantityReference,
        ResourceCalculationReference,
        ValueReference,
        ResultReference,
        TotalReference,
        QuestionDefine,
        DurationReference,
        [Description("Resource usage reference")] ResourceUsageReference
    }
}
