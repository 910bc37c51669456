using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Constants
{
    /// <summary>
    /// The known project margins; their ids are stored in projects and exports.
    /// </summary>
    public static class MarginConstants
    {
        public static readonly MarginConstant Overall = new MarginConstant(new Guid("46d95739-2b5b-421c-8e50-691130de1cb6"), "Overall", 1, true);

        public static readonly MarginConstant Corporate = new MarginConstant(new Guid("244e94ea-88e4-457c-921e-8c2e64cc73b6"), "Corporate", 2, true);

        public static readonly IReadOnlyList<MarginConstant> AllMargins = new[] { Overall, Corporate };
    }
}
