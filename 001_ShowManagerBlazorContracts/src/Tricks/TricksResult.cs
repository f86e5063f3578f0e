/*
 * Holds a tricks class outcome with whole-number score, points lost and exercise total, placing
 * and qualification.
 */
namespace ShowManager.Blazor.Contracts.Tricks
{
    public class TricksResult : BaseResult
    {
        public int? PointsLost { get; set; }
        public int? TotalExercisePointsLost { get; set; }
        public int? Score { get; set; }
        public int ClassPlaceNumber { get; set; }

        public bool Qualified { get; set; }
    }
}
