/*
 * Declares a strategy that, given a project id, a global define name and a Regex, yields a
 * sequence of GlobalDefineUseDto results, with an int Order alongside.
 */
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies
{
    public interface IGlobalDefineUsageStrategy
    {
        int Order { get; }
        IEnumerable<GlobalDefineUseDto> GetUsage(Guid projectId, string globalDefineName, Regex regex);
    }
}
