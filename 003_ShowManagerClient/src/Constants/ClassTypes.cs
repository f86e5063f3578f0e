namespace ShowManager.Client.Constants
{
    public class ClassTypes
    {
        /// <summary>
        /// Class type numbers start at 1 and are compared by value.
        /// </summary>
        public const int NormalClass = 1;
        public const int SpecialClass = 2;
        public const int Obedience = 3;
        public const int FieldTrial = 4;
        /// <summary>
        /// The type of the result rows of normal classes.
        /// </summary>
        public const int Results = NormalClass;
    }
}
