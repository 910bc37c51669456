/*
 * Carries the outcome of a project access check: whether access is granted, whether it is
 * read-only, and a byte payload, all set once in the constructor.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    public class AccessCheckResponseModel
    {
        public bool CanAccess { get; }

        public bool IsReadOnlyAccess { get; }

        public byte[] AccessPayload { get; }

        public AccessCheckResponseModel(bool canAccess, bool isReadOnlyAccess, byte[] accessPayload) {
            CanAccess = canAccess;
            IsReadOnlyAccess = isReadOnlyAccess;
            AccessPayload = accessPayload;
        }
    }
}
