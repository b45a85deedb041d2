/*
 * Modal confirm window. ShouldImport starts false and becomes true only through the confirm
 * button; Cancel or any other way of closing leaves it false.
 */
using System.Windows;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Interaction logic for ConfirmMeasurementImportWindow.xaml
    /// </summary>
    public partial class ConfirmMeasurementImportWindow : Window
    {
        public bool ShouldImport { get; set; }
        
        public ConfirmMeasurementImportWindow()
        {
            InitializeComponent();
            ShouldImport = false;
        }

        private void BtnConfirm_OnClick(object sender, RoutedEventArgs e)
        {
            ShouldImport = true;
            Close();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
