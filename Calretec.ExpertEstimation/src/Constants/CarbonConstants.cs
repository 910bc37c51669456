using System;

namespace Calretec.ExpertEstimation.Constants
{
    /// <summary>
    /// Fixed carbon values shared by the server calculations and the client.
    /// </summary>
    public static class CarbonConstants
    {
        /// <summary>
        /// Key of the overall total in a per-factor carbon usage map, and Id of the client's total row.
        /// </summary>
        public static readonly Guid CarbonFactorTotalId = new Guid("4b56305b-d5e4-4467-a89c-1b6456bb71c4");
    }
}
