/*
 * Registers the three paste resolvers as single instances under the interfaces they implement.
 * Every consumer asking for one of those interfaces gets the same resolver object.
 */
namespace Calretec.ExpertEstimation.Client.Modules;

using Autofac;
using ViewModels.CopyPaste.PasteResolvers;

public class ResolversModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        builder.RegisterType<PastedResourcesResolver>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<PastedGlobalDefinesResolver>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<PastedTakeOffSetsResolver>()
            .AsImplementedInterfaces()
            .SingleInstance();
    }
}
