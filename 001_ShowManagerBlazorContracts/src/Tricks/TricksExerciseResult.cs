/*
 * Holds one tricks exercise's whole-number score and points lost, its order and selection flag,
 * keyed to a class result.
 */
namespace ShowManager.Blazor.Contracts.Tricks
{
    public class TricksExerciseResult : BaseResult
    {
        public int ClassOptionID { get; set; }

        public int? Score { get; set; }

        public int? PointsLost { get; set; }

        public int SequenceOrder { get; set; }

        public bool IsSelected { get; set; }

        public string ClassResultKey { get; set; }
    }
}
