/*
 * Checks access to a project by id in two ways, either returning a response model or using the Try
 * pattern with an out response. The flags control whether an alert is shown and whether the check
 * is skipped when read-only access is allowed. WithDetails returns an access check set up with a
 * title and description.
 */
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create
{
    public interface IProjectAccessCheck
    {
        AccessCheckResponseModel CanAccess(
                Guid projectId,
                bool showAlert,
                bool skipOnAllowReadOnly);

        bool TryAccessCheck(
                Guid projectId,
                bool showAlert,
                out AccessCheckResponseModel response,
                bool skipOnAllowReadOnly);

        bool TryAccessCheckExternal(
                Guid projectId,
                bool showAlert,
                out AccessCheckResponseModel response);

        IProjectAccessCheck WithDetails(string title, string description);
    }
}
