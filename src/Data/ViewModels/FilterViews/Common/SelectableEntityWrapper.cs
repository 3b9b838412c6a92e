using System.ComponentModel;
using VALNEVIK.HUxley.RF.Core.ViewModels;
using VALNEVIK.Huxley.RF.API.Core.ViewModels;

/// <summary>
/// Primarily for selection, creates a wrapper for the entity with Selection or other displayed properties
/// </summary>
/// <typeparam name="T">The actual RFDataViewModel derived reference</typeparam>
namespace VALNEVIK.Huxley.RF.Reports.Data.ViewModels.FilterViews.Common
{
    /// <summary>
    /// Raises PropertyChanged only on a real change, so bindings to the selection check box do not
    /// refresh on repeated writes of the same value.
    /// </summary>
    public class SelectableEntityWrapper<T> : INotifyPropertyChanged where T : class, IRFDataModel
    {
        #region Event handling

        /// <summary>
        /// Handle a property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Creates the firePropertyChangedNotification event with the indicated property
        /// name.
        /// </summary>
        /// <param name="name">property name</param>
        private void FirePropertyChangedNotification(string name)
        {
            // Without subscribers the event is null; the check avoids a NullReferenceException
            // before any binding attaches.
            if (this.PropertyChanged!= null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion // Event handling

        private bool _isSelected;
        /// <summary>
        /// Indicates if the entity is selected
        /// </summary>
        public bool EntityIsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Skipping equal values stops two-way bindings from echoing a change back as a new
                // notification.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    // The name must match the property exactly or WPF bindings on EntityIsSelected
                    // never update.
                    FirePropertyChangedNotification("EntityIsSelected");
                }
            }
        }

        private bool _isInactive;
        /// <summary>
        /// Indicates if the entity is inactive
        /// </summary>
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (_isInactive != value)
                {
                    _isInactive = value;
                    // The name must match the property exactly or WPF bindings on IsInactive never
                    // update.
                    FirePropertyChangedNotification("IsInactive");
                }
            }
        }

        /// <summary>
        /// Holds the actual Entity View Model
        /// </summary>
        public T Entity { get; set; }
    }
}
