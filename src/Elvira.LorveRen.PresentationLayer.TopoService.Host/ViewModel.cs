/*
 * Base for bindable view models; NotifyPropertyChanged raises PropertyChanged with the given name
 * and does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace Elvira.LorveRen.PresentationLayer.TopoService.Host
{
    /// <summary>
    /// Base model for all viewmodels.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
