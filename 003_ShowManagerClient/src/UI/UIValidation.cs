using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ShowManager.Client.UI
{
    /// <summary>
    /// Groups every validation error raised for one control, so each control appears only once in
    /// ControlErrors.
    /// </summary>
    public class ControlError
    {
        private System.Collections.Generic.List<ValidationError> _validationErrors;

        /// <summary>
        /// The error list is created on first access, so the first error can be added here straight
        /// away.
        /// </summary>
        public ControlError(Control control, ValidationError validationError)
        {
            this.Control = control;
            this.ValidationErrors.Add(validationError);
        }

        public Control Control { get; set; }

        /// <summary>
        /// The list is created on first read, so after setting it to null the next read returns a
        /// new empty list.
        /// </summary>
        public System.Collections.Generic.List<ValidationError> ValidationErrors
        {
            get
            {
                if (this._validationErrors == null)
                {
                    this._validationErrors = new System.Collections.Generic.List<ValidationError>();
                }

                return this._validationErrors;
            }
            set
            {
                this._validationErrors = value;
            }
        }
    }

    /// <summary>
    /// An observable collection of control errors that lets you specify whether to remove errors for controls after they are unloaded.
    /// </summary>
    public class ControlErrors : ObservableCollection<ControlError>
    {
        private bool _removeErrorsFromUnloadedControls = false;
        /// <summary>
        /// This is read only when a control's first error is added, so changing it later does not
        /// hook or unhook controls that are already tracked.
        /// </summary>
        public bool RemoveErrorsFromUnloadedControls
        {
            get
            {
                return this._removeErrorsFromUnloadedControls;
            }
            set
            {
                this._removeErrorsFromUnloadedControls = value;
            }
        }

        /// <summary>
        /// This method adds a control error notification and, optionally, hooks the control's Unloaded event.  
        /// The error will be removed if the control is unloaded while the RemoveErrorsFromUnloadedControls property is true.
        /// </summary>
        /// <param name="control">The control associated with the validation error.</param>
        /// <param name="validationError">The validation error.</param>
        public void AddControlError(Control control, ValidationError validationError)
        {
            // check to see if an error entry exists our control
            ControlError controlError = this.Where(x => x.Control == control).FirstOrDefault();
            // The Unloaded hook is attached only here, when the control gets its first entry, so
            // each control is subscribed once.
            if (controlError == null)
            {
                // create a new entry for our control error
                this.Add(new ControlError(control, validationError));

                // only do this if we can remove the control error when the control is unloaded
                if (this._removeErrorsFromUnloadedControls)
                {
                    // if the control entry doesn't exist, we'll want to make sure we unregister the control from receiving errors
                    control.Unloaded += control_Unloaded;
                }
            }
            else
            {
                // look to see if the error already exists for the control
                if (controlError.ValidationErrors.Where(x => x == validationError).FirstOrDefault() == null)
                {
                    // add the error to our existing list
                    controlError.ValidationErrors.Add(validationError);
                }
            }
        }

        /// <summary>
        /// This method removes a control error.
        /// </summary>
        /// <param name="control">The control associated with the validation error.</param>
        /// <param name="validationError">The validation error.</param>
        public void RemoveControlError(Control control, ValidationError validationError)
        {
            // retrive the control error references for the control
            ControlError controlError = this.Where(x => x.Control == control).FirstOrDefault();
            // Errors are matched by reference, so an equal but different ValidationError instance
            // is not removed.
            if (controlError != null)
            {
                // locate the validation error
                ValidationError error = controlError.ValidationErrors.Where(x => x == validationError).FirstOrDefault();
                if (error != null)
                {
                    // remove the error
                    controlError.ValidationErrors.Remove(error);
                }

                // if the control has no reference to any validation errors, we'll remove it
                if (controlError.ValidationErrors.Count == 0)
                {
                    // we'll first remove the error
                    this.Remove(controlError);
                    control.Unloaded -= control_Unloaded;
                }
            }
        }

        /// <summary>
        /// This removes every error the control has, whatever the current
        /// RemoveErrorsFromUnloadedControls setting is.
        /// </summary>
        private void control_Unloaded(object sender, RoutedEventArgs e)
        {
            // get a reference to the control
            Control control = (Control)sender;

            // retrieve any errors for the control
            ControlError controlError = this.Where(x => x.Control == control).FirstOrDefault();
            if (controlError != null)
            {
                // Remove the control error.
                this.Remove(controlError);
            }
            control.Unloaded -= control_Unloaded;
        }
    }
}
