using System.ComponentModel;

namespace Jalrovik.CSharp.Common.Helpers
{
    /// <summary>
    /// Base of the bindable classes: raises PropertyChanged for a property name.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
