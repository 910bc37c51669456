/*
 * Licence calls: validate a key, request an allocation for a key and product edition, renew the
 * allocation, and deallocate. Renewal and deallocation take no key.
 */
using Calretec.InterApp.Licensing;

namespace Calretec.ExpertEstimation.Client.Features.Licencing
{
    public interface ILicencingService
    {
        LicenceValidationResult ValidateLicence(string licenceKey);
        LicenceAllocationResult RequestAllocationRenewal();
        LicenceAllocationResult RequestAllocation(string licenceKey, int productEditionId, string productEditionName, ProductEditionType productEditionType);
        void RequestDeallocation();        
    }
}
