using System;
using System.Linq;
using System.ServiceModel;
using Autofac;
using Autofac.Integration.Wcf;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.QuotationComparison;
using Serilog;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class QuotationCommandService
    {
        private readonly IQuotationCloningDomainService _cloningService;
    }
}
