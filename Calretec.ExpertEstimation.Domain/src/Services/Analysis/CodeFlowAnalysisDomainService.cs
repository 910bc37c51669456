/*
 * Looks up the stored code-flow result for one code set in a project. The repository's code-flow
 * results are read for the project, and the entry keyed by the configuration's CodeSetId is
 * returned.
 */
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Analysis {
    public class CodeFlowAnalysisDomainService : DomainService, ICodeFlowAnalysisDomainService {

        #region Constructor

        private readonly ICodeFlowResultsRepository _codeFlowResultsRepository;

        public CodeFlowAnalysisDomainService(ICodeFlowResultsRepository codeFlowResultsRepository) {
            _codeFlowResultsRepository = codeFlowResultsRepository;
        }

        #endregion

        #region ICodeFlowAnalysisDomainService implementation

        public ICodeFlowCodeSetResult GetCodeFlowAnalysisForCodeSet(Guid projectId, CodeFlowConfigurationDto configuration) {
            // A missing CodeSetId, missing project results, an absent key and an entry stored as
            // null all return null rather than throwing. Callers must therefore check the result
            // for null.
            if(!configuration.CodeSetId.HasValue) {
                return null;
            }

            CodeFlowResults codeFlowResults = _codeFlowResultsRepository.GetForRead(projectId, false);
            if(codeFlowResults == null || !codeFlowResults.ItemsById.TryGetValue(configuration.CodeSetId.Value, out ICodeFlowCodeSetResult codeFlowAnalysisForCodeSet) || codeFlowAnalysisForCodeSet == null) {
                return null;
            }
            
            return codeFlowAnalysisForCodeSet;
        }

        #endregion

    }
}
