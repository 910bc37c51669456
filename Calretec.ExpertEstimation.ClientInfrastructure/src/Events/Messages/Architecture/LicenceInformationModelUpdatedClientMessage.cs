/*
 * Delivers a LicenceInformationModel through a public readonly field. The field can be assigned
 * only in the constructor, but the model object it refers to is not copied.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{
    public class LicenceInformationModelUpdatedClientMessage : ClientMessageBase
    {
        public readonly LicenceInformationModel Model;

        public LicenceInformationModelUpdatedClientMessage(LicenceInformationModel model)
        {
            Model = model;
        }
    }
}
