/*
 * Collects the variables for one project from two sources, the global defines and the take-off
 * defines, and packs them into a single Variables object.
 */
using System;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;

namespace Calretec.ExpertEstimation.Domain.Services.Query {
    public class GlobalVariablesQueryDomainService : DomainService, IGlobalVariablesQueryDomainService {
        private readonly IGlobalDefinesQueryDomainService _globalDefinesQueryDomainService;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;

        public GlobalVariablesQueryDomainService(IGlobalDefinesQueryDomainService globalDefinesQueryDomainService, ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService) {
            _globalDefinesQueryDomainService = globalDefinesQueryDomainService;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
        }
        /// <summary>
        /// Both lookups run for the same project id on each call. The global define variables go in
        /// the first constructor argument and the take-off define ones in the fourth, with the
        /// other four passed as null.
        /// </summary>
        public Variables GetGlobalVariables(Guid projectId) {
            GlobalVariables globalVariables = 
                _globalDefinesQueryDomainService.GetGlobalVariables(projectId);
            GlobalVariables takeOffDefineGlobalVariables =
                _takeOffDefinesQueryDomainService.GetTakeOffDefineGlobalVariables(projectId);
            return new Variables(globalVariables, null, null, takeOffDefineGlobalVariables, null, null);
        }
    }
}
