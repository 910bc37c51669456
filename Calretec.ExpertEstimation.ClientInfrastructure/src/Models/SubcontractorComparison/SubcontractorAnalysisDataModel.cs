/*
 * Wraps a subcontractor data model for analysis, adding a mutable Index and a display name that
 * marks excluded subcontractors.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison
{
    public sealed class SubcontractorAnalysisDataModel
    {
        public SubcontractorAnalysisDataModel(Guid id, SubcontractorDataModel model)
        {
            Id = id;
            Model = model;
        }

        public Guid Id { get; }

        public SubcontractorDataModel Model { get; }

        /// <summary>
        /// Index starts at 0 and changes only through UpdateIndex.
        /// </summary>
        public int Index { get; private set; }

        /// <summary>
        /// For example, Name "Roofing" gives "Roofing (Excluded)" when IsExcluded is true, and a
        /// null Name gives just " (Excluded)".
        /// </summary>
        public string DisplayName => !Model.IsExcluded ? Model.Name : Model.Name + " (Excluded)";

        public void UpdateIndex(int index)
        {
            Index = index;
        }

        /// <summary>
        /// From reuses the data model's own Id as the wrapper's Id.
        /// </summary>
        public static SubcontractorAnalysisDataModel From(SubcontractorDataModel dataModel)
        {
            return new SubcontractorAnalysisDataModel(dataModel.Id, dataModel);
        }
    }
}
