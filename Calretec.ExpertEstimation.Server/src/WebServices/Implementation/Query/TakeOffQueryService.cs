/*
 * Serves take-off reads by wrapping each request together with the current context in a
 * RequestBase and returning the domain service's response unchanged.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class TakeOffQueryService : ITakeOffQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITakeOffSetQueryDomainService _takeOffSetQueryDomainService;

        public TakeOffQueryService(ICurrentContext currentContext, ITakeOffSetQueryDomainService takeOffSetQueryDomainService)
        {
            _currentContext = currentContext;
            _takeOffSetQueryDomainService = takeOffSetQueryDomainService;
        }

        /// <summary>
        /// The whole context travels with the request, not just the project id, so the domain
        /// service picks from it whatever it needs.
        /// </summary>
        public GetTakeOffResponse GetTakeOff(GetTakeOffRequest request)
        {
            return _takeOffSetQueryDomainService.GetTakeOff(new RequestBase<GetTakeOffRequest>(request, _currentContext));
        }

        /// <summary>
        /// Same pattern as GetTakeOff; no data is reshaped here.
        /// </summary>
        public GetTakeOffSetForClipboardResponse GetTakeOffSetForClipboard(GetTakeOffSetForClipboardRequest request)
        {
            return _takeOffSetQueryDomainService.GetTakeOffSetForClipboard(new RequestBase<GetTakeOffSetForClipboardRequest>(request, _currentContext));
        }
    }
}
