/*
 * Base for the line contexts: a nullable Result and an Actions list of strings, both of which can
 * be replaced.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface ICalculationContext
    {
        decimal? Result { get; set; }
        IList<string> Actions { get; set; }
    }
}
