/*
 * Carries all results for one event, identified by ID and PIN: catalogue entry, breed-gender
 * section, rally, obedience and tricks results with their exercise results, plus the lock state.
 */
using System;
using System.Collections.Generic;
using ShowManager.Blazor.Contracts.Rally;
using ShowManager.Blazor.Contracts.Obedience;
using ShowManager.Blazor.Contracts.Tricks;

namespace ShowManager.Blazor.Contracts
{
    public class EventResultMessage
    {
        public int EventID { get; set; }
        public string EventPIN { get; set; }
        /// <summary>
        /// None of the lists has an initializer, so any of them may be null.
        /// </summary>
        public List<CatalogueEntryResult> CatalogueEntryResultList { get; set; }
        public List<BreedGenderSectionResult> BreedGenderSectionResultList { get; set; }
        public List<RallyResult> RallyResultList { get; set; }
        public List<ObedienceResult> ObedienceResultList { get; set; }
        public List<ObedienceExerciseResult> ObedienceExerciseResultList { get; set; }
        public List<TricksResult> TricksResultList { get; set; }
        public List<TricksExerciseResult> TricksExerciseResultList { get; set; }
         public bool ResultsLocked { get; set; }
        public DateTime? ResultsLockedDateTime { get; set; }
    }
}
