/*
 * Exercise under a class option, keyed by its own ID and the parent ClassOptionID, with a name,
 * code and sequence order.
 */
namespace ShowManager.Blazor.Contracts
{
    public class ClassOptionExercise
    {
        public int ClassOptionExerciseID { get; set; }
        public int ClassOptionID { get; set; }
        public string ClassOptionExerciseName { get; set; }
        public string ClassOptionExerciseCode { get; set; }
        public int ClassOptionExerciseSequenceOrder { get; set; }
    }
}
