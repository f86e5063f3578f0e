/*
 * Keeps a list of validation messages for a bound model and reports them through IDataErrorInfo on
 * a single property, HasError. AddError and ClearErrors change the list and reset HasError, which
 * raises a change notification. When the indexer is then asked about "HasError", it joins the
 * messages into ErrorText and returns them. Every other property name reports no error, and Error
 * is always null.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;

namespace ShowManager.Client
{
    /// <summary>
    /// Raise Property Changed for models that need Validation
    /// </summary>
    public class NotifyValidatePropertyBaseClass : NotifyPropertyBaseClass, IDataErrorInfo
    {
        #region IDataErrorInfo

        private bool _hasError;
        /// <summary>
        /// The setter raises a change notification even when the value has not changed, so each
        /// AddError or ClearErrors call refreshes bindings on HasError.
        /// </summary>
        public bool HasError
        {
            get { return _hasError; }
            set
            {
                _hasError = value;
                RaisePropertyChanged(() => HasError);
            }
        }

        private ObservableCollection<string> _errorStrings;

        /// <summary>
        /// Combined collection on error messages for the context object
        /// </summary>
        public ObservableCollection<string> ErrorStrings
        {
            get
            {
                // Created on first read, so the getter never returns null.
                if (_errorStrings == null)
                    _errorStrings = new ObservableCollection<string>();

                return _errorStrings;
            }
        }

        private string _errorText;

        public string ErrorText
        {
            get
            {
                return _errorText;
            }
            set
            {
                _errorText = value;
                RaisePropertyChanged(() => ErrorText);
            }
        }


        public void AddError(string errorString)
        {
            ErrorStrings.Add(errorString);
            // After an Add the count is at least 1, so this always sets true.
            HasError = ErrorStrings.Count > 0;
        }

        public void ClearErrors()
        {
            ErrorStrings.Clear();
            HasError = ErrorStrings.Count > 0;
        }
        public string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Indexer gets error
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                //handle errors
                if (columnName == "HasError")
                {
                    if (this.HasError)
                    {
                        // Reading the indexer also updates ErrorText and raises its notification.
                        // Messages "A" and "B" give "A,B", with no space.
                        ErrorText = String.Join(",", ErrorStrings);
                        return ErrorText;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }
        }
        #endregion
    }
}
