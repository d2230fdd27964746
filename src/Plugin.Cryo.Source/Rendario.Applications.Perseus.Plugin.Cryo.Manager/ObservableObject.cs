/*
 * Base for the plug-in's observable classes: setters go through SetProperty, which raises
 * PropertyChanged only when the value really changes, with the caller's property name supplied by
 * CallerMemberName.
 */
namespace Rendario.Applications.Perseus.Plugin.Cryo.Manager
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Raises PropertyChanged with the name of each property that changes.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Setting Enabled to true twice raises one event; for reference types without an
            // Equals override this compares references.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                this.OnPropertyChanged(propertyName);
            }
        }
    }
}
