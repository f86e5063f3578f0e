/*
 * Links an event ID to a banner image URL and a site URL.
 */
namespace ShowManager.Blazor.Contracts
{
    public class Banner
    {
       public int EventID { get; set; }
       public string BannerURL { get; set; }
       public string SiteURL { get; set; }
    }
}
