/*
 * Code-behind for the per-topographer editor; its bindings name TopographerViewModel properties
 * and it holds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Usercontrol to display the selected topographer information
    /// </summary>
    public partial class TopographerView : UserControl
    {
        public TopographerView()
        {
            InitializeComponent();
        }
    }
}
