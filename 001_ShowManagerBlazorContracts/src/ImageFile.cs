/*
 * One image for an entry: file name, full and thumbnail URLs, and a primary-image flag.
 */
namespace ShowManager.Blazor.Contracts
{
    public class ImageFile
    {
        public bool PrimaryImage { get; set; }
        public string FileName { get; set; }
        public string URL { get; set; }
        public string ThumbURL { get; set; }
        
    }
}
