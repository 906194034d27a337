/*
 * Helpers that turn collections and flags into read-only reactive properties for binding, and turn
 * a port's status or type into its display text.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Windows;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using sec.model;
using sec.Properties;

namespace sec.vm
{
	public static class ReactiveExtensions
	{
		/// <summary>
		/// The number of items, updated on every change of the collection.
		/// </summary>
		public static ReadOnlyReactiveProperty<int> ToCountRoRxProp<T>(this ObservableCollection<T> collection) =>
			collection.CollectionChangedAsObservable().Select(_ => collection.Count).ToReadOnlyReactiveProperty(collection.Count);

		/// <summary>
		/// Visible for true, the given visibility for false.
		/// </summary>
		public static ReadOnlyReactiveProperty<Visibility> ToVisibilityRoRxProp(this IObservable<bool> source, Visibility hidden) =>
			source.Select(x => x ? Visibility.Visible : hidden).ToReadOnlyReactiveProperty();

		/// <summary>
		/// Created, Open and Closed each get their own text; any other state, Error included, falls
		/// through to the error text.
		/// </summary>
		public static string GetPortStatusString(this model.status.Port status)
		{
			switch (status.State)
			{
				case model.status.Port.Status.Created: return Resources.Port_Status_Created;
				case model.status.Port.Status.Open: return Resources.Port_Status_Open;
				case model.status.Port.Status.Closed: return Resources.Port_Status_Closed;
				default: return Resources.Port_Status_Error;
			}
		}

		/// <summary>
		/// Virtual and real ports are told apart by IsVirtual alone.
		/// </summary>
		public static string GetPortType(this SerialPort port) =>
			port.IsVirtual ? Resources.Port_Type_Virtual : Resources.Port_Type_Real;
	}
}
