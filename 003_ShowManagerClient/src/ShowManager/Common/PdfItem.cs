/*
 * Holds an item's x and y position, optional height, width defaulting to 300, and alignment.
 */
namespace ShowManager.Common
{
    public class PdfItem
    {
        public int y { get; set; }
        public int x { get; set; }
        public int? Height { get; set; }
        public int Width { get; set; }=300;
        public int Alignment { get; set; }
    }
}
