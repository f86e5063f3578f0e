/*
 * Base class for objects that tell listeners when a property changes and track whether any change
 * has made them dirty; setters call SetPropertyField, which stores a value only if it differs,
 * raises PropertyChanged and by default sets IsDirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace ShowManager.Client {
	public class NotifyPropertyBaseClass: INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;
		private bool _isDirty;
		public bool IsDirty {
			get { return _isDirty; }
			set {
				_isDirty = value;
				RaisePropertyChanged(() => IsDirty);
			}
		}
		protected void RaisePropertyChanged(string propertyName, bool setDirty = false) {
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			// The name check keeps a change to IsDirty itself from setting IsDirty again.
			if (setDirty && propertyName != "IsDirty")
				IsDirty = true;
		}
		protected void RaisePropertyChanged<T>(Expression<Func<T>> property, bool setDirty = false) {
			// The lambda body must be a plain member access such as () => Name, or this cast
			// throws InvalidCastException.
			var name = ((MemberExpression)property.Body).Member.Name;
			RaisePropertyChanged(name, setDirty);
		}
		protected void SetPropertyField<T>(Expression<Func<T>> property, ref T field, T newValue, bool raiseDirty = true) {
			var name = ((MemberExpression)property.Body).Member.Name;
			SetPropertyField(name, ref field, newValue, raiseDirty);
		}
		protected void SetPropertyField<T>(string propertyName, ref T field, T newValue, bool raiseDirty) {
			// Writing the same value again, such as 5 over 5, leaves the field as it is and raises
			// nothing.
			if (!EqualityComparer<T>.Default.Equals(field, newValue)) {
				field = newValue;
				RaisePropertyChanged(propertyName, raiseDirty);
			}
		}
	}
}
