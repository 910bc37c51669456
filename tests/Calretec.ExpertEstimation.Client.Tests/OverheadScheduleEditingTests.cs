using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Features.Metadata;
using Castle.DynamicProxy;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker.Interceptors;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Enums;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The overhead schedule's grid hands an edited cell to the screen (UpdateField), which finds
    /// the update strategy of the column's field, the model's paths included.
    /// </summary>
    public class OverheadScheduleEditingTests
    {
        [Fact]
        public void EditedCellReachesTheStrategyOfItsField()
        {
            var calls = new List<IInvocation>();
            Meta<Lazy<IUpdateStrategy>, IUpdateMetadata> Strategy(OverheadCostScheduleItemFields field) =>
                new Meta<Lazy<IUpdateStrategy>, IUpdateMetadata>(
                    new Lazy<IUpdateStrategy>(() => new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IUpdateStrategy>(new Answers(invocation =>
                    {
                        calls.Add(invocation);
                        return null;
                    }))),
                    new UpdateStrategyAttribute(typeof(OverheadCostScheduleItemFields), field));
            var screen = new OverheadCostScheduleViewModel(new ClientEventBroker(new IMessageInterceptor[0]), null, null, updateStrategies: new[]
            {
                Strategy(OverheadCostScheduleItemFields.Description), Strategy(OverheadCostScheduleItemFields.EstimateRepresents)
            });
            var row = new OverheadCostScheduleItemViewModel(new OverheadCostScheduleItemDataModel(new OverheadCostScheduleItemEntityDto { Id = Guid.NewGuid(), LineNumber = 1 }));

            Assert.True(screen.UpdateField(new[] { row }, "Model.Description", "Site office", "Site"));
            Assert.True(screen.UpdateField(new[] { row }, "EstimateRepresents", EstimateRepresents.Total, EstimateRepresents.Rate));
            // An unchanged value, and a column that is no field, change nothing.
            Assert.False(screen.UpdateField(new[] { row }, "Model.Description", "Site", "Site"));
            Assert.False(screen.UpdateField(new[] { row }, "Model.LineNumber", 2, 1));

            Assert.Equal(new object[] { OverheadCostScheduleItemFields.Description, OverheadCostScheduleItemFields.EstimateRepresents },
                calls.Select(c => c.Arguments[2]).ToArray());
            Assert.Same(row, ((object[])calls[0].Arguments[1]).Single());
            Assert.Equal(new object[] { "Site office" }, calls[0].Arguments[3]);
            Assert.Equal(new object[] { EstimateRepresents.Rate }, calls[1].Arguments[4]);
        }
    }
}
