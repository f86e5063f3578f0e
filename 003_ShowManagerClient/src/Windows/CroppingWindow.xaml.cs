/*
 * Hosts a crop tool in a modal window: the image is handed to the tool on construction, and Save
 * or Cancel ends the dialog with true or false.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace ShowManager.Client.Windows
{
    /// <summary>
    /// Interaction logic for CroppingWindow.xaml
    /// </summary>
    public partial class CroppingWindow : Window
    {
        public CroppingWindow()
        {
            this.InitializeComponent();
        }

        public CroppingWindow(BitmapImage bitmapImage)
        {
            this.InitializeComponent();
            // The image must be set after InitializeComponent, which creates CropTool.
            this.CropTool.SetImage(bitmapImage);
            this.Loaded += this.CroppingWindow_Loaded;
        }

        private void CroppingWindow_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Only DialogResult is set here, so the caller reads the cropped result from the crop
        /// tool.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
