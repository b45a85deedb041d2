/*
 * Control panel window whose code only loads its XAML. IClosable declares just Close, which Window
 * already provides, so ControlPanel meets it without extra code.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Elvira.LorveRen.PresentationLayer.TopoService.Configuration;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    ///  Interaction logic for ControlPanel.xaml
    /// </summary>
    public partial class ControlPanel : Window, IClosable
    {
        public ControlPanel()
        {
            InitializeComponent();
        }
    }
}
