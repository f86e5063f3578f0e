namespace ShowManager.Catalogue.Data.Contracts
{
    /// <summary>
    /// A judge of the event with the signature image sent by the server.
    /// </summary>
    public class Judge
    {
        public int JudgeID { get; set; }
        public string JudgeName { get; set; }
        public string SignatureFileName { get; set; }
        public byte[] JudgeSignature { get; set; }
    }
}
