/*
 * Base class for bindable models; the generic OnPropertyChanged stores a new value in a field and
 * then raises PropertyChanged with the property name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MsFirmwareUpdater
{
	public class ModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void OnPropertyChanged(string propertyName)
		{
			// Copying the handler to a local first means an unsubscribe on another thread between
			// the check and the call cannot cause a null call.
			PropertyChangedEventHandler propertyChangedEventHandler = this.PropertyChanged;
			if (propertyChangedEventHandler != null)
			{
				propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPropertyChanged<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
		{
			// There is no equality check, so every set raises the event, even when the value is
			// unchanged.
			storage = value;
			this.OnPropertyChanged(propertyName);
		}
	}
}
