/*
 * Lists the ids of removed report configurations as a fact that implements IFact directly and
 * carries no project id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts;

namespace Calretec.ExpertEstimation.Domain.Facts.ReportConfigurations
{
    public class ReportConfigurationsRemoved : IFact
    {
        public Guid[] Ids { get; }

        public ReportConfigurationsRemoved(Guid[] ids)
        {
            Ids = ids;
        }
    }
}
