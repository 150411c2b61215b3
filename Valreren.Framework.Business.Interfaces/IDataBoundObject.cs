using System;
using System.ComponentModel;

namespace Valreren.Framework.Business.Interfaces
{
	/// <summary>
	/// Defines an interface for objects that want to have Notify.PropertyChanged functionality
	/// and where the change of a property should initiate an update of any database where the
	/// object is stored (if the database should use the object's attributes).
	/// </summary>
	public interface IDataBoundObject : INotifyPropertyChanged,
		System.IDisposable,
		ICloneable
		
	{
		#region INotifyPropertyChanged Members

		/// <summary>
		/// Publish the PropertyChanged event.
		/// </summary>
		/// <param name="propertyName">
		/// The name of the property that has been changed.
		/// </param>
		[IgnoreUpdate]
		void OnPropertyChanged(string propertyName);

		#endregion

		#region INotifyingBeforePropertyChanged Members

		/// <summary>
		/// Publish the BeforePropertyUpdate event.
		/// </summary>
		/// <param name="e">
		/// The EventArgs, including the name of the property that had been changed.
		/// </param>
		[IgnoreUpdate]
		void OnBeforePropertyUpdate(PropertyUpdateEventArgs e);

		/// <summary>
		/// Event published before a property updates (and subscribed to in SqlDataBinder).
		/// </summary>
		event EventHandler<PropertyUpdateEventArgs> BeforePropertyUpdate;
		#endregion

		/// <summary>
		/// Whether or not this object has been bound to in the Sql Data Binder.
		/// if not, then no need to track it obviously.
		/// </summary>
		bool HasBindings { get; }

		/// <summary>
		/// Calling this method will temporarily disable the PropertyChanged interception.  This is
		/// especially useful in a constructor where the other PropertyUpdated methods may need to
		/// interact with the database before they are ready for it to do so.  Use this method to
		/// disable the interception while the object isn't ready, then resume here when yuo are ready.
		/// </summary>
		void SuspendInterception();

		/// <summary>
		/// This method can be called to resume a suspended interception.
		/// </summary>
		void ResumeInterception();

		/// <summary>
		/// Indicate whether or not the PropertyChanged interception is being temporarily suspended
		/// by calling the SuspendInterception method.
		/// </summary>
		bool InterceptionIsSuspended { get; }
	}
}
