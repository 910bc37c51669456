/*
 * Carries one user-defined column as three plain strings (its name, reference and value), each
 * null unless set.
 */
using System;
 
namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class UserDefinedColumnResponseModel
    {
        #region "Public Properties"
        public String UserDefinedColumnName { get; set; }
        public String UserDefinedColumnReference { get; set; }
        public String UserDefinedColumnValue { get; set; }
        #endregion
    }
}
