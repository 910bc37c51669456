using Autofac;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceUsageTree;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource.NodeProcessors;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// The resource usage tree: its node processors, builder and context, and the handler of the
    /// tree request (made when the container is built, so it is subscribed before any report asks).
    /// The processors hold no state, so one of each serves every tree; several reach each other
    /// through properties in a circle (estimate line, group resource, estimate, line), which are
    /// filled once all of them exist.
    /// </summary>
    public class UsageTreeModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The top-level branches, in the order they appear under a resource.
            builder.RegisterType<DirectCostScheduleProcessor>().As<IResourceTreeTopLevelNodeProcessor>().SingleInstance();
            builder.RegisterType<OverheadCostScheduleProcessor>().As<IResourceTreeTopLevelNodeProcessor>().SingleInstance();
            builder.RegisterType<GroupResourcesProcessor>().As<IResourceTreeTopLevelNodeProcessor>().SingleInstance();
            builder.RegisterType<MatricesProcessor>().As<IResourceTreeTopLevelNodeProcessor>().SingleInstance();
            builder.RegisterType<QuotationComparisonsProcessor>().As<IResourceTreeTopLevelNodeProcessor>().SingleInstance();
            builder.RegisterType<SubcontractorComparisonsProcessor>().As<IResourceTreeTopLevelNodeProcessor>().SingleInstance();

            builder.RegisterType<CostScheduleItemProcessor>().As<ICostScheduleItemProcessor>().SingleInstance().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
            builder.RegisterType<CostEstimateProcessor>().As<ICostEstimateProcessor>().SingleInstance();
            builder.RegisterType<CostEstimateLineProcessor>().As<ICostEstimateLineProcessor>().SingleInstance().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
            builder.RegisterType<GroupResourceProcessor>().As<IGroupResourceProcessor>().SingleInstance().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
            builder.RegisterType<MatrixItemProcessor>().As<IMatrixItemProcessor>().SingleInstance().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
            builder.RegisterType<MatrixProcessor>().As<IMatrixProcessor>().SingleInstance();
            builder.RegisterType<MatrixCostEstimateTemplateProcessor>().As<IMatrixCostEstimateTemplateProcessor>().SingleInstance();
            builder.RegisterType<IndependentCostEstimateProcessor>().As<IIndependentCostEstimateProcessor>().SingleInstance();
            builder.RegisterType<QuotationComparisonProcessor>().As<IQuotationComparisonProcessor>().SingleInstance();
            builder.RegisterType<SubcontractorComparisonProcessor>().As<ISubcontractorComparisonProcessor>().SingleInstance();

            // One context per resource tree (ResourceUsageTreeContext.Factory).
            builder.RegisterType<ResourceUsageTreeContext>().AsSelf().InstancePerDependency();
            builder.RegisterType<ResourceUsageTreeBuilder>().As<IResourceUsageTreeBuilder>().InstancePerDependency();
            builder.RegisterType<ResourceUsageTreeClientRequestHandler>().AsSelf().SingleInstance().AutoActivate();
        }
    }
}
