/*
 * Holds an overall obedience class outcome: optional points lost and score, a placing number and a
 * qualification flag.
 */
namespace ShowManager.Blazor.Contracts.Obedience
{
    public class ObedienceResult : BaseResult
    {
        public decimal? PointsLost { get; set; }

        public decimal? Score { get; set; }

        public int ClassPlaceNumber { get; set; }

        public bool Qualified { get; set; }

        /// <summary>
        /// The five countback levels are non-nullable decimals, so any left unset read as zero
        /// rather than null.
        /// </summary>
        public decimal Level1CountBack { get; set; }
        public decimal Level2CountBack { get; set; }
        public decimal Level3CountBack { get; set; }
        public decimal Level4CountBack { get; set; }
        public decimal Level5CountBack { get; set; }

    }
}
