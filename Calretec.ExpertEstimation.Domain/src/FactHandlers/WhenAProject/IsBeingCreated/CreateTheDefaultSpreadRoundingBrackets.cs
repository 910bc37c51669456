/*
 * When a project is being created, seeds the project's spread-calculator rounding brackets with
 * defaults, treating the two kinds split by IsRateOnly separately. Each kind gets its three
 * default brackets only if the project holds none of that kind, so existing brackets of one kind
 * do not block defaults for the other. New brackets are gathered in a list first and appended with
 * a single AddRange at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    public class CreateTheDefaultSpreadRoundingBrackets : EventHandlerBase,
        IHandle<ProjectBeingCreated>
    {
        private readonly IProjectRepository _projectRepository;

        public CreateTheDefaultSpreadRoundingBrackets(IUnitOfWork unitOfWork, IProjectRepository projectRepository) :
            base(unitOfWork)
        {
            _projectRepository = projectRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            var project = _projectRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            var roundingBrackets = new List<SpreadCalculatorSettingBracket>();

            // Example: if the project already holds only rate-only brackets, this block adds the
            // three brackets with IsRateOnly false and the next block adds nothing; with no
            // brackets at all, both blocks run and six are appended.
            if (project.SpreadCalculatorSettings.RoundingBrackets
                .Where(rb => rb.IsRateOnly == false)
                .None())
            {
                roundingBrackets.AddRange(new[]
                {
                    new SpreadCalculatorSettingBracket(5, 0, false),
                    new SpreadCalculatorSettingBracket(25, 1, false),
                    new SpreadCalculatorSettingBracket(int.MaxValue, 2, false)
                });
            }

            if (project.SpreadCalculatorSettings.RoundingBrackets.Where(rb => rb.IsRateOnly).None())
            {
                roundingBrackets.AddRange(new[]
                {
                    new SpreadCalculatorSettingBracket(5, 0, true),
                    new SpreadCalculatorSettingBracket(25, 1, true),
                    new SpreadCalculatorSettingBracket(int.MaxValue, 2, true)
                });
            }

            project.SpreadCalculatorSettings.RoundingBrackets.AddRange(roundingBrackets);
        }
    }
}
