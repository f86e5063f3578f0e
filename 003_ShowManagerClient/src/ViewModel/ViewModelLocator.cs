/*
 * Points the common ServiceLocator at MvvmLight's SimpleIoc.Default on construction; Cleanup does
 * nothing.
 */
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace ShowManager.Client.ViewModel
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
        }
        public static void Cleanup()
        {
        }
    }
}
