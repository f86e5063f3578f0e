namespace ShowManager.Client
{
    /// <summary>
    /// An extra item stamped on every certificate a report prints: fixed text, a model property
    /// or an image, at a place on the page.
    /// </summary>
    public class AdditionalPrintCertificate
    {
        public bool IsVisible { get; set; }
        public bool IsImage { get; set; }
        public byte[] ImageBytes { get; set; }
        public int x { get; set; }
        public int y { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public int? Alignment { get; set; }
        public string TextValue { get; set; }
        public string PropertyName { get; set; }
        public bool IsBold { get; set; }
        public int? FontSize { get; set; }
    }
}
