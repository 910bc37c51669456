/*
 * Runs a replaceable action on a grouping customisation item and its collection, but only when a
 * replaceable condition returns true for them.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis
{
    internal class ModificationStrategy
    {


        /// <summary>
        /// The default accepts every item, so Execute runs DoWork unless a caller replaces this
        /// condition.
        /// </summary>
        public Func<GroupingCustomisationModel, BindableCollectionEx<GroupingCustomisationModel>, bool> ExecutionCondition { get; set; } = new Func<GroupingCustomisationModel, BindableCollectionEx<GroupingCustomisationModel>, bool>((item, allItems) =>
        {
            return true;
        });
        /// <summary>
        /// The default is empty, so a strategy with no DoWork set leaves the item unchanged.
        /// </summary>
        public Action<GroupingCustomisationModel, BindableCollectionEx<GroupingCustomisationModel>> DoWork { get; set; } = new Action<GroupingCustomisationModel, BindableCollectionEx<GroupingCustomisationModel>>((item, allItems) =>
        {

        });

        public void Execute(GroupingCustomisationModel item, BindableCollectionEx<GroupingCustomisationModel> allItems)
        {
            // The condition is evaluated on each call, with the whole collection so it can compare
            // the item against its siblings.
            if(ExecutionCondition(item, allItems) == true)
            {
                DoWork(item, allItems);
            }

        }
    }
}
