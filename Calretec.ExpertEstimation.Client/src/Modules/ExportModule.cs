/*
 * Registers the export services, each created anew per resolve: all types in the CoinsExport
 * namespace of the assembly holding IAmClientProject, under their interfaces, and the
 * subcontractor RFQ exporter.
 */
using Autofac;
using Calretec.ExpertEstimation.Client.Features.ExcelExport.Subcontractor;
using Calretec.ExpertEstimation.Client.Services.CoinsExport;

namespace Calretec.ExpertEstimation.Client.Modules
{
    public class ExportModule : Autofac.Module
  {
    protected override void Load(ContainerBuilder builder)
    {
      base.Load(builder);

      // InNamespace also matches nested namespaces, unlike an exact namespace comparison.
      builder.RegisterAssemblyTypes(typeof(IAmClientProject).Assembly)
      .InNamespace("Calretec.ExpertEstimation.Client.Services.CoinsExport")
      .AsImplementedInterfaces()
      .InstancePerDependency();

            builder.RegisterType<SubcontractorRfqExporter>()
                .As<ISubcontractorRfqExporter>()
                .InstancePerDependency();
        }
  }
}
