/*
 * Builds and runs a modal options dialog for a CAD add-in with three pages: material mapping,
 * custom field mapping and miscellaneous settings. Run stores the add-in name and two string lists
 * in static fields, constructs the dialog and calls Settings.Save after PX.RunDialog returns,
 * unless the dialog was cancelled. The constructor builds all three pages at once, and a tree view
 * swaps which page sits in Panel. Each page edits a local copy of its settings and writes it back
 * to Settings from a Closing or Closed handler on this window, skipping the write when Cancelled
 * is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Dradetor.API.CAD;
using static Dradetor.API.CAD.Addin;
using Dradetor.Controls;

namespace Dradetor.API.WPF {

	using static WPFExtensions;
	using static UIExtensions;

	public class AddinOptionsDlg : PXWindow {
		/// <summary>
		/// The page currently shown in Panel; TreeViewSelectionChanged removes it before adding the
		/// newly chosen page.
		/// </summary>
		private UserControl lastSelectedUserControl = null;
		private UserControl UIMatlMap;
		private UserControl UICustomFldMap;
		private UserControl UIMiscSettings;
		/// <summary>
		/// Set by Run before the dialog is built, because every page reads it for labels and column
		/// headers.
		/// </summary>
		private static string mAddinName;
		
		// keys to the lists
		const string MatlMapKey = "MatlMap";
		const string CustomFldKey = "CustomFldMap";
		const string MiscSettingsKey = "MiscSettings";
		/// <summary>
		/// Filled by Run with the material list under MatlMapKey and the custom property list under
		/// CustomFldKey; the page builders read it by those keys. It is static, so it is shared by
		/// all instances.
		/// </summary>
		static Dictionary<string, List<string>> settingsPair = new() {};

		private AddinOptionsDlg() {
			Init(XLator.XL(Str.AddinOptions), WidthType.FIXED, null);
			// TreeView with all options
			var sp = new StackPanel();

			var tv = new TreeView() {
				BorderThickness = new Thickness(0),
				Background = Brushes.Transparent,
				BorderBrush = Brushes.Transparent,
				FontSize = 14,
			};
			var rootNode = new TreeViewItem {
				Header = XLator.XL(Str.Settings),
				IsExpanded = true,
				FontSize = 15
			};

			// The Tag strings given here must match the case labels in TreeViewSelectionChanged,
			// or selecting the item falls into the default branch.
			var matlMapItem = UIExtensions.AddTreeViewItem(XLator.XL(Str.MaterialMapping), "MaterialMapping");
			// Set before the Selected handler is attached, so the initial selection does not run
			// TreeViewSelectionChanged during construction.
			matlMapItem.IsSelected = true;
			matlMapItem.Selected += TreeViewSelectionChanged;

			var customFieldsItem = UIExtensions.AddTreeViewItem(XLator.XL(Str.CustomFields), "CustomFields");
			customFieldsItem.Selected += TreeViewSelectionChanged;

			var miscSettingsItem = UIExtensions.AddTreeViewItem(XLator.XL(Str.MiscSettings), MiscSettingsKey);
			miscSettingsItem.Selected += TreeViewSelectionChanged;

			// All three pages are built now, not when first selected, so each one registers its
			// close handler and saves its values even if the user never opens it. The ?? fallbacks
			// in TreeViewSelectionChanged then only reuse these instances.
			lastSelectedUserControl = UIMatlMap = MatlMappingUI();
			UICustomFldMap = CustomFieldsUI();
			UIMiscSettings = FudgeToleranceUI();

			rootNode.Items.Add(matlMapItem);
			rootNode.Items.Add(customFieldsItem);
			rootNode.Items.Add(miscSettingsItem);

			tv.Items.Add(rootNode);

			sp.Children.Add(tv);

			Panel.Children.Add(sp);
			Panel.Children.Add(lastSelectedUserControl);
		}

		public static void Run(string addinName, List<string> materialsDB, List<string> customPropsDB) {
			AddinName = addinName;
			// Cleared first so lists from an earlier Run do not remain under either key.
			settingsPair.Clear();
			settingsPair[MatlMapKey] = materialsDB;
			settingsPair[CustomFldKey] = customPropsDB;
			var dlg = new AddinOptionsDlg();
			PX.RunDialog(dlg);
			try {
				// Persists whatever the pages' close handlers wrote into Settings; a cancelled
				// dialog saves nothing.
				if (!dlg.Cancelled) Settings.Save();
			} catch (Exception ex) {
				// A failed save is appended to a text file only when that folder exists; otherwise
				// the exception is dropped silently.
				if (Directory.Exists(@"C:\Temp")) File.AppendAllText(@"C:\Temp\swerrors.txt", ex.Message);
			}
		}

		/// <summary>
		/// Maps the Tag of the selected tree item to one of the cached pages and docks it to the
		/// left of the panel in place of the previous page.
		/// </summary>
		void TreeViewSelectionChanged(object s, RoutedEventArgs e) {
			var tag = (s as TreeViewItem)!.Tag;
			var tagStr = $"{tag}";
			// The old page has to leave Panel first; a UIElement can have only one parent, and
			// this keeps a single page visible.
			Panel.Children.Remove(lastSelectedUserControl);

			lastSelectedUserControl = null;

			switch (tagStr) {
				case "CustomFields":
					lastSelectedUserControl = UICustomFldMap ?? (UICustomFldMap = CustomFieldsUI());
					break;
				case MiscSettingsKey:
					lastSelectedUserControl = UIMiscSettings ?? (UIMiscSettings = FudgeToleranceUI());
					break;
				case "MaterialMapping":
					lastSelectedUserControl = UIMatlMap ?? (UIMatlMap = MatlMappingUI());
					break;
				default:
					// An unknown tag builds a fresh material page instead of reusing UIMatlMap.
					lastSelectedUserControl = MatlMappingUI();
					break;
			}

			Panel.Children.Add(lastSelectedUserControl);
			DockPanel.SetDock(lastSelectedUserControl, Dock.Left);
		}

		static string AddinName {
			get => mAddinName;
			set => mAddinName = value;
		}
		static AppSettings Settings => It.Settings;
		
		/// <summary>
		/// Works on a copy of Settings.MaterialMap, so Map and Unmap only change the local
		/// dictionary. The Closed handler copies it back unless the dialog was cancelled.
		/// </summary>
		internal UserControl MatlMappingUI() {
			// Get the raw materials from both apps
			var cadAddinPXMatlMap = new Dictionary<string, string>(Settings.MaterialMap);

			//Creating the userControl
			UserControl uc = new UserControl() { Margin = new Thickness(0, 5, 0, 0) };

			//Creating the StackPanel
			StackPanel mainStackPanel = new StackPanel() {
				Margin = new Thickness(2, 2, 8, 2)
			};

			StackPanel headerRow = new StackPanel() {
				Margin = new Thickness(2, 5, 2, 2)
			};
			headerRow.AddRowHeader(XLator.XL(Str.MaterialMapping), out TextBlock _);

			StackPanel mapRow1 = new StackPanel() {
				Orientation = Orientation.Horizontal
			};
			ListBox swMat = new ListBox() {
				Width = 250,
				Margin = new Thickness(5),
				Height = 200,
				SelectionMode = SelectionMode.Single
			};
			StackPanel mapRow2 = new StackPanel() {
				Orientation = Orientation.Horizontal
			};
			ListBox pxRawMat = new ListBox() {
				Width = 200,
				Margin = new Thickness(5),
				Height = 200,
				SelectionMode = SelectionMode.Single
			};
			Label lbSWMat = new Label() {
				Margin = new Thickness(2),
				Content = AddinName + " " + XLator.XL(Str.Material),
				FontWeight = FontWeights.Normal,
				FontSize = 17,
				Width = 250,
			};
			Label lbPXMat = new Label() {
				Margin = new Thickness(5, 2, 2, 2),
				Content = XLator.XL(Str.PraxisMaterial),
				FontWeight = FontWeights.Normal,
				FontSize = 17,
				Width = 200,
			};
			mapRow1.Add(lbSWMat).Add(lbPXMat);

			StackPanel searchRow = new StackPanel() {
				Orientation = Orientation.Horizontal
			};
			var cadSearchText = ("Search by " + AddinName + " material").XL();
			PXSearchBox tbSWSearchbar = new PXSearchBox() {
				Width = 250, Height = 23, Margin = new Thickness(5, 2, 2, 2), ToolTip = cadSearchText
			};
			tbSWSearchbar.TextBox.PromptText = cadSearchText;
			tbSWSearchbar.TextBox.TextChanged += (s, e) => {
				var searchStr = tbSWSearchbar.TextBox.Text;
				// A blank search yields an empty filtered list, which the next line replaces with
				// the full material list. For example, "steel" keeps only entries that ContainsIC
				// reports as containing "steel".
				var swMatList = settingsPair[MatlMapKey].Where(m => !searchStr.IsBlank() && m.ContainsIC(searchStr)).ToList();
				swMatList = !searchStr.IsBlank() ? swMatList : settingsPair[MatlMapKey];

				// Clearing ItemsSource before assigning it makes the list rebind even when the
				// same list instance is assigned again, which happens whenever the search is
				// blank.
				swMat.ItemsSource = null;
				swMat.ItemsSource = swMatList;
			};
			// Called before the keys of Material.DradetorMaterialMapping are read; keep this
			// order.
			Material.PXMatlMapping();
			var dradetorMatls = Material.DradetorMaterialMapping.Keys.ToList();
			var pxSearchText = "Search by Praxis material".XL();
			PXSearchBox tbPXSearchbar = new PXSearchBox() {
				Width = 200, Height = 23, Margin = new Thickness(8, 2, 2, 2), ToolTip = pxSearchText
			};
			tbPXSearchbar.TextBox.PromptText = pxSearchText;
			tbPXSearchbar.TextBox.TextChanged += (s, e) => {
				var searchStr = tbPXSearchbar.TextBox.Text;
				var pxMatList = dradetorMatls.Where(m => !searchStr.IsBlank() && m.ContainsIC(searchStr)).ToList();
				pxMatList = !searchStr.IsBlank() ? pxMatList : dradetorMatls;

				pxRawMat.ItemsSource = null;
				pxRawMat.ItemsSource = pxMatList;
			};
			searchRow.Add(tbSWSearchbar).Add(tbPXSearchbar);

			Button mapbtn = UIExtensions.AddButton(XLator.XL(Str.Map));
			Button unmapbtn = UIExtensions.AddButton(XLator.XL(Str.Unmap));
			// Shared by both buttons and told apart by comparing the sender with unmapbtn. Nothing
			// happens without a CAD material selected. Unmap removes that key. Map also needs a
			// Praxis material selected and overwrites any earlier mapping. For example, with
			// "Brass" selected on both sides, the key "Brass" maps to "Brass".
			void MapBtnClick(object sender, RoutedEventArgs e) {
				var btn = sender as Button;
				if (btn == null) return;
				if (swMat.SelectedItem != null) {
					var swKey = $"{swMat.SelectedItem}";
					if (btn == unmapbtn) {
						cadAddinPXMatlMap.Remove(swKey);
					} else {
						if (pxRawMat.SelectedItem != null) {
							cadAddinPXMatlMap[swKey] = $"{pxRawMat.SelectedItem}";
						}
					}
					UpdateDataTable();
				}
			}
			// Init grid
			var table = new DataTable();
			table.Columns.Add($"{AddinName} {Str.Material}".XL(), typeof(string)).ReadOnly = true;
			table.Columns.Add(XLator.XL(Str.PraxisMaterial), typeof(string)).ReadOnly = true;

			//Creating the grid
			var swPXMapList2 = new DataGrid {
				Width = 460,
				Margin = new Thickness(5),
				Height = 180,
				Background = System.Windows.Media.Brushes.WhiteSmoke,
				VerticalScrollBarVisibility = SBAuto,
				HorizontalScrollBarVisibility = SBAuto,
				VerticalGridLinesBrush = System.Windows.Media.Brushes.LightGray,
				HorizontalGridLinesBrush = System.Windows.Media.Brushes.LightGray,
				HorizontalAlignment = HLeft,
				MinColumnWidth = 110,
			};

			// init
			void UpdateDataTable() {
				// Rebuilds every row from the dictionary on each call, so the grid always mirrors
				// cadAddinPXMatlMap in its enumeration order.
				table.Clear();
				foreach (var kvp in cadAddinPXMatlMap) {
					var newRow = table.NewRow();
					newRow[0] = kvp.Key;
					newRow[1] = kvp.Value;
					table.Rows.Add(newRow);
				}
				// Reset to null first so the grid rebinds to a fresh view of the same table.
				swPXMapList2.ItemsSource = null;
				swPXMapList2.ItemsSource = table.AsDataView();
			}

			Label gridHeader = new Label() {
				Margin = new Thickness(2, 2, 2, 2),
				Content = AddinName + " - " + XLator.XL(Str.Mapping),
				FontSize = 17,
			};

			// this gets the material list
			swMat.ItemsSource = settingsPair[MatlMapKey];
			pxRawMat.ItemsSource = dradetorMatls;

			// update the grid after we do all the lists
			UpdateDataTable();
			mapbtn.Click += MapBtnClick;
			unmapbtn.Click += MapBtnClick;

			mapRow2.Add(swMat).Add(pxRawMat);

			StackPanel btnsPanel = new StackPanel() {
				Orientation = Orientation.Vertical
			};
			btnsPanel.Add(mapbtn).Add(unmapbtn);
			mapRow2.Add(btnsPanel);

			mainStackPanel.Add(headerRow).Add(mapRow1).Add(searchRow).Add(mapRow2).Add(gridHeader).Add(swPXMapList2);

			// Selecting a CAD material finds its row in the mapping grid by comparing column 0
			// with EqualsIC. It then selects that row and also selects the mapped Praxis material
			// in the right list. rowCount tracks the index into Items that matches the current
			// ItemsSource entry.
			swMat.SelectionChanged += (s, e) => {
				if (((ListBox)s).SelectedItem == null) return;
				var rowCount = 0;
				foreach (var r in swPXMapList2.ItemsSource) {
					var row = (r as DataRowView)?.Row;
					var swSelectedItem = $"{((ListBox)s).SelectedItem}";
					if (
						$"{row![0]}".EqualsIC(swSelectedItem)
					) {
						swPXMapList2.ScrollIntoView(swPXMapList2.SelectedItem = swPXMapList2.Items[rowCount]);
						// The stored Praxis name is trimmed before it is used as the list
						// selection.
						pxRawMat.ScrollIntoView(pxRawMat.SelectedItem = $"{row![1]}".Trim());
						break;
					}

					rowCount++;
				}
			};

			// Selecting a mapping row selects the matching CAD material in the left list. Any
			// exception thrown here is ignored.
			swPXMapList2.SelectionChanged += (s, e) => {
				try {
					if (((DataGrid)s).SelectedItem == null) return;
					if ((((DataGrid)s).SelectedItem as DataRowView)?.Row is not { } row) return;

					// clear search boxes
					tbSWSearchbar.TextBox.Clear();
					tbPXSearchbar.TextBox.Clear();

					foreach (var sw in swMat.ItemsSource) {
						if (
							$"{row![0]}".EqualsIC($"{sw}")
						) {
							swMat.ScrollIntoView(swMat.SelectedItem = $"{sw}");
							break;
						}
					}
				} catch (Exception) {
				}
			};

			// Writes the edited copy back only when the window closes without being cancelled.
			this.Closed += (s, e) => {
				if (Cancelled) return;
				Settings.MaterialMap = cadAddinPXMatlMap;
			};

			uc.Content = mainStackPanel;
			return uc;
		}

		/// <summary>
		/// Loads Settings.MiscSettings into a spin box, two check boxes and a text box. The values
		/// are validated and written back from the window's Closing event.
		/// </summary>
		internal UserControl FudgeToleranceUI() {
			var settings = Settings.MiscSettings;
			UserControl fudgeUserControl = new UserControl() { Margin = new Thickness(0, 5, 0, 0) };

			StackPanel spMain = new StackPanel() { Margin = new Thickness(2, 2, 8, 2) };

			// add a row to the main panel and return it
			StackPanel newOptionRow() {
				// Each call adds a new left-aligned row to spMain and returns it, so rows appear
				// in call order.
				var sp = new StackPanel() {
					Margin = new Thickness(5, 5, 2, 2),
					IsEnabled = true,
					HorizontalAlignment = HorizontalAlignment.Left
				};
				spMain.Add(sp);
				return sp;
			}

			var spHeaderRow = new StackPanel() { Margin = new Thickness(2, 5, 2, 2) };
			spMain.Add(spHeaderRow);
			spHeaderRow.AddRowHeader(XLator.XL(Str.MiscSettings), out TextBlock _);
			newOptionRow().AddRowSpinBx(XLator.XL(Str.ThicknessFudge) + ": ", out TextBlock _, out PXSpinBox spbx);
			spbx.Value = settings.ThicknessFudge;

			newOptionRow().AddRowCBox(XLator.XL(Str.SaveAllConfigurations), out CheckBox cbx);
			cbx.IsChecked = settings.DoSaveAllPartConfigurations;

			newOptionRow().AddRowCBox(XLator.XL(Str.AppendConfigName), out CheckBox cbx1);
			cbx1.IsChecked = settings.DoAppendConfigName;

			newOptionRow().AddRowTextBx(XLator.XL(Str.ConfigSeparator) + ": ", out TextBlock _, out TextBox tbx1);
			tbx1.Width = 40;
			tbx1.Padding = new Thickness(2);
			// The configuration separator is limited to at most two characters.
			tbx1.MaxLength = 2;
			tbx1.Text = settings.ConfigSeparator;

			// An empty separator is accepted. A non-empty one must pass CADPart.IsFilenameValid,
			// or an error is set on the text box and e.Cancel keeps the window open. Only when no
			// errors remain are all four values copied into settings and assigned back to
			// Settings.MiscSettings.
			void Save(object s, CancelEventArgs e) {
				if (Cancelled) return;
				fudgeUserControl.ClearError();
				if (tbx1.Text.Length > 0 && !CADPart.IsFilenameValid(tbx1.Text)) {
					fudgeUserControl.SetError(tbx1, Str.InvalidFilename);
				}
				if (fudgeUserControl.HasErrors()) {
					e.Cancel = true;
				} else {
					settings.ThicknessFudge = spbx.Value;
					settings.DoSaveAllPartConfigurations = cbx.IsChecked.GetValueOrDefault();
					settings.DoAppendConfigName = cbx1.IsChecked.GetValueOrDefault();
					settings.ConfigSeparator = tbx1.Text;
					Settings.MiscSettings = settings;
				}
			}

			this.Closing += Save;

			fudgeUserControl.Content = spMain;
			return fudgeUserControl;
		}

		/// <summary>
		/// Maps a fixed set of Praxis field names to CAD custom properties. The left list holds
		/// field names and the middle grid holds the properties parsed from
		/// settingsPair[CustomFldKey]. The bottom grid shows the mappings kept in a local copy of
		/// Settings.CustomFields, which the Closed handler writes back unless the dialog was
		/// cancelled.
		/// </summary>
		internal UserControl CustomFieldsUI() {
			// Get the current field mapping
			var cadAddinPXFieldMap = new Dictionary<string, string>(Settings.CustomFields);

			//Creating the userControl
			UserControl uc = new UserControl() { Margin = new Thickness(0, 5, 0, 0) };

			//Creating the StackPanel
			StackPanel mainStackPanel = new StackPanel() {
				Margin = new Thickness(2, 2, 8, 2)
			};

			StackPanel headerRow = new StackPanel() {
				Margin = new Thickness(2, 5, 2, 2)
			};
			headerRow.AddRowHeader(XLator.XL(Str.CustomFieldMapping), out TextBlock _);

			StackPanel mapRow1 = new StackPanel() {
				Orientation = Orientation.Horizontal
			};
			//Creating the listBox
			var dradetorFields = new ListBox() {
				Width = 230,
				Margin = new Thickness(5),
				Height = 200,
				SelectionMode = SelectionMode.Single
			};
			StackPanel mapRow2 = new StackPanel() {
				Orientation = Orientation.Horizontal
			};
			// The Praxis field names are fixed here; ToList gives the ListBox its own copy.
			var someFields = new List<string> { "Material", "Revision", "Customer" };
			dradetorFields.ItemsSource = someFields.ToList();

			Label lbPXMat = new Label() {
				Margin = new Thickness(2),
				Content = XLator.XL(Str.PraxisFields),
				FontWeight = FontWeights.Normal,
				FontSize = 17,
				Width = 230,
			};
			Label lbSWMat = new Label() {
				Margin = new Thickness(5, 2, 2, 2),
				Content = AddinName + " " + XLator.XL(Str.CustomProperties),
				FontWeight = FontWeights.Normal,
				FontSize = 17,
				Width = 230,
			};
			mapRow1.Add(lbPXMat).Add(lbSWMat);

			Button mapbtn = UIExtensions.AddButton(XLator.XL(Str.Map));
			Button unmapbtn = UIExtensions.AddButton(XLator.XL(Str.Unmap));

			//Creating the grid
			var dataGrid = new DataGrid {
				Width = 230,
				Margin = new Thickness(5),
				Height = 200,
				VerticalScrollBarVisibility = SBAuto,
				HorizontalScrollBarVisibility = SBAuto,
				VerticalGridLinesBrush = System.Windows.Media.Brushes.LightGray,
				HorizontalGridLinesBrush = System.Windows.Media.Brushes.LightGray,
				Background = System.Windows.Media.Brushes.WhiteSmoke,
				MinColumnWidth = 110,
			};

			// Property entries are sorted; entries without ':' are skipped. The rest are split on
			// ':' with part 0 ignored, so "X:Revision:B" becomes the row Revision | B.
			void BindGrid() {
				var table1 = new DataTable();
				table1.Columns.Add(XLator.XL(Str.CustomProperties), typeof(string)).ReadOnly = true;
				table1.Columns.Add(XLator.XL(Str.Value), typeof(string)).ReadOnly = true;
				foreach (var prop in settingsPair[CustomFldKey].OrderBy(x => x)) {
					if (!prop.Contains(':')) {
						continue;
					}
					var propArr = prop.Split(':');
					var newRow = table1.NewRow();
					newRow[0] = propArr[1];
					newRow[1] = propArr[2];
					table1.Rows.Add(newRow);
				}

				dataGrid.ItemsSource = null;
				dataGrid.ItemsSource = table1.AsDataView();
			}
			BindGrid();

			Label gridHeader = new Label() {
				Margin = new Thickness(2, 2, 2, 2),
				Content = AddinName + " - " + XLator.XL(Str.FieldMapping),
				FontWeight = FontWeights.Normal,
				FontSize = 17,
			};
			//Creating the grid
			var swPXMapList2 = new DataGrid {
				Width = 470,
				Margin = new Thickness(5),
				Height = 180,
				Background = System.Windows.Media.Brushes.WhiteSmoke,
				HorizontalAlignment = HLeft,
				VerticalScrollBarVisibility = SBAuto,
				HorizontalScrollBarVisibility = SBAuto,
				VerticalGridLinesBrush = System.Windows.Media.Brushes.LightGray,
				HorizontalGridLinesBrush = System.Windows.Media.Brushes.LightGray,
				MinColumnWidth = 110,
			};

			var table = new DataTable();
			table.Columns.Add(XLator.XL(Str.PraxisFields), typeof(string)).ReadOnly = true;
			table.Columns.Add((AddinName + " " + XLator.XL(Str.CustomProperties)), typeof(string)).ReadOnly = true;
			table.Columns.Add(XLator.XL(Str.Logic), typeof(string)).ReadOnly = true;
			// init
			void UpdateDataTable() {
				table.Clear();
				foreach (var kvp in cadAddinPXFieldMap) {
					if (!kvp.Value.Contains(':')) {
						continue;
					}
					var newRow = table.NewRow();
					newRow[0] = kvp.Key;
					var vals = kvp.Value.Split(':');
					newRow[1] = vals[0];
					newRow[2] = vals[1];
					table.Rows.Add(newRow);
				}
				swPXMapList2.ItemsSource = null;
				swPXMapList2.ItemsSource = table.AsDataView();
			}

			// update the grid after we do all the lists
			UpdateDataTable();

			// Tells Map from Unmap by the button's translated Content text. It needs a field
			// selected and a property row whose value column is not empty. Unmap removes an
			// existing key; otherwise the field maps to "property:value" taken from the selected
			// property row. The grid is refreshed even when nothing changed.
			void MapBtnClick(object sender, RoutedEventArgs e) {
				var contentStr = $"{(sender as Button)!.Content}";
				if (dradetorFields.SelectedItem != null && dataGrid.SelectedItem != null) {
					if ((dataGrid.SelectedItem as DataRowView)?.Row is { } g && !string.IsNullOrEmpty($"{g[1]}")) {
						var key = $"{dradetorFields.SelectedItem}";
						if (contentStr.EqualsIC(XLator.XL(Str.Unmap)) && cadAddinPXFieldMap.ContainsKey(key)) {
							cadAddinPXFieldMap.Remove(key);
						} else {
							cadAddinPXFieldMap[key] = $"{g[0]}:{g[1]}";
						}
					}
				}
				UpdateDataTable();
			}
			mapbtn.Click += MapBtnClick;
			unmapbtn.Click += MapBtnClick;


			// when clicking on an item in the left list
			void FieldList_SelectionChanged(object s, SelectionChangedEventArgs e) {
				// Does nothing until both grids are bound and a field is selected.
				if (swPXMapList2.ItemsSource == null || dataGrid.ItemsSource == null) return;
				if (((ListBox)s).SelectedItem == null) return;
				var swSelectedItem = $"{((ListBox)s).SelectedItem}";

				var rowCount = 0;
				var swFieldStr = "";
				DataRow? t;
				// First pass: finds the mapping row for the selected field, selects it and
				// remembers its mapped property name.
				foreach (var r in swPXMapList2.ItemsSource) {
					t = (r as DataRowView)?.Row;
					// first we do a search to transition to the mapping grid
					if (
						$"{t![0]}".EqualsIC(swSelectedItem)
					) {
						var gridObj = swPXMapList2.Items[rowCount];
						swFieldStr = $"{t![1]}";
						swPXMapList2.ScrollIntoView(swPXMapList2.SelectedItem = gridObj);
						break;
					}

					rowCount++;
				}
				// now we look in the other list to scroll to the item
				rowCount = 0;
				// Second pass: selects the property row whose name equals the text before the
				// first space of the remembered name. If no mapping was found, the name is "" and
				// only a row with an empty name can match.
				foreach (var o in dataGrid.ItemsSource) {
					var row = (o as DataRowView)?.Row;
					if (
						$"{row![0]}".EqualsIC(swFieldStr.Split(' ')[0])
					) {
						var gridObj = dataGrid.Items[rowCount];
						dataGrid.ScrollIntoView(dataGrid.SelectedItem = gridObj);
						break;
					}

					rowCount++;
				}
			}

			// Selecting a mapping row selects its Praxis field in the left list. Any exception is
			// ignored.
			void MappingGrid_SelectionChanged(object s, SelectionChangedEventArgs e) {
				try {
					if (((DataGrid)s).SelectedItem == null) return;
					if ((((DataGrid)s).SelectedItem as DataRowView)?.Row is not { } row) return;
					foreach (var sw in dradetorFields.ItemsSource) {
						if (
							$"{row![0]}".EqualsIC($"{sw}")
						) {
							dradetorFields.ScrollIntoView(dradetorFields.SelectedItem = $"{sw}");
							break;
						}
					}
				} catch (Exception) {
				}
			}

			// Selecting a property row selects the first mapping row whose property column equals
			// that property name. Any exception is ignored.
			void PropertyGrid_SelectionChanged(object s, SelectionChangedEventArgs e) {
				try {
					if (((DataGrid)s).SelectedItem == null) return;
					if ((((DataGrid)s).SelectedItem as DataRowView)?.Row is not { } row) return;
					var rowCount = 0;
					var swParam = "";
					foreach (var t1 in swPXMapList2.ItemsSource) {
						var i = (t1 as DataRowView)!.Row;
						if (
							$"{i[1]}".EqualsIC($"{row![0]}")
						) {
							var gridObj = swPXMapList2.Items[rowCount];
							swParam = $"{i[1]}";
							swPXMapList2.ScrollIntoView(swPXMapList2.SelectedItem = gridObj);
							break;
						}

						rowCount++;
					}
				} catch (Exception) {
				}
			}

			// Writes the edited copy back only when the window closes without being cancelled.
			this.Closed += (s, e) => {
				if (Cancelled) return;
				Settings.CustomFields = cadAddinPXFieldMap;
			};

			// These three handlers link the field list, the mapping grid and the property grid, so
			// a selection in one highlights the matching rows in the others.
			dradetorFields.SelectionChanged += FieldList_SelectionChanged;
			swPXMapList2.SelectionChanged += MappingGrid_SelectionChanged;
			dataGrid.SelectionChanged += PropertyGrid_SelectionChanged;

			mapRow2.Add(dradetorFields).Add(dataGrid);

			StackPanel btnsPanel = new StackPanel() {
				Orientation = Orientation.Vertical
			};
			btnsPanel.Add(mapbtn).Add(unmapbtn);
			mapRow2.Children.Add(btnsPanel);

			mainStackPanel.Add(headerRow).Add(mapRow1).Add(mapRow2).Add(gridHeader).Add(swPXMapList2);

			uc.Content = mainStackPanel;
			return uc;
		}
	}
}
