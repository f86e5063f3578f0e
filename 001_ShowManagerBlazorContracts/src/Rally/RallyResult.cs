/*
 * Holds a rally class outcome: class time as text, optional points lost and score, placing and
 * qualification flag.
 */
namespace ShowManager.Blazor.Contracts.Rally
{
    public class RallyResult : BaseResult
    {
        public string ClassTime { get; set; }

        public decimal? PointsLost { get; set; }

        public decimal? Score { get; set; }

        public int ClassPlaceNumber { get; set; }

        public bool Qualified { get; set; }
    }
}
