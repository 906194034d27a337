/*
 * Serves as the single view model of the main window, mirroring the service's connection list into
 * three port categories and choosing which pane the right side shows. The constructor subscribes
 * to `Control.Instance`, so the connection state, license, service status and collection changes
 * drive the UI flags and the category lists. Selection, editing, search and deletion all pass
 * through `ChangePane`, and the tracked `selected` item decides whether a discard returns to an
 * info pane. `Initialize` must run once the window exists, to name the categories and load the
 * existing connections. Backup stays available while the service is stopped; the other port
 * commands need it running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;
using System.ServiceProcess;
using Eltima;
using sec.panes;
using sec.model;
using sec.service;
using sec.Utils;
using sec.Activator;
using Microsoft.Win32;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

namespace sec.vm
{
	/// <summary>
	/// UI view model.
	/// </summary>
	public class MainWindowVM : PropertyObservable
	{
		/// <summary>
		/// Created when the type is first used, so the constructor's subscriptions to
		/// `Control.Instance` start at that point.
		/// </summary>
		public static readonly MainWindowVM Instance = new MainWindowVM();

		#region port categories
		public Command NewJoinedPortCommand { get; }
		public Command NewSharedPortCommand { get; }
		public Command NewUdpPortCommand { get; }
		public Command NewLocalPortPairCommand { get; }
		public Command SearchCommand { get; }
		public Command ActivateCommand { get; }
		public Command BackupCommand { get; }
		public Command RestoreBackupCommand { get; }
		public Command DeleteAllCommand { get; }
		public Command HideAdCommand { get; }
		public Command HomeCommand { get; }

		/// <summary>
		/// Holds one entry per mode, indexed by `(int)Mode`, so Client, Server and Udp must cast to
		/// 0, 1 and 2; `Initialize` gives them their names.
		/// </summary>
		public ObservableCollection<PortListVM.Category> Categories { get; } = new ObservableCollection<PortListVM.Category>(new List<PortListVM.Category>
		{
			new PortListVM.Category(),
			new PortListVM.Category(),
			new PortListVM.Category(),
		});
		#endregion


		#region observable properties
		LicenseChecker licenseChecker;
		/// <summary>
		/// Totals the items in the three categories and is recomputed on each connection state
		/// change or category count change; it drives the two port list visibilities.
		/// </summary>
		ReadOnlyReactiveProperty<int> portCount;

		bool isServiceStarted;
		/// <summary>
		/// Service is running?
		/// </summary>
		public bool IsServiceStarted
		{
			get
			{
				return isServiceStarted;
			}
			// Also raises `IsServiceStopped`, because that property is derived from this one and
			// has no field of its own.
			private set
			{
				if (isServiceStarted == value) return;
				isServiceStarted = value;
				OnPropertyChanged(nameof(IsServiceStopped));
				OnPropertyChanged(nameof(IsServiceStarted));
			}
		}

		bool isServiceButtonEnabled;
		public bool IsServiceButtonEnabled
		{
			get
			{
				return isServiceButtonEnabled;
			}
			private set
			{
				if (isServiceButtonEnabled == value) return;
				isServiceButtonEnabled = value;
				OnPropertyChanged(nameof(IsServiceButtonEnabled));
			}
		}

		public ReadOnlyReactiveProperty<Visibility> PortListVisibility { get; }
		public ReadOnlyReactiveProperty<Visibility> PortListPlaceholderVisibility { get; }
		public Visibility SDKVisibility => Visibility.Collapsed;
		public Visibility UpdateVisibility => Visibility.Visible;

		Visibility adVisibility = Visibility.Hidden;
		public Visibility AdVisibility {
			get
			{
				return adVisibility;
			}
			private set
			{
				if (adVisibility == value) return;
				adVisibility = value;
				OnPropertyChanged(nameof(AdVisibility));
			}
		}

		bool isUIAllowed = true;
		public bool IsUIAllowed {
			get
			{
				return isUIAllowed;
			}
			// Raises the two derived properties as well, so the alert and the dimming (opacity
			// 0.3) follow the flag.
			private set
			{
				if (isUIAllowed == value) return;
				isUIAllowed = value;
				OnPropertyChanged(nameof(SDKAlertVisibility));
				OnPropertyChanged(nameof(UIOpacity));
				OnPropertyChanged(nameof(IsUIAllowed));
			}
		}

		public Visibility SDKAlertVisibility => IsUIAllowed ? Visibility.Collapsed : Visibility.Visible;
		public bool IsServiceStopped => !IsServiceStarted;
		public double UIOpacity => IsUIAllowed ? 1 : 0.3;
		public string UIDisallowedText => Properties.Resources.OEM_noui_text;
		#endregion

		FrameworkElement activePane = null;
		/// <summary>
		/// A control in right pane, updated when changes.
		/// </summary>
		public FrameworkElement ActivePane
		{
			get { return activePane; }
			private set
			{
				if (Equals(activePane, value)) return;
				activePane = value;
				OnPropertyChanged(nameof(ActivePane));
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		private MainWindowVM()
		{
			var control = Control.Instance;

			// Pushes the current value first, so `OnConnect` runs once during construction and
			// sets the initial service flags.
			control
				.ObserveProperty(c => c.IsConnected, isPushCurrentValueAtFirst: true)
				.Subscribe(OnConnect);

			control
				.ObserveProperty(c => c.License, isPushCurrentValueAtFirst: true)
				.Select(lic => new service.Activator(lic))
				.Subscribe(OnLicenseUpdate);

			// Enables the service button only while the UI is allowed and the service is fully
			// Running or Stopped, so it stays disabled during pending transitions.
			this
				.ObserveProperty(vm => vm.IsUIAllowed, isPushCurrentValueAtFirst: true)
				.CombineLatest(control.ObserveProperty(c => c.Status, isPushCurrentValueAtFirst: true), (allowed, st) => allowed && (st == ServiceControllerStatus.Running || st == ServiceControllerStatus.Stopped))
				.Subscribe(x => IsServiceButtonEnabled = x);

			portCount = control.ObserveProperty(c => c.IsConnected, isPushCurrentValueAtFirst: true).Select(_ => true)
				.CombineLatest(Categories[0].Ports.ToCountRoRxProp(), Categories[1].Ports.ToCountRoRxProp(), Categories[2].Ports.ToCountRoRxProp(),
					(f, a, b, c) => f ? a + b + c : 0)
				.ToReadOnlyReactiveProperty();
			PortListVisibility = portCount.Select(x => x > 0).ToVisibilityRoRxProp(Visibility.Hidden);
			PortListPlaceholderVisibility = portCount.Select(x => x == 0).ToVisibilityRoRxProp(Visibility.Hidden);

			// Changes are marshalled to the UI dispatcher because they edit the bound category
			// lists.
			control
				.Connections
				.CollectionChangedAsObservable()
				.ObserveOn(Reactive.Bindings.UIDispatcherScheduler.Default)
				.Subscribe((changes) =>
				{
					if (changes.Action == NotifyCollectionChangedAction.Reset)
						foreach (var category in Categories)
							category.Ports.Clear();

					// Replace is handled by both branches: the old item is removed and the new one
					// added.
					if (changes.Action == NotifyCollectionChangedAction.Remove || changes.Action == NotifyCollectionChangedAction.Replace)
						foreach (Connection port in changes.OldItems.Cast<Connection>())
							OnDeletePort(port);

					// Skips a model that already has a list item, such as one added by
					// `CreateConnection` before it was saved, so it is not listed twice.
					if (changes.Action == NotifyCollectionChangedAction.Add || changes.Action == NotifyCollectionChangedAction.Replace)
						foreach (Connection port in changes.NewItems.Cast<Connection>())
							if (FindPortForModel(port) == null)
								AddPortConnection(port);
				});

			NewJoinedPortCommand = new Command(
				_ =>
				{
					// Client ports start with a single host, localhost:5000, for the user to edit.
					var port = new Connection { Mode = Mode.Client, };
					port.Net.Hosts.Add(new Host
					{
						Name = "localhost",
						Port = 5000,
					});
					CreateConnection(port);
				},
				RequireStartedService);

			NewSharedPortCommand = new Command(
				(_) =>
				{
					var port = new Connection
					{
						Mode = Mode.Server,
						Net = new Net { Port = GetFreeNetworkPort(Mode.Server), },
					};
					CreateConnection(port);
				},
				RequireStartedService);

			// The UDP port listens on the first free UDP port and also sends to that same port on
			// localhost.
			NewUdpPortCommand = new Command(
				_ =>
				{
					var port_num = GetFreeNetworkPort(Mode.Udp);
					var port = new Connection
					{
						Mode = Mode.Udp,
						Net = new Net { Port = port_num, },
					};
					port.Net.Hosts.Add(new Host
					{
						Name = "localhost",
						Port = port_num,
					});
					CreateConnection(port);
				},
				RequireStartedService);

			NewLocalPortPairCommand = new Command(
				(_) => CreateLocalConnectionsPair(),
				RequireStartedService);

			SearchCommand = new Command(
				(_) => ShowSearchPane(),
				RequireStartedService);

			ActivateCommand = new Command(OnActivate, RequireStartedService);
			// Has no execute check, so a backup can be written while the service is stopped.
			BackupCommand = new Command(Backup, null);
			RestoreBackupCommand = new Command(Restore, RequireStartedService);

			// After the user confirms, the list is cleared at once instead of waiting for
			// collection events, and the pane resets.
			DeleteAllCommand = new Command(
				_ =>
				 {
					 if (!Alert.Confirm(Properties.Resources.DeleteAll_Confirmation, MessageBoxImage.Exclamation)) return;
					 Control.Instance.DeleteAllConnections();
					 foreach (var category in Categories)
						 category.Ports.Clear();
					 ShowDefaultPane();
				 },
				RequireStartedService);

			HideAdCommand = new Command(
				(_) => {
					AdVisibility = Visibility.Hidden;
				},
				null);

			HomeCommand = new Command(
				(_) => ShowDefaultPaneCommandCallback(),
				null);

			// Used as the execute check of every service-dependent command; `OnConnect` asks WPF
			// to requery it when the connection changes.
			bool RequireStartedService(object _) => IsServiceStarted;

			void Backup(object _)
			{
				var dialog = new SaveFileDialog
				{
					FileName = "sec_config",
					AddExtension = true,
					DefaultExt = ".xml",
					Filter = "XML Files (.xml)|*.xml",
				};
				if (dialog.ShowDialog() != true) return;
				control.BackupConnections(dialog.FileName);
			}

			void Restore(object _)
			{
				var dialog = new OpenFileDialog
				{
					FileName = "sec_config",
					AddExtension = true,
					DefaultExt = ".xml",
					Filter = "XML Files (.xml)|*.xml",
				};
				if (dialog.ShowDialog() != true) return;
				control.RestoreConnectionsFromBackup(dialog.FileName);
			}

			void OnActivate(object _)
			{
				var wizard = new WizardWindow(new WizardModel.Register());
				wizard.ShowWizard(Application.Current.MainWindow);
			}
		}

		/// <summary>
		/// Sets the service flag, defers the license check to the dispatcher, refreshes command
		/// states, and falls back to the default pane on disconnect, since other panes need the
		/// service.
		/// </summary>
		void OnConnect(bool connected)
		{
			IsServiceStarted = connected;

			// check for SDK only on service start; reactive properties are not awailable early
			Application.Current.Dispatcher.InvokeAsync(UpdateLicense);
			CommandManager.InvalidateRequerySuggested();

			if (!connected)
				ShowDefaultPane();
		}

		/// <summary>
		/// Update license status.
		/// </summary>
		public void UpdateLicense()
		{
			// A checker exists only while the service runs and the main window is visible.
			bool licenseVisible = IsServiceStarted && Application.Current.MainWindow?.IsVisible == true;

			if (!licenseVisible)
			{
				// Clearing the checker means the next visible start creates a fresh one and checks
				// again.
				licenseChecker = null;
				return;
			}

			// Once created, the checker is not recreated, so repeated calls do no extra checks.
			if (licenseChecker == null)
			{
				licenseChecker = new LicenseChecker();
				licenseChecker.UpdateLicense();
				OnLicenseUpdate(licenseChecker.Activator);
			}
		}

		public void OnLicenseUpdate(Utils.Activator activator)
		{
			// Only ever shows the ad; hiding is left to `HideAdCommand`.
			if (activator.IsDemoKey)
				AdVisibility = Visibility.Visible;
		}

		/// <summary>
		/// Create two local ports, server and client, with random names.
		/// </summary>
		private void CreateLocalConnectionsPair()
		{
			// Shuffles ports 5000–14999 and the free COM ports, so each pair gets a random free
			// server port and two random COM ports.
			var rnd = new Random();

			var port = GetFreeNetworkPort(
				Enumerable.Range(5000, 10000).OrderBy(_ => rnd.Next()),
				Mode.Server);

			// get 2 serial ports
			var comList = GetFreeComPorts().OrderBy(_ => rnd.Next()).Take(2).ToList();

			void AlertPortsExhausted() => Alert.Notify(Properties.Resources.Alert_TooManyLocalPairs, MessageBoxImage.Asterisk);

			// Two distinct free COM ports are needed, one for each end.
			if (comList.Count < 2)
			{
				AlertPortsExhausted();
				return;
			}

			// The server accepts one connection, and the client targets it on localhost at the
			// same port, giving a local COM-to-COM link.
			var server = new Connection
			{
				IsNew = true,
				Mode = Mode.Server,
				Net = new Net { Port = port, },
				Proto = new Proto { MaxConns = Proto.XmlMaxConns.One, },
			};
			// A port counts as virtual when its open mode has the Virtual flag, as recorded by
			// `ListCOMPorts`.
			SetComPort(server, comList[0].Key, comList[0].Value.HasFlag(PortOpenMode.Virtual));

			var client = new Connection
			{
				IsNew = true,
				Mode = Mode.Client,
			};
			client.Net.Hosts.Add(new Host
			{
				Name = "localhost",
				Port = port,
			});
			SetComPort(client, comList[1].Key, comList[1].Value.HasFlag(PortOpenMode.Virtual));

			// save to service control
			string error = Control.Instance.SaveConnection(server) ?? Control.Instance.SaveConnection(client);
			// With `??`, the client is saved only when the server save returns null; the first
			// error is shown.
			if (error != null)
				Alert.Notify(error, MessageBoxImage.Hand);
		}

		private Connection SetComPort(Connection conn, string comPort, bool isVirtual = true)
		{
			conn.Port.ComPort = comPort;
			conn.Port.IsVirtual = isVirtual;
			// The name is the mode prefix followed by the COM name, e.g. the server prefix plus
			// "COM3".
			conn.Name = Mode_GetPrefix.GetPrefix(conn.Mode) + comPort;

			return conn;
		}

		/// <summary>
		/// Create connection, show UI to edit.
		/// </summary>
		/// <param name="conn">Connection with all parameters except com port.</param>
		public void CreateConnection(Connection conn)
		{
			// confirm discarding editor content
			if (activePane is EditPane && !ConfirmEditorDiscard()) return;

			// Used only when no free COM port exists, so the editor still opens and the user must
			// pick a port.
			var invalid = new KeyValuePair<string, PortOpenMode>("COM", PortOpenMode.Virtual);
			var freeCOM = GetFreeComPorts().Concat(new [] { invalid }).First();

			SetComPort(conn, freeCOM.Key, freeCOM.Value.HasFlag(PortOpenMode.Virtual));
			conn.IsNew = true;

			// The item is listed and selected before saving; `DiscardEdit` removes it again if the
			// edit is abandoned, because `IsNew` is set.
			var port = AddPortConnection(conn);
			port.IsSelected = true;
			EditPort(port.Model);
		}

		private IEnumerable<KeyValuePair<string, PortOpenMode>> GetFreeComPorts()
		{
			// The busy set is built once, and the port list is copied before filtering.
			var busy = ListBusyCOMPorts();
			return ListCOMPorts().ToList().Where(x => !busy.Contains(x.Key));
		}

		/// <summary>
		/// Pick the first port from the source that is not used by connections of the given mode.
		/// </summary>
		/// <returns>0 for client mode.</returns>
		private ushort GetFreeNetworkPort(IEnumerable<int> source, Mode mode = Mode.Server)
		{
			// Clients do not listen, so they get 0 and no busy set is built.
			if (mode == Mode.Client) return 0;

			var busy = GetBusyNetworkPorts(mode);

			// from app range
			var port = source
				.First(x => !busy.Contains((ushort)x));

			return (ushort)port;
		}

		public ushort GetFreeNetworkPort(Mode mode) =>
			GetFreeNetworkPort(Enumerable.Range(5000, UInt16.MaxValue), mode);

		public HashSet<ushort> GetBusyNetworkPorts(Connection conn) =>
			GetBusyNetworkPorts(conn.Mode, conn);

		public HashSet<ushort> GetBusyNetworkPorts(Mode mode, Connection conn = null)
		{
			if (mode == Mode.Client)
				return new HashSet<ushort>();
			// Only connections of the same mode compete for a port. The given connection is
			// excluded by reference, so an edited connection does not block its own port.
			return new HashSet<ushort>(Control.Instance.Connections.Where(c => c.Mode == mode && !ReferenceEquals(c, conn)).Select(c => c.Net.Port.Value));
		}

		/// <summary>
		/// Create a listview item.
		/// </summary>
		/// <param name="port">Model.</param>
		private PortListVM.Port AddPortConnection(Connection port)
		{
			var pvm = new PortListVM.Port(port);
			// Adds to the category matching the model's mode.
			Categories[(int)port.Mode].Ports.Add(pvm);
			return pvm;
		}

		public void Initialize()
		{
			// Clearing before loading keeps a repeated call from duplicating items.
			void ResetCategory(PortListVM.Category category, string name) {
				category.Ports.Clear();
				category.Mode = name;
			}

			ResetCategory(Categories[(int)Mode.Client], Properties.Resources.Port_Category_Client);
			ResetCategory(Categories[(int)Mode.Server], Properties.Resources.Port_Category_Server);
			ResetCategory(Categories[(int)Mode.Udp], Properties.Resources.Port_Category_UDP);

			ShowDefaultPane();

			foreach (var conn in Control.Instance.Connections)
				AddPortConnection(conn);

			// Runs after loading, so the license check sees the window state at startup.
			UpdateLicense();
		}

		/// <summary>
		/// Start or stop the service.
		/// </summary>
		public void ToggleSuspend()
		{
			// ask to discard editor; if discarded, nothing is commited to service, so changes are not lost
			if (activePane is EditPane && !ConfirmEditorDiscard()) return;

			// Stops a connected service or starts a stopped one; the default pane follows in
			// either case.
			var control = Control.Instance;
			if (control.IsConnected)
				control.StopService();
			else
				control.StartService();

			ShowDefaultPane();
		}

		/// <summary>
		/// Reset editor to previous state.
		/// </summary>
		private bool ConfirmEditorDiscard()
		{
			// Discarding relies on `selected` pointing at the edited port whenever an edit pane is
			// active.
			if (Alert.Confirm(Properties.Resources.EditorReset_Confirmation, MessageBoxImage.Exclamation))
			{
				DiscardEdit(selected.Model);
				return true;
			}
			else
			{
				return false;
			}
		}

		PortListVM.Port selected;
		IPortListItem selectedItem;
		public void OnSelectionChange(object newSelection)
		{
			if (activePane is EditPane)
			{
				// The edited item is still selected, so the change concerns some other item and
				// the editor stays.
				if (selected.IsSelected)
					return;

				if (!ConfirmEditorDiscard())
				{	// postpone changing current selection, restore selection
					// Reselection is deferred so that the list finishes its own selection change
					// first; setting it immediately would be overridden.
					Application.Current.Dispatcher.InvokeAsync(() =>
					{
						if (selected != null)
							selected.IsSelected = true;
					});
					return;
				}
			}

			selectedItem = newSelection as IPortListItem;
			selected = newSelection as PortListVM.Port;

			// Panes for ports open only while the service runs; otherwise, and for non-port items,
			// the default pane is shown.
			if (IsServiceStarted)
			{
				var port = newSelection as PortListVM.Port;
				if (port != null)
				{
					// A port that has never been saved opens in the editor, while saved ports show
					// their info.
					if (port.Model.IsNew)
						ShowEditPane(port.Model);
					else
						ShowInfoPane(selected.InfoVM);
					return;
				}
			}

			ShowDefaultPane();
		}

		/// <summary>
		/// Ask for confirmation, delete port.
		/// </summary>
		public void DeleteConnection(Connection conn)
		{
			// A null connection gets an empty name in the confirmation text.
			var name = conn?.Name ?? string.Empty;
			var msg = string.Format(Properties.Resources.Delete_Confirmation, name);
			if (!Alert.Confirm(msg, MessageBoxImage.Exclamation)) return;

			// delete model: remove port from list via event later
			Control.Instance.DeleteConnection(conn);
		}

		private void OnDeletePort(Connection port)
		{
			var targetList = Categories[(int)port.Mode].Ports;
			// Does nothing when no item wraps the model, e.g. after `DeleteAllCommand` already
			// cleared the lists.
			var pvm = targetList.FirstOrDefault(p => p.Model == port);
			if (pvm != null)
			{
				targetList.Remove(pvm);
			}
		}

		/// <summary>
		/// Change current control in centrral pane.
		/// </summary>
		private void ChangePane<T>(object dataContext) where T : FrameworkElement, new()
		{
			// The old context is disposed only after the new pane is active, so bindings never see
			// a disposed context.
			var prevContext = ActivePane?.DataContext;

			FrameworkElement pane = new T();
			pane.DataContext = dataContext;

			ActivePane = pane;

			(prevContext as IDisposable)?.Dispose();
		}

		public void ShowInfoPane(InfoVM port) => ChangePane<InfoPane>(port);

		private void ShowEditPane(Connection port) => ChangePane<EditPane>(new EditVM(port));

		/// <summary>
		/// Clears `selected`, which `DiscardEdit` later restores for saved ports.
		/// </summary>
		private void ShowDefaultPane()
		{
			selected = null;
			ChangePane<DefaultPane>(this);
		}

		private void ShowSearchPane()
		{
			// confirm discarding editor content
			if (activePane is EditPane && !ConfirmEditorDiscard())
				return;

			// deselect current item
			if (selectedItem != null)
				selectedItem.IsSelected = false;

			ChangePane<SearchPane>(new SearchVM());
		}

		private void ShowDefaultPaneCommandCallback()
		{
			// confirm discarding editor content
			if (activePane is EditPane && !ConfirmEditorDiscard())
				return;

			// deselect current item
			if (selectedItem != null)
				selectedItem.IsSelected = false;

			ShowDefaultPane();
		}

		public void EditPort(Connection port) => ShowEditPane(port);

		/// <summary>
		/// Toggle port state.
		/// </summary>
		public void TogglePause(Connection port)
		{
			var control = Control.Instance;
			if (port.IsPaused)
				control.StartConnection(port);
			else
				control.StopConnection(port);
		}


		/// <summary>
		/// List virtual and physical serial ports in system.
		/// </summary>
		/// <returns>Name: is virtual.</returns>
		public Dictionary<string, PortOpenMode> ListCOMPorts()
		{
			// COM1 to COM99 are assumed virtual; ports the service reports replace those entries,
			// marked Real, plus Virtual when the second value is true. Names compare
			// case-insensitively.
			var virt = comPortsRange.ToDictionary(x => x, x => PortOpenMode.Virtual, StringComparer.InvariantCultureIgnoreCase);
			// Example: if the service reports ("COM5", false), COM5 becomes Real only and is
			// treated as non-virtual; with true it becomes Real and Virtual.
			foreach (var pair in Control.Instance.GetPorts())
				virt[pair.Item1] = pair.Item2 ? PortOpenMode.Real | PortOpenMode.Virtual : PortOpenMode.Real;
			return virt;
		}

		/// <summary>
		/// Holds COM1 through COM99, the assumed virtual ports.
		/// </summary>
		private static readonly List<string> comPortsRange = Enumerable.Range(1, 99).Select(x => "COM" + x).ToList();
		/// <summary>
		/// Allows letters, digits, hyphen and underscore.
		/// </summary>
		public static HashSet<char> ValidChars = new HashSet<char>(new[] { '-', '_' }.Concat(CharRange('A', 'Z')).Concat(CharRange('a', 'z')).Concat(CharRange('0', '9')));

		/// <summary>
		/// Char range char a to char z
		/// </summary>
		/// <see href="https://stackoverflow.com/questions/1011077/enumerating-a-range-of-characters-in-c-sharp"/>
		private static IEnumerable<char> CharRange(char first, char last) => Enumerable.Range(first, last - first + 1).Select(c => (char)c);
		/// <summary>
		/// Example: "COM 1" has a space, so this returns true; an empty name returns false.
		/// </summary>
		public static bool HasInvalidChars(string portName) => !portName.All(ValidChars.Contains);

		/// <summary>
		/// Leaves `current` out, so a connection being edited may keep its own COM port.
		/// </summary>
		public HashSet<string> ListBusyCOMPorts(string current = null) => new HashSet<string>(Control.Instance.Connections.Select(c => c.Port.ComPort).Where(p => p != current));

		private PortListVM.Port FindPortForModel(Connection model) => Categories[(int)model.Mode].Ports.FirstOrDefault(p => p.Model == model);

		public void DiscardEdit()
		{
			// Runs the model discard only from the editor, then deselects and returns to the
			// default pane.
			if (activePane is EditPane)
				DiscardEdit(selected.Model);

			if (selectedItem != null)
				selectedItem.IsSelected = false;

			ShowDefaultPane();
		}

		/// <summary>
		/// Discard all changes, reset UI pane.
		/// </summary>
		public void DiscardEditPort(EditVM vm) => DiscardEdit(vm.Model);

		/// <summary>
		/// Discard all changes, reset UI pane.
		/// </summary>
		public void DiscardEdit(Connection port)
		{
			// The default pane is shown first, which also clears selected; a saved port, still
			// selected in the list, gets it back with its info pane.
			ShowDefaultPane();

			var targetList = Categories[(int)port.Mode].Ports;
			// `SingleOrDefault` throws if two items wrap the same model.
			var editedPort = targetList.SingleOrDefault(p => p.Model == port);
			if (editedPort != null)
			{
				// A new port exists only in the list, so discarding removes it. A saved port gets
				// its selection and info pane back.
				if (port.IsNew)
				{
					targetList.Remove(editedPort);
				}
				else
				{
					selected = editedPort;
					ShowInfoPane(editedPort.InfoVM);
				}
			}
		}

		/// <summary>
		/// Commit changes and save configuration of port, update UI.
		/// </summary>
		public void CommitEditPort(EditVM vm, string oldName)
		{
			var control = Control.Instance;

			// `oldName` lets the service match a renamed connection. On error the editor stays
			// open, so no edits are lost.
			var error = control.SaveConnection(vm.Model, oldName);
			if (error != null) {
				Alert.Notify(error, MessageBoxImage.Hand);
				return;
			}

			var p = FindPortForModel(vm.Model);
			// On success, the editor is replaced by the info pane of the listed item.
			if (p != null)
				ShowInfoPane(p.InfoVM);
		}

		public string Language
		{
			get
			{
				// Returns the culture name when it is one of the four listed; any other culture,
				// or none, falls back to "en-US".
				var code = Properties.Resources.Culture?.Name;
				switch (code)
				{
				case "en-US":
				case "de-DE":
				case "fr-FR":
				case "es-ES":
					return code;
				default:
					return "en-US";
				}
			}
		}

		/// <summary>
		/// License updater bound to the main window.
		/// </summary>
		private class LicenseChecker : LicenseUpdater
		{
			public override Utils.Activator Activator { get; } = new service.Activator();

			public LicenseChecker() : base(Application.Current.MainWindow)
			{
			}

			public override void OpenChangeHidUrl() => Url.Open(Url.CHANGE_HID);

			public override void OpenPurchaseUrl() => Url.Open(Url.PURCHASE);

			protected override IWizardWindow CreateWizardWindow(WizardModel model) => new WizardWindow(model);
		}
	}
}
