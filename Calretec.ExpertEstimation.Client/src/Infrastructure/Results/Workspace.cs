/*
 * Builds coroutine results that open a workspace. OpenProjectWorkspace logs the request and asks
 * the access check whether the project can be opened. It logs again with the read-only flag and
 * then returns an open result, null, or a stop result. OpenExistingProjectWorkspace is an iterator
 * that first confirms the project exists on the connected server, showing a message and yielding a
 * stop if it does not, and then yields the access-checked open result.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;
using Serilog;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Results;

public static class Workspace
{
    public static ResultBase OpenProjectWorkspace(string                  serverAddress,
                                                  Guid                    projectId,
                                                  bool                    isNew,
                                                  IProjectAccessCheck     check,
                                                  bool                    showAlert         = true,
                                                  bool                    returnNullOnCancel = false)
    {
        LogDebug(projectId, isNew, check, showAlert, returnNullOnCancel);

        // The outcome decides both whether the project opens and whether it opens read-only.
        var access = check.CanAccess(projectId, showAlert, false);
        
        LogDebug(projectId, isNew, check, showAlert, returnNullOnCancel, access.IsReadOnlyAccess);

        // A granted check passes its read-only flag into the workspace result.
        if (access.CanAccess)
            return new OpenProjectWorkspace(serverAddress, projectId, isNew, access.IsReadOnlyAccess);

        // Lets a caller tell a refusal apart by getting null instead of a stop result.
        if (returnNullOnCancel)
            return null;

        return Stop.Now();
    }

    /// <summary>
    /// Opens a project given by its id as the Open page's Open does (e.g. the project the shell
    /// launched the client with): one that no longer exists on the connected server is refused
    /// with the page's message; otherwise its access check, then the workspace's start routine.
    /// </summary>
    public static IEnumerable<IResult> OpenExistingProjectWorkspace(Guid projectId, IProjectsProvider projects, IModalDialogProvider dialogs,
                                                                    IConnectedServerDetails server, IProjectAccessCheck check)
    {
        if (!projects.CheckProjectExistsOnCurrentServer(projectId))
        {
            dialogs.ShowMessageBox("The selected project no longer exists.", "Open Project");
            // No yield break follows, so a consumer that keeps enumerating after the stop still
            // receives the open result below.
            yield return Stop.Now();
        }

        // Opens an existing project using the default alert and stop-on-refusal behaviour.
        yield return OpenProjectWorkspace(server.HostWithTransport, projectId, false, check);
    }

    /// <summary>
    /// The read-only flag defaults to false for the first log line, which is written before access
    /// is known.
    /// </summary>
    private static void LogDebug(Guid projectId, bool isNew, IProjectAccessCheck check, bool showAlert, bool returnNullOnCancel, bool isReadOnlyAccess = false)
    {
        // Only the access check's type name is logged, not the instance.
        Log.Debug("[WS] - OpenProjectWorkspace - ProjectId:{projectId}, IsNew:{isNew}, AccessCheck:{accessCheck}, ShowAlert:{showAlert}, ReturnNullOnCancel:{returnNullOnCancel}, IsReadOnlyAccess: {isReadOnlyAccess}", projectId, isNew, check.GetType().Name, showAlert, returnNullOnCancel, isReadOnlyAccess);
    }

    public static OpenEmptyWorkspace OpenEmptyWorkspace()
    {
        return new OpenEmptyWorkspace();
    }
}
