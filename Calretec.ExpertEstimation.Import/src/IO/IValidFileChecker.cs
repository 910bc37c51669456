/*
 * Contract for a parameterless file check that returns its results as strings.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Import.IO
{
    public interface IValidFileChecker
    {
        IEnumerable<string> Check();
    }
}
