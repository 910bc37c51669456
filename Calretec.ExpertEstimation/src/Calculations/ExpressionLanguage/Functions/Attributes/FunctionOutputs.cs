/*
 * Flag values for a formula's extra outputs. None is 0, so a combination such as Quantity | Number
 * equals 5.
 */
using System;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes
{
    [Flags]
    public enum FunctionOutputs
    {
        None = 0,
        Quantity = 1,
        Production = 2,
        Number = 4
    }
}
