/*
 * Models a cost estimate as an unsorted list of lines, together with a calculation mode, what the
 * estimate represents, and two sets of defines. The methods that add or remove lines change the
 * list first and then raise a CostEstimateLinesAdded or CostEstimateLinesRemoved domain fact
 * carrying the project id and the affected lines. Lookups scan the list in order and return the
 * first match. Every constructor chains down to the mode constructor, which creates the empty list
 * and fresh defines. The longer overloads then add lines and overwrite the defines and the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Validation;

namespace Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate
{
    [ProtoBuf.ProtoContract(Surrogate = typeof(Surrogates.CostEstimateSurrogate))]
    public class CostEstimate : Entity, IUpdatableCostEstimate, ICostEstimate
    {
        /// <summary>
        /// Backing list returned by Lines. The getter hands out this live list rather than a copy,
        /// so callers see later adds and removes.
        /// </summary>
        private List<ICostEstimateLine> _lines;
        
        /// <summary>
        /// Sets Lines through its private setter, which copies the empty array into a new list, so
        /// _lines exists before any chained constructor calls AddRange on it.
        /// </summary>
        public CostEstimate(CostEstimateCalculationMode mode, EstimateRepresents estimateRepresents = EstimateRepresents.Total)
        {
            Lines = Array.Empty<ICostEstimateLine>();
            Mode = mode;
            EstimateRepresents = estimateRepresents;
            QuestionDefines = new QuestionDefines.QuestionDefines();
            ManagedDefines = new ManagedDefines.ManagedDefines();
        }

        /// <summary>
        /// Passes the default value of each enum, which need not be the Total default of the other
        /// constructor.
        /// </summary>
        public CostEstimate()
            : this(default(CostEstimateCalculationMode), default(EstimateRepresents))
        {
        }

        /// <summary>
        /// A null lines argument leaves the list empty. QuestionDefines is replaced by the argument
        /// even when that is null, while ManagedDefines keeps the fresh instance.
        /// </summary>
        [JsonConstructor]
        public CostEstimate(IEnumerable<ICostEstimateLine> lines, 
                            CostEstimateCalculationMode mode, 
                            IQuestionDefines questionDefines, 
                            EstimateRepresents estimateRepresents = EstimateRepresents.Total)
            : this(mode, estimateRepresents)
        {
            if (lines != null) _lines.AddRange(lines);
            QuestionDefines = questionDefines;
        }

        /// <summary>
        /// Overwrites the fresh ManagedDefines with the argument, which may be null.
        /// </summary>
        public CostEstimate(IEnumerable<ICostEstimateLine> lines,
                            CostEstimateCalculationMode mode,
                            IQuestionDefines questionDefines,
                            IManagedDefines managedDefines,
                            EstimateRepresents estimateRepresents)
            : this(lines, mode, questionDefines, estimateRepresents)
        {
            ManagedDefines = managedDefines;
        }

        /// <summary>
        /// The id is assigned last, after every other value is set by the chain.
        /// </summary>
        public CostEstimate(Guid id,
                            IEnumerable<ICostEstimateLine> lines,
                            CostEstimateCalculationMode mode,
                            IQuestionDefines questionDefines,
                            IManagedDefines managedDefines,
                            EstimateRepresents estimateRepresents)
            : this(lines, mode, questionDefines, managedDefines, estimateRepresents)
        {
            Id = id;
        }

        public IReadOnlyCollection<ICostEstimateLine> Lines
        { 
            get
            {
                return _lines;
            } 
            
            // Copies the given sequence into a new list, so later changes to the source collection
            // do not reach the estimate.
            private set
            {
                _lines = new List<ICostEstimateLine>(value);    
            }
        }

        public CostEstimateCalculationMode Mode { get; set; }

        [JsonProperty("ER")]
        public EstimateRepresents EstimateRepresents { get; set; }

        [JsonProperty("QD")]
        public IQuestionDefines QuestionDefines { get; set; }

        [JsonProperty("MD")]
        public IManagedDefines ManagedDefines { get; set; }

        /// <summary>
        /// Linear scan that returns null when no line has the id.
        /// </summary>
        public ICostEstimateLine GetLineById(Guid id) => _lines.FirstOrDefault(l => l.Id == id);

        /// <summary>
        /// Line numbers are not forced to be unique. With duplicates, this returns the earliest one
        /// in list order, and null when none matches.
        /// </summary>
        public ICostEstimateLine GetLineByNumber(int lineNumber) => _lines.FirstOrDefault(l => l.LineNumber == lineNumber);

        public ICostEstimateLine AddLine(Guid projectId)
        {
            // The next number is the highest existing number plus one, not the count plus one. For
            // example, lines numbered 1, 2 and 5 give 6. An empty list gives 1.
            var lineNumber = _lines.Count == 0 ? 1 : Lines.Max(l => l.LineNumber) + 1;
            var line = new CostEstimateLine(lineNumber);
            _lines.Add(line);
            DomainFacts.Raise(new CostEstimateLinesAdded(projectId, new ICostEstimateLine[] { line }));
            return line;
        }

        public void InsertLine(Guid projectId, ICostEstimateLine line)
        {
            // Only the lower bound is checked. A line with a number already in use is accepted and
            // appended at the end, without sorting or renumbering.
            if (line.LineNumber < 1) throw new ArgumentException("lineNumber must be larger than 0", "lineNumber");
            _lines.Add(line);            
            DomainFacts.Raise(new CostEstimateLinesAdded(projectId, new ICostEstimateLine[] { line }));
        }

        public void RemoveLine(Guid projectId, int lineNumber)
        {
            if(lineNumber < 1) throw new ArgumentException("lineNumber must be larger than 0", "lineNumber");
            // The fact carries a snapshot, taken before removal, of only the lines that matched
            // the number.
            var removed = _lines.Where(l => l.LineNumber == lineNumber).ToArray();
            // Removes every line carrying the number, so duplicates all go. The other lines keep
            // their numbers, which leaves a gap. The fact is raised even when nothing matched,
            // with an empty array.
            _lines.RemoveAll(l=>l.LineNumber == lineNumber);
            DomainFacts.Raise(new CostEstimateLinesRemoved(projectId, removed));
        }

        

        /// <summary>
        /// Builds a new line with the caller's id, and name becomes its description. Like the other
        /// insert, it does not check for duplicate numbers and appends at the end.
        /// </summary>
        public ICostEstimateLine InsertLine(Guid projectId, Guid lineId, 
                                            int lineNumber, string name,
                                            decimal? enteredQuantity, 
                                            decimal? enteredProduction, 
                                            decimal? enteredNumber,
                                            Guid? resourceId, 
                                            MatrixItemIdentifier matrixItemIdentifier, 
                                            string formula,
                                            bool isExcluded, Color? highlight, 
                                            bool isBold, bool isUnderline, 
                                            bool isItalics, string tags)
        {
            if(lineNumber < 1) throw new ArgumentException("lineNumber must be larger than 0", "lineNumber");
            var line = new CostEstimateLine(lineId, lineNumber, name, enteredQuantity, 
                enteredProduction, enteredNumber, resourceId, matrixItemIdentifier,
                formula, isExcluded, highlight, isBold, isUnderline, isItalics, tags);
            _lines.Add(line);
            DomainFacts.Raise(new CostEstimateLinesAdded(projectId, new ICostEstimateLine[] { line }));
            return line;
        }

        public void RemoveAllLines(Guid projectId)
        {
            // The array is taken before Clear, so the fact still holds the removed lines. On an
            // empty estimate the fact carries an empty array.
            var removed = _lines.ToArray();
            _lines.Clear();
            DomainFacts.Raise(new CostEstimateLinesRemoved(projectId, removed));
        }

        /// <summary>
        /// Raises no domain fact, so it has the same effect as assigning the public Mode property.
        /// </summary>
        public void SetMode(CostEstimateCalculationMode mode)
        {
            if (Mode == mode) return;
            Mode = mode;
        }
    }
}
