/*
 * Applies edits from request DTOs to one project's cash-flow scenarios and their activities. Each
 * public method loads the project's whole scenario set for writing through the repository and the
 * inherited unit of work. It then finds the target scenario or activity with GetScenario or
 * GetActivity, calls setters on the domain objects and returns the values those setters report.
 * Changes are announced as domain facts: options and calendar changes, quantity changes, and one
 * bulk-update-completed fact per distinct scenario after date or predecessor batches. Predecessor
 * strings are checked against a regex and the scenario's activity numbers before they are stored,
 * and an invalid one raises ExpertEstimationException.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Activities;
using Calretec.ExpertEstimation.Domain.Facts.CashFlowScenarios;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Cashflow;
using Calretec.ExpertEstimation.WebServices.Messages.Activities.NestedCollectionDtos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class CashFlowUpdateDomainService : DomainServiceThatWritesAggregates, ICashFlowUpdateDomainService
    {
        /// <summary>
        /// Source of the project's scenario set; every public method calls GetForWrite again
        /// instead of keeping the aggregate between calls.
        /// </summary>
        private readonly Repositories.ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public CashFlowUpdateDomainService(Repositories.ICashFlowScenariosRepository cashFlowScenariosRepository,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public UpdateScenarioNameResponse UpdateScenarioName(Guid projectId, Guid id, string name)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var scenario = GetScenario(scenarios, id);
            scenario.SetName(projectId, name);
            return new UpdateScenarioNameResponse();
        }

        public UpdateScenarioDescriptionResponse UpdateScenarioDescription(Guid projectId, List<UpdateDescriptionRequestDto> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            // Requests are applied in order, so if a later id is missing and GetScenario throws,
            // the descriptions set by earlier requests in the batch are already on the aggregates.
            foreach (var request in requests)
            {
                var scenario = GetScenario(scenarios, request.Id);
                scenario.SetDescription(projectId, request.Description);
            }
            return new UpdateScenarioDescriptionResponse();
        }

        public UpdateScenarioOptionsResponse UpdateScenarioOptions(Guid projectId,
            Guid cashFlowScenarioId, CashFlowScenarioOptionsDto optionsDto)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var scenario = GetScenario(scenarios, cashFlowScenarioId);
            // Both updates are stored in locals before the || test, so the cost options are always
            // applied even when the calendar already changed; an inline || would skip the second
            // call.
            var calendarIsUpdated = UpdateScenarioCalendar(projectId, optionsDto, scenario);
            var otherOptionsUpdated = UpdateScenarioCostOptions(scenario, optionsDto);
            if (calendarIsUpdated || otherOptionsUpdated)
            {
                // One options-changed fact covers both kinds of change; a calendar change has also
                // raised its own calendar fact inside UpdateScenarioCalendar.
                DomainFacts.Raise(new CashFlowScenarioOptionsChanged(projectId, scenario));
            }
            return new UpdateScenarioOptionsResponse();
        }

        private bool UpdateScenarioCalendar(Guid projectId, CashFlowScenarioOptionsDto optionsDto, CashFlowScenario scenario)
        {
            // The previous id is captured before SetCalendarId overwrites it, so the comparison
            // can see the change and the fact can carry the old calendar.
            var calendarId = scenario.ScenarioOptions.CalendarId;
            scenario.ScenarioOptions.SetCalendarId(optionsDto.CalendarId);
            if (calendarId != optionsDto.CalendarId)
            {
                DomainFacts.Raise(new CashFlowScenarioCalendarChanged(projectId, scenario, calendarId));
                return true;
            }
            return false;
        }

        private bool UpdateScenarioCostOptions(ICashFlowScenario scenario, CashFlowScenarioOptionsDto optionsDto)
        {
            // Rebuilds the escalation options as a fresh object graph: per-resource-node options,
            // each with its dated percent changes, and per-code-set allocation options, all copied
            // field by field from the DTO.
            var escalationOptions = new CashFlowScenarioEscalationOptions(
                optionsDto.EscalationOptions.IsEscalationEnabled,
                optionsDto.EscalationOptions.IsEscalationIncludedInSellValues,
                optionsDto.EscalationOptions.ResourceNodeEscalationOptions.Select(i => new CashFlowScenarioResourceNodeEscalationOptions(
                    i.Id,
                    i.IsInheritingOptions,
                    i.EscalationValues.Select(e => new CashFlowScenarioResourceTypeEscalationOption(e.Date, e.PercentChange, e.Comment)).ToArray()
                )).ToArray(),
                optionsDto.EscalationOptions.CodeSetEscalationOptions.Select(c => new CashFlowScenarioCodeSetEscalationOptions(
                    c.CodeSetId,
                    c.EscalationAllocationType,
                    c.AllocatedCodeId
                )).ToArray());

            // The array is built in full before Any runs, so every setter is called and every
            // option is written; Any only checks whether at least one setter returned true.
            return new[]
            {
                    scenario.ScenarioOptions.SetIncomeCostDelay(optionsDto.IncomeDelay),
                    scenario.ScenarioOptions.SetProgressClaimFrequency(optionsDto.ProgressClaimFrequency),
                    scenario.ScenarioOptions.SetProgressClaimDates(optionsDto.ProgressClaimDates),
                    scenario.ScenarioOptions.SetAdvancedDeferredCosts(optionsDto.AdvancedDeferredCosts),
                    scenario.ScenarioOptions.SetAdvancedDeferredIncome(optionsDto.AdvancedDeferredIncome),
                    scenario.ScenarioOptions.SetAdvancedDeferredIncomeProcessingMethod(optionsDto.AdvancedDeferredIncomeProcessingMethod),
                    scenario.ScenarioOptions.SetCostPaymentProcessing(optionsDto.CostPaymentProcessingItems),
                    scenario.ScenarioOptions.SetCostPaymentLags(optionsDto.CostPaymentLagItems),
                    scenario.ScenarioOptions.SetEscalationOptions(escalationOptions)
            }.Any(u => u);
        }

        /// <summary>
        /// Distinct gives one fact per scenario even when several requests touch it; ids A, B, A
        /// raise two facts, for A and then B.
        /// </summary>
        private void RaiseBulkUpdateCompletedFact(Guid projectId, List<Guid> cashFlowScenariosIds)
        {
            foreach (var scenarioId in cashFlowScenariosIds.Distinct())
            {
                DomainFacts.Raise(new ActivityBulkUpdateCompleted(
                    projectId,
                    scenarioId));
            }
        }

        public UpdateActivityStartDateResponse UpdateActivityStartDate(Guid projectId,
            List<UpdateStartDateRequestDto> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            // Sized to the request count because one response entry is added per request.
            var response = new List<UpdateStartDateRequestDto>(requests.Count);
            foreach (var request in requests)
            {
                var activity = GetActivity(scenarios, request.ScenarioId, request.ActivityId);
                // The returned date, not the requested one, goes into the response, so the caller
                // learns what the activity actually accepted.
                var finalStartDate = activity.SetStartDate(projectId, request.ScenarioId, request.StartDate);
                response.Add(new UpdateStartDateRequestDto(request.ScenarioId, request.ActivityId, finalStartDate));
            }
            // Unlike the finish-date path, the fact is raised for every scenario named in the
            // requests, whether or not any date changed; an empty list raises none.
            RaiseBulkUpdateCompletedFact(projectId, requests.Select(r => r.ScenarioId).ToList());
            return new UpdateActivityStartDateResponse
            {
                UpdateStartDateRequestDtos = response
            };
        }

        public UpdateActivityFinishDateResponse UpdateActivityFinishDate(Guid projectId,
            List<UpdateFinishDateRequestDto> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var response = new List<UpdateFinishDateRequestDto>(requests.Count);
            var scenarioIdsToProcess = new List<Guid>();
            foreach (var request in requests)
            {
                var activity = GetActivity(scenarios, request.ScenarioId, request.ActivityId);
                var finalFinishDate = activity.SetFinishDate(projectId, request.ScenarioId, request.FinishDate);
                response.Add(new UpdateFinishDateRequestDto(request.ScenarioId, request.ActivityId, finalFinishDate));
                // A scenario is queued only when the date returned by SetFinishDate differs from
                // the activity's FinishDate read after the call.
                if (finalFinishDate != activity.FinishDate)
                {
                    scenarioIdsToProcess.Add(request.ScenarioId);
                }
            }
            if (scenarioIdsToProcess.Any())
            {
                RaiseBulkUpdateCompletedFact(projectId, scenarioIdsToProcess);
            }
            return new UpdateActivityFinishDateResponse
            {
                UpdateFinishDateRequestDtos = response
            };
        }

        public UpdateStartAndFinishDatesResponse UpdateActivityStartAndFinishDates(Guid projectId,
            List<UpdateStartAndFinishDatesRequestDto> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var result = new List<UpdateStartAndFinishDatesRequestDto>(requests.Count);
            var scenarioIdsToProcess = new List<Guid>();
            foreach (var request in requests)
            {
                var activity = GetActivity(scenarios, request.ScenarioId, request.ActivityId);
                var finalStartDate = activity.SetStartDate(projectId, request.ScenarioId, request.StartDate);
                var finalFinishDate = activity.SetFinishDate(projectId, request.ScenarioId, request.FinishDate);
                result.Add(new UpdateStartAndFinishDatesRequestDto(request.ScenarioId, request.ActivityId, finalStartDate, finalFinishDate));
                // Queued when either returned date differs from the matching property read after
                // both setters have run.
                if (finalStartDate != activity.StartDate || finalFinishDate != activity.FinishDate)
                {
                    scenarioIdsToProcess.Add(request.ScenarioId);
                }
            }
            if (scenarioIdsToProcess.Any())
            {
                RaiseBulkUpdateCompletedFact(projectId, scenarioIdsToProcess);
            }
            return new UpdateStartAndFinishDatesResponse
            {
                UpdateActivityStartAndFinishDateRequestDtos = result.ToList()
            };
        }

        public UpdateActivityPredecessorsResponse UpdateActivityPredecessors(Guid projectId,
            List<UpdatePredecessorsRequestDto> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var response = new List<UpdatePredecessorsRequestDto>(requests.Count);
            foreach (var request in requests)
            {
                var scenario = GetScenario(scenarios, request.ScenarioId);
                // All activities of the scenario are needed to validate the predecessor numbers
                // and, later, to find the predecessor to align with.
                var allActivities = scenario.Flatten();
                var activity = GetActivity(scenarios, request.ScenarioId, request.ActivityId);
                // Before throwing, the activity's current predecessors are sent in a message keyed
                // by scenario and then activity id. Requests earlier in the batch have already
                // been applied.
                if (!ValidatePredecessors(allActivities, request.Predecessors, activity))
                {
                    UnitOfWork.SendMessage(new WebServices.Messages.Activities.ScenarioActivityPredecessorsChangedMessage(
                        projectId,
                        new Dictionary<Guid, PredecessorsPerActivityDto>
                            {
                                { request.ScenarioId,
                                    new PredecessorsPerActivityDto
                                    {
                                        PredecessorsPerActivity = new Dictionary<Guid, PredecessorsDto>
                                        {
                                            { activity.Id, new PredecessorsDto { Predecessors = activity.Predecessors.ToList() } }
                                        }
                                    }
                                }
                            }));
                    throw new ExpertEstimationException("Invalid predecessor.");
                }
                // A null predecessor list becomes an empty array, so the activity's predecessors
                // are cleared instead of left unchanged.
                var finalPredecessors = activity.SetPredecessors(projectId, request.ScenarioId, request.Predecessors?.ToArray() ?? Array.Empty<string>());
                // An explicit offset takes priority over alignment. With Offset 3 the activity
                // moves by 3 and the response carries -3, the negated movement.
                if (request.Offset != 0)
                {
                    activity.Move(projectId, request.ScenarioId, request.Offset);
                    response.Add(new UpdatePredecessorsRequestDto(request.ScenarioId, request.ActivityId, finalPredecessors, -request.Offset));
                }
                else if (request.Predecessors != null && request.Predecessors.Count > 0)
                {
                    int numberOfDaysActivityHasBeenMoved =
                        AlignActivityWithEarliestPredecessor(projectId, request, allActivities, activity);
                    response.Add(new UpdatePredecessorsRequestDto(request.ScenarioId, request.ActivityId, finalPredecessors, -numberOfDaysActivityHasBeenMoved));
                }
                else
                {
                    // No offset and no predecessors: nothing is moved, and the response uses the
                    // constructor without a movement value.
                    response.Add(new UpdatePredecessorsRequestDto(request.ScenarioId, request.ActivityId, finalPredecessors));
                }
            }
            return new UpdateActivityPredecessorsResponse
            {
                UpdatePredecessorsRequestDtos = response
            };
        }

        private static bool ValidatePredecessors(IActivity[] allActivities, IEnumerable<string> predecessors,
            IActivity activity)
        {
            // An absent or empty list has nothing to check and counts as valid.
            if (predecessors.IsNullOrEmpty())
            {
                return true;
            }
            // Held as a set so that each predecessor's number can be looked up directly.
            var activityNumbers = allActivities.Select(a => a.ActivityNumber).ToHashSet();
            var validRelationship = new[] { "S", "F" };
            foreach (var predecessor in predecessors)
            {
                // Every entry must match the shared predecessor pattern, which supplies the named
                // groups Task and Relationship; the first entry that fails rejects the whole list.
                var match = Regex.Match(predecessor, CommonConstants.ActivityPredecessorRegex);
                if (!match.Success)
                {
                    return false;
                }
                int activityNumber = Convert.ToInt32(match.Groups["Task"].Value);
                string relationshipType = match.Groups["Relationship"].Value;
                // Rejects a number that is not in the scenario, a reference to the activity
                // itself, or a first or second relationship character other than S or F. Task 12
                // with Relationship "FS" passes if activity 12 exists and is not this activity,
                // while "FX" fails.
                if (!activityNumbers.Contains(activityNumber) || activity.ActivityNumber == activityNumber 
                    || !validRelationship.Contains(relationshipType[0].ToString()) || !validRelationship.Contains(relationshipType[1].ToString()))
                {
                    return false;
                }
            }
            return true;
        }

        public UpdateActivityQuantityResponse UpdateActivityQuantity(Guid projectId,
            List<UpdateQuantityRequestDto> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var response = new List<UpdateQuantityRequestDto>(requests.Count);
            foreach (var request in requests)
            {
                var activity = GetActivity(scenarios, request.ScenarioId, request.ActivityId);
                // The quantity that SetQuantity returns is echoed back for the same date, not the
                // requested one.
                decimal? quantityToReturnToFrontEnd =
                activity.SetQuantity(projectId, request.ScenarioId, request.Date, request.Quantity);
                response.Add(new UpdateQuantityRequestDto(request.ScenarioId, request.ActivityId, request.Date, quantityToReturnToFrontEnd));
            }
            return new UpdateActivityQuantityResponse
            {
                UpdateQuantityRequestDtos = response
            };
        }

        public UpdateActivityQuantitiesResponse UpdateActivityQuantities(Guid projectId,
            List<UpdateQuantitiesRequestDtos> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var response = new List<UpdateQuantitiesRequestDtos>(requests.Count);
            foreach (var request in requests)
            {
                var activity = GetActivity(scenarios, request.ScenarioId, request.ActivityId);
                // Dates and quantities are passed to the activity as two separate arrays, and the
                // array of quantities it returns goes into the response.
                var finalQuantities = activity.SetQuantities(projectId, request.ScenarioId, request.Dates.ToArray(), request.Quantities.ToArray());
                // Raised for every request after the set, carrying the request's dates, whether or
                // not any quantity changed.
                DomainFacts.Raise(new ActivityQuantitiesChanged(projectId, request.ScenarioId, activity, request.Dates.ToArray()));
                response.Add(new UpdateQuantitiesRequestDtos(request.ScenarioId, request.ActivityId, request.Dates.ToArray(), finalQuantities));
            }
            return new UpdateActivityQuantitiesResponse
            {
                UpdateQuantitiesRequestDtos = response
            };
        }

        public UpdateActivitiesResponse UpdateActivities(Guid projectId,
            List<UpdateActivityFieldsRequestDto> requests)
        {
            // A null or empty batch returns an empty list without loading the scenarios.
            if (requests == null || requests.Count == 0)
            {
                return new UpdateActivitiesResponse
                {
                    UpdateActivityFieldsRequestDtos = new List<UpdateActivityFieldsRequestDto>()
                };
            }
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var response = new List<UpdateActivityFieldsRequestDto>(requests.Count);
            // Caches each scenario's activities by UniqueId, so a scenario is flattened only once
            // however many requests name it. ToDictionary throws if two activities share a
            // UniqueId.
            IDictionary<Guid, IDictionary<int, IActivity>> activitiesByScenario =
                new Dictionary<Guid, IDictionary<int, IActivity>>();
            foreach (var request in requests)
            {
                if (!activitiesByScenario.TryGetValue(request.ScenarioId, out IDictionary<int, IActivity> activities))
                {
                    activities = GetScenario(scenarios, request.ScenarioId).Flatten().ToDictionary(a => a.UniqueId);
                    activitiesByScenario.Add(request.ScenarioId, activities);
                }
                if (!activities.TryGetValue(request.UniqueId, out IActivity activity))
                {
                    // An unknown UniqueId is skipped silently and adds no response entry, unlike
                    // GetActivity elsewhere, which throws.
                    continue;
                }
                var responseDto = new UpdateActivityFieldsRequestDto(request.ScenarioId)
                {
                    UniqueId = request.UniqueId,
                    Fields = request.Fields
                };
                // The Fields flags choose which values to apply. They are applied in the order
                // start, finish, predecessors, and only the applied ones are filled in the
                // response.
                if (request.Fields.HasFlag(ActivityFields.StartDate))
                {
                    var finalStartDate = activity.SetStartDate(projectId, request.ScenarioId, request.StartDate);
                    responseDto.StartDate = finalStartDate;
                }
                if (request.Fields.HasFlag(ActivityFields.FinishDate))
                {
                    var finalFinishDate = activity.SetFinishDate(projectId, request.ScenarioId, request.FinishDate);
                    responseDto.FinishDate = finalFinishDate;
                }
                if (request.Fields.HasFlag(ActivityFields.Predecessors))
                {
                    // Validated against the cached activities of the request's scenario. Unlike
                    // UpdateActivityPredecessors, no message is sent before throwing, and the
                    // activity is not moved afterwards.
                    if (!ValidatePredecessors(activities.Values.ToArray(), request.Predecessors, activity))
                    {
                        throw new ExpertEstimationException("Invalid predecessor.");
                    }
                    var finalPredecessors = activity.SetPredecessors(projectId, request.ScenarioId, request.Predecessors ?? Array.Empty<string>());
                    responseDto.Predecessors = finalPredecessors;
                }
                response.Add(responseDto);
            }
            return new UpdateActivitiesResponse
            {
                UpdateActivityFieldsRequestDtos = response
            };
        }

        /// <summary>
        /// Only the first predecessor string is used. Its last two characters are the relationship
        /// type and the rest is the predecessor's activity number, so "12FS" gives activity 12 with
        /// type "FS".
        /// </summary>
        private static int AlignActivityWithEarliestPredecessor(Guid projectId,
            UpdatePredecessorsRequestDto requestDto,
            IActivity[] allActivities,
            IActivity activity)
        {
            string earliestPredecessor = requestDto.Predecessors[0];
            int earliestPredecessorNumber =
                    Convert.ToInt32(earliestPredecessor.Substring(0, earliestPredecessor.Length - 2));
            string predecessorRelationshipType =
                earliestPredecessor.Substring(earliestPredecessor.Length - 2, 2);
            // Single throws if no activity, or more than one, has that number.
            var predecessor = allActivities.Single(a => a.ActivityNumber == earliestPredecessorNumber);
            int numberOfDaysActivityHasBeenMoved;
            switch (predecessorRelationshipType)
            {
                case "FS":
                    // Finish-to-start: the gap from this activity's start to the predecessor's
                    // finish. If the predecessor finishes on day 10 and the activity starts on day
                    // 7, the move is 3 days. TimeSpan.Days drops any part of a day.
                    numberOfDaysActivityHasBeenMoved = predecessor.FinishDate.Subtract(activity.StartDate).Days;
                    break;
                case "FF":
                    numberOfDaysActivityHasBeenMoved = predecessor.FinishDate.Subtract(activity.FinishDate).Days;
                    break;
                case "SF":
                    numberOfDaysActivityHasBeenMoved = predecessor.StartDate.Subtract(activity.FinishDate).Days;
                    break;
                case "SS":
                    numberOfDaysActivityHasBeenMoved = predecessor.StartDate.Subtract(activity.StartDate).Days;
                    break;
                default:
                    // Any type other than the four two-letter combinations is rejected here, after
                    // the predecessors have already been stored by the caller.
                    throw new ExpertEstimationException("Unexpected predecessor relationship type");
            }
            // A positive value moves the activity later and a negative one earlier; the caller
            // negates the returned count for its response.
            activity.Move(projectId, requestDto.ScenarioId, numberOfDaysActivityHasBeenMoved);
            return numberOfDaysActivityHasBeenMoved;
        }

        public SetActiveScenarioResponse SetActiveScenario(Guid projectId, SetActiveScenarioRequest request)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            // The collection switches the active scenario and returns the previously active id,
            // which is passed back to the caller.
            var oldActiveScenarioId = scenarios.SetActiveScenario(request.Id);
            return new SetActiveScenarioResponse{ OldActiveScenarioId = oldActiveScenarioId };
        }

        /// <summary>
        /// Reapplies a given set of predecessors without validating them, as the message sent by
        /// UpdateActivityPredecessors allows. Unknown scenarios or activities are skipped instead
        /// of throwing.
        /// </summary>
        public void RestorePredecessors(Guid projectId, List<UpdatePredecessorsRequestDto> requests)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            foreach (var predecessorUpdate in requests)
            {
                var scenario = scenarios.Scenarios.FirstOrDefault(s => s.Id == predecessorUpdate.ScenarioId);
                if (scenario != null)
                {
                    var activity = ActivityHelper.FindActivity(predecessorUpdate.ActivityId, scenario.Activities);
                    activity?.SetPredecessors(projectId, scenario.Id, predecessorUpdate.Predecessors.ToArray());
                }
            }
            // The fact is raised for every scenario id in the requests, including ones that were
            // not found and skipped.
            RaiseBulkUpdateCompletedFact(projectId, requests.Select(r => r.ScenarioId).ToList());
        }

        private CashFlowScenario GetScenario(CashFlowScenarios scenarios, Guid scenarioId)
        {
            // SingleOrDefault also throws if two scenarios share the id; no match becomes the
            // not-found exception below.
            var scenario = scenarios.Scenarios.SingleOrDefault(s => s.Id == scenarioId);
            if (scenario == null)
            {
                throw new ExpertEstimationException($"Cash Flow Scenario with ID {scenarioId} was not found");
            }
            return scenario;
        }

        private IActivity GetActivity(CashFlowScenarios scenarios, Guid scenarioId, Guid activityId)
        {
            var scenario = GetScenario(scenarios, scenarioId);
            // The search goes through scenario.Activities with ActivityHelper, and a null result
            // means the activity is not in that scenario.
            var activity = ActivityHelper.FindActivity(activityId, scenario.Activities);
            if (activity == null)
            {
                throw new ExpertEstimationException("The requested Activity could not be found");
            }
            return activity;
        }
    }
}
