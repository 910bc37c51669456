/*
 * Shared line-construction step for operations that add take-off lines. CreateNewLine asks the
 * event broker for the current attribute names and take-off set reference name. It builds the view
 * model through the injected factory, then marks it as a new, undeleted line with a fresh identity
 * and the requested line number.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    public abstract class CreateTakeOffLineOperation : TakeOffReversibleOperation
    {
        private readonly TakeOffLineViewModel.Factory _lineViewModelFactory;

        protected CreateTakeOffLineOperation(
            IClientEventBroker clientEventBroker,
            Guid lockScope,
            TakeOffLineViewModel.Factory lineViewModelFactory)
            : base(clientEventBroker, lockScope)
        {
            _lineViewModelFactory = lineViewModelFactory;
        }

        protected TakeOffLineViewModel CreateNewLine(int forLineNumber, TakeOffLineDto lineDto = null)
        {
            var request = new TakeOffAttributesClientRequest(LockScope);
            // Publishing the request is what fills AttributeNamesById and TakeOffSetReferenceName,
            // so they are read only after this call.
            ClientEventBroker.PublishClientRequest(request);

            var line = _lineViewModelFactory(
                LockScope,
                lineDto,
                request.AttributeNamesById,
                request.TakeOffSetReferenceName,
                isDeleted: false);

            // A fresh Guid is assigned on every call, even when a lineDto is supplied.
            line.Id = Guid.NewGuid();
            line.LineNumber = forLineNumber;
            line.IsNew = true;
            return line;
        }
    }
}
