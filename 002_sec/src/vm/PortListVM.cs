using System.Collections.ObjectModel;
using Eltima;
using sec.model;

namespace sec.vm
{
	/// <summary>
	/// The items of the port list: a category per mode, holding a port per connection.
	/// </summary>
	public static class PortListVM
	{
		/// <summary>
		/// Selection and expansion, bound both ways to the tree's items; PropertyChanged.Fody adds
		/// the notifications.
		/// </summary>
		public abstract class Item : PropertyObservable, IPortListItem
		{
			public bool IsSelected { get; set; }
			public bool IsExpanded { get; set; } = true;
		}

		public class Category : Item
		{
			public string Mode { get; set; }
			public ObservableCollection<Port> Ports { get; } = new ObservableCollection<Port>();
		}

		public class Port : Item
		{
			public Port(Connection model)
			{
				Model = model;
				InfoVM = new InfoVM(model);
			}

			public Connection Model { get; }
			public InfoVM InfoVM { get; }
		}
	}
}
