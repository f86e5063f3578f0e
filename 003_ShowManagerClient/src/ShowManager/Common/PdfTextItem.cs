/*
 * Adds text, a bold flag and a font size defaulting to 12.
 */
namespace ShowManager.Common
{
    public class PdfTextItem : PdfItem
    {
        public string Text { get; set; }

        public bool IsBold { get; set; }

        public int FontSize { get; set; } = 12;
    }
}
