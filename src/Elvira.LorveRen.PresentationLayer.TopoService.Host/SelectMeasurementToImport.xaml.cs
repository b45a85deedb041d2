/*
 * Code-behind for the measurement picker; the import button only closes the window, and the
 * ListView binding keeps the choice in SelectedMeasurement.
 */
using System.Windows;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Interaction logic for SelectMeasurementToImport.xaml
    /// </summary>
    public partial class SelectMeasurementToImport : Window
    {
        public SelectMeasurementToImport()
        {
            InitializeComponent();
        }

        private void BtnImport_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
