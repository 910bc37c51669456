/*
 * Models a cost estimate as a list of lines, kept in insertion order, together with a calculation
 * mode, what the estimate represents, and its question and managed defines. Lines come in through
 * the constructor or InsertLine, which rejects numbers below 1. RemoveAllLines takes every line
 * out at once and raises a domain fact that carries the removed lines. Lines exposes the backing
 * list itself as an IEnumerable, so it reflects later inserts and removals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.Models.CostEstimates
{
    public class CostEstimateDomainModel : Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateDomainModel
    {
        private readonly List<Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateLineDomainModel> _lines;

        /// <summary>
        /// An empty estimate with the default mode and representation, as the entity's parameterless constructor.
        /// </summary>
        public CostEstimateDomainModel()
            : this(default(CostEstimateCalculationMode), default(EstimateRepresents))
        {
        }

        /// <summary>
        /// Starts with no lines and with new question and managed define models; Id is not
        /// assigned, so it stays Guid.Empty.
        /// </summary>
        public CostEstimateDomainModel(CostEstimateCalculationMode mode,
            EstimateRepresents estimateRepresents = EstimateRepresents.Total)
        {
            _lines = new List<global::Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateLineDomainModel>();
            Mode = mode;
            EstimateRepresents = estimateRepresents;
            QuestionDefines = new QuestionDefinesDomainModel();
            ManagedDefines = new ManagedDefinesDomainModel();
        }

        public CostEstimateDomainModel(Guid id, IEnumerable<Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateLineDomainModel> lines,
            CostEstimateCalculationMode mode, EstimateRepresents estimateRepresents,
            IQuestionDefinesDomainModel questionDefines, IManagedDefinesDomainModel managedDefines)
        {
            Id = id;
            // ToList copies the incoming sequence, so later changes to the caller's collection do
            // not reach this estimate; a null sequence makes ToList throw, and these lines are not
            // checked for line number.
            _lines = lines.ToList();
            Mode = mode;
            EstimateRepresents = estimateRepresents;
            QuestionDefines = questionDefines;
            ManagedDefines = managedDefines;
        }

        public Guid Id { get; }

        public IEnumerable<Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateLineDomainModel> Lines => _lines;

        public CostEstimateCalculationMode Mode { get; set; }

        public EstimateRepresents EstimateRepresents { get; set; }

        public IQuestionDefinesDomainModel QuestionDefines { get; }

        public IManagedDefinesDomainModel ManagedDefines { get; }

        public void RemoveAllLines(Guid projectId)
        {
            // The lines are copied to an array before the list is cleared, so the raised fact
            // still holds every removed line after the backing list is emptied.
            var removedLines = _lines.ToArray();
            _lines.Clear();
            DomainFacts.Raise(new CostEstimateLinesRemovedDomainModel(projectId, removedLines));
        }

        public void SetMode(CostEstimateCalculationMode mode)
        {
            // Setting the same mode again does nothing, and no fact is raised in either case.
            if (Mode == mode)
                return;
            Mode = mode;
        }

        public void InsertLine(Calretec.ExpertEstimation.Interfaces.CostEstimates.ICostEstimateLineDomainModel line)
        {
            // Line numbers must be 1 or more: 0 or -3 throws, while 1 is accepted. Duplicate
            // numbers and order are not checked, and the line is appended at the end.
            if (line.LineNumber < 1)
                throw new CostEstimateLineNumberLessThatOrEqualToZeroException(line.LineNumber, "LineNumber");

            _lines.Add(line);
        }
    }
}
