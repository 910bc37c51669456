using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Client.Models.CodeFlow;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using Calretec.ExpertEstimation.Interfaces.CodeFlow;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// Asks the server for the code flow of a configuration (one code set, or all when none is
    /// named). Nothing is cached: each call reads the server's current results. While a cash flow
    /// or code allocation calculation is pending the server starts it and answers IsCalculating
    /// with no results, and the caller asks again later.
    /// </summary>
    public class CodeFlowProvider : ICodeFlowProvider
    {
        private readonly ICodeFlowAnalysisCommandService _codeFlowAnalysisCommandService;

        public CodeFlowProvider(ICodeFlowAnalysisCommandService codeFlowAnalysisCommandService)
        {
            _codeFlowAnalysisCommandService = codeFlowAnalysisCommandService;
        }

        public bool IsLoaded { get; private set; }

        public void Clear()
        {
            IsLoaded = false;
        }

        /// <summary>
        /// There is nothing to read ahead: code flow is asked for per configuration.
        /// </summary>
        public void Load(CancellationToken cancelToken)
        {
            IsLoaded = !cancelToken.IsCancellationRequested;
        }

        public ICodeFlowModel GetCodeFlow(ICodeFlowConfigurationDataModel configuration)
        {
            var response = _codeFlowAnalysisCommandService.GetCodeFlow(new GetCodeFlowRequest
            {
                ConfigurationDto = new CodeFlowConfigurationDto(configuration)
            });

            var codeFlow = response.CodeFlowDto;
            return new CodeFlowModel
            {
                IsCalculating = codeFlow?.IsCalculating ?? false,
                Results = (codeFlow?.Results ?? Enumerable.Empty<CodeFlowCodeResultDto>())
                          .OrderBy(r => r.PeriodEndDate)
                          .Select(r => (ICodeFlowDailyResultDataModel)new CodeFlowDailyResultDataModel(r))
                          .ToArray()
            };
        }
    }
}
