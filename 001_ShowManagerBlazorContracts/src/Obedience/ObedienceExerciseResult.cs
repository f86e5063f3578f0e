/*
 * Stores an obedience exercise's optional score and deductions, keyed to its exercise row and
 * class result.
 */
namespace ShowManager.Blazor.Contracts.Obedience
{
    public class ObedienceExerciseResult : BaseResult
    {
        public string ClassExerciseRowKey { get; set; }
        public decimal? Score { get; set; }
        public decimal? Deductions { get; set; }
        public string ClassResultKey { get; set; }
    }
}
