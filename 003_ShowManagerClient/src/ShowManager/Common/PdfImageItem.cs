/*
 * Adds raw image bytes to the shared item position and size.
 */
namespace ShowManager.Common
{
    public class PdfImageItem : PdfItem
    {
        public byte[] Image { get; set; }
    }
}
