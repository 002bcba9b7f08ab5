using System;
using System.ComponentModel;


namespace WpfControls.Helpers
{
    /// <summary>
    /// This class implements the INotifyPropertyChanged interface, which
    /// provides an event that derived classes can raise each time they
    /// change a property.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        #region Data validation

        /// <summary>
        /// Verifies that a property name exists in this ViewModel.
        /// This method can be called before the property is used, for instance before
        /// calling RaisePropertyChanged. It avoids errors once the code is shipped. 
        /// </summary>
        /// <param name="propertyName">The name of the property to verify.</param>
        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.DebuggerStepThrough]
        public virtual void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real, 
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                // Because of the Conditional attribute, calls to this method are removed from
                // non-DEBUG builds, so release builds never check names.
                string msg = "Invalid property name: " + propertyName;

                // ThrowOnInvalidPropertyName has a private setter and defaults to false. Unless a
                // subclass overrides it, an invalid name is only detected, never reported.
                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown
        /// when an invalid property name is passed to the VerifyPropertyName method.
        /// The default value is false, but subclasses used by unit tests might
        /// override this property's getter to return true.
        /// </summary>
        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }

        #endregion // Data validation

        /// <summary>
        /// Routes through OnPropertyChanged so that subclass overrides of it still run.
        /// </summary>
        public virtual void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Runs before any handler sees the name, so with throwing enabled a bad name raises no
            // event.
            this.VerifyPropertyName(propertyName);

            // Copying the delegate to a local keeps the null check and the call on the same
            // instance, even if a handler unsubscribes on another thread in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion // INotifyPropertyChanged Members

    }


}
