/*
 * One exercise step within a class, with grouping, numbering, names, available points and a
 * count-back level, plus a display name built from the step fields.
 */
namespace ShowManager.Blazor.Contracts
{
    public class ClassExercise
    {

        public string RowKey { get; set; }
        public int EventTypeID {get;set;}
        public string ClassCode { get; set; }
        public int SequenceOrder { get; set; }
        public int StepGroupNumber { get; set; }
        public int StepNumber { get; set; }
        public string StepNumberDescription { get; set; }
        public string StepName { get; set; }
        public string StepNameForList { get; set; }
        public string StepName1 { get; set; }
        public int AvailablePoints { get; set; }
        public int CountBackLevel { get; set; }

        /// <summary>
        /// Uses StepNameForList when it is non-empty, otherwise joins StepName and StepName1. Null
        /// parts render as empty, so description "3", name "Sit" and no StepName1 give "3 Sit "
        /// with a trailing space.
        /// </summary>
        public string ClassExerciseDisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(StepNameForList))
                {
                    return $"{StepNumberDescription} {StepName} {StepName1}";
                }
                else
                {
                    return $"{StepNumberDescription} {StepNameForList} ";
                }
            }
        }
    }
}
