/*
 * Message carrying an array of TakeOffLineDto to import; the array is stored without copying and
 * the property cannot be replaced after construction.
 */
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff
{
    public class ExecuteAgtekImportClientMessage : ClientMessageBase
    {
        public TakeOffLineDto[] TakeOffLineDtos { get; }
        public ExecuteAgtekImportClientMessage(TakeOffLineDto[] takeOffLineDtos)
        {
            TakeOffLineDtos = takeOffLineDtos;
        }
    }
}
