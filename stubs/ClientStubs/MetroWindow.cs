// Stand-in for MahApps.Metro (not served here): only the window class the client derives from,
// mapped to the MahApps XAML namespace.
using System.Windows;

[assembly: System.Windows.Markup.XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// A plain WPF window in place of the Metro-styled one.
    /// </summary>
    public class MetroWindow : Window
    {
    }
}
