/*
 * Reads and stores licence information as a LicenceInformationModel through one get and one store
 * method.
 */
using System.Net.Http;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public interface ILicenceInformationProvider
    {
        LicenceInformationModel GetLicenceInformation();

        void StoreLicenceInformation(LicenceInformationModel model);
    }
}
