/*
 * Contract for a parameterless check that returns what it finds as strings.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Import.IO
{
    public interface IFileExistanceChecker
    {
        IEnumerable<string> Check();
    }
}
