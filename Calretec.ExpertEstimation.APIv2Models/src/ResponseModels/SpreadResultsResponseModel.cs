/*
 * Holds one entity's spread results as an array. Reading it while unset or set to null yields a
 * fresh empty array, never null, so callers can enumerate it directly.
 */
using
System.Collections.Generic;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class SpreadResultsResponseModel : EntityResponseModel
    {
        #region "Private Members"
        private SpreadResultResponseModel[] _spreadResultResponseModelList;
        #endregion

        #region "Public Properties"
        public SpreadResultResponseModel[] SpreadResultResponseModelList { get { return _spreadResultResponseModelList ?? new SpreadResultResponseModel[] { }; } set { _spreadResultResponseModelList = value; } }
        #endregion
    }
}
