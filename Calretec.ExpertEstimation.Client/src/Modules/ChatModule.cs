/*
 * Registers the user management view model as a shared singleton under its interfaces, and the two
 * chat view models by their own types.
 */
using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.UserManagement;
using Calretec.ExpertEstimation.Client.ViewModels.UserManagement.Conversation;

namespace Calretec.ExpertEstimation.Client.Modules
{
  public class ChatModule : Autofac.Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      base.Load(builder);

      builder.RegisterType<UserManagementViewModel>().AsImplementedInterfaces().SingleInstance();
        // With no As or lifetime call, Autofac registers the type as itself and creates a new
        // instance on each resolve.
        builder.RegisterType<ConnectedUsersViewModel>();
        builder.RegisterType<UserConversationViewModel>();
    }
  }
}
