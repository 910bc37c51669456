/*
 * Wraps per-project spread results in a response. The getter returns a new empty array whenever
 * the field is null, so readers never receive null.
 */
using
System.Collections.Generic;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class SpreadResultsResponseAggregateModel : ResponseModelBase
    {
        #region "Private Members"
        private SpreadResultsResponseModel[] _spreadResultsByProject;
        #endregion

        #region "Public Properties"
        public SpreadResultsResponseModel[] SpreadResultsByProject { get { return _spreadResultsByProject ?? new SpreadResultsResponseModel[] { }; } set { _spreadResultsByProject = value; } }
        #endregion
    }
}
