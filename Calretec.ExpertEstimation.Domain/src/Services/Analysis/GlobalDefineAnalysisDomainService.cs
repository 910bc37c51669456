/*
 * Finds references to a named global define within a project. Every injected usage strategy runs
 * in ascending Order, each receiving the upper-cased name and a regex built from it, and their
 * results are concatenated. A blank name yields an empty usage list.
 */
using Autofac;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Analysis.GlobalDefineUsageStrategies;
using Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis
{
    class GlobalDefineAnalysisDomainService : DomainService, IGlobalDefineAnalysisDomainService
    {
        private readonly IEnumerable<IGlobalDefineUsageStrategy> _usageStrategies;

        public GlobalDefineAnalysisDomainService(IEnumerable<IGlobalDefineUsageStrategy> usageStrategies)
        {
            _usageStrategies = usageStrategies;
        }

        public GlobalDefineAnalysisResponse GetGlobalDefineAnalysisResults(Calretec.ExpertEstimation.Dtos.RequestBase<Calretec.ExpertEstimation.Dtos.Analysis.GlobalDefines.GetGlobalDefinesAnalysisRequest> request)
        {
            // The project id comes from the request context, not from the request body.
            var projectId = request.CurrentContext.ProjectId;
            var globalDefineName = request.Request.GlobalDefineName;
            var usages = new List<GlobalDefineUseDto>();

            if(globalDefineName.IsNotNullOrWhiteSpace())
            {
                globalDefineName = globalDefineName.ToUpper();
                // Matches "#NAME" not followed by a word character, or "#[NAME]", ignoring case.
                // For example, for RATE, "#RATE+1" matches but "#RATES" does not.
                var globalDefineRegex = new Regex("#{0}(?!\\w)|#\\[{0}\\]".FormatWith(globalDefineName.ToRegExCompatibleFormat()), RegexOptions.IgnoreCase);

                // Sorting by Order fixes the sequence in which each strategy's usages appear in
                // the response.
                _usageStrategies.OrderBy(strategy => strategy.Order).ForEach(strategy => usages.AddRange(strategy.GetUsage(projectId, globalDefineName, globalDefineRegex)));
            }

            return new GlobalDefineAnalysisResponse
            {
                GlobalDefineAnalysisResult = new GlobalDefineAnalysisDto
                {
                    Usages = usages
                }
            };
        }
    }
}
