/*
 * Code-behind for the scenario generator's main view. It takes the shared view model from
 * MainWindow as its data context and tree root, puts the shared output and log views into their
 * grids, and starts an update check in the background. A scenario set comes in one of two ways:
 * from a file, by extension, or from a database dialog that replaces ScenarioInfoList_ and
 * rebuilds the tree's one-item root list. Selecting a tree node opens or reactivates a docking
 * document whose title equals the node's scenario name, looking in docked panes first, then
 * floating windows, and creating a document only when none matches. Ribbon handlers show panes,
 * switch themes, and open modal settings and about windows that dim the main window while they are
 * up.
 */
using MahApps.Metro.Controls;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using Xceed.Wpf.AvalonDock.Themes;

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Automation;
using SD = System.Diagnostics;
using InstrumentMx;
using InsuranceHedge;

using System.Windows.Controls.Primitives;
using System.Windows.Controls.Ribbon;
using System.Windows.Media.Effects;

using System.Xml.Xsl;
using System.Diagnostics;
using Newtonsoft.Json;
using InstrumentMxWpf;

using System.Net.Http;
using System.Net.Http.Headers;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for ScenarioGeneratorView.xaml
    /// </summary>
    public partial class ScenarioGeneratorView : UserControl
    {
        /// <summary>
        /// Not created here: the constructor assigns MainWindow's static instance, so this view and
        /// any other code reading that field share one view model state.
        /// </summary>
        public ScenarioGeneratorViewModel ViewModel_ { get; set; }

        public ScenarioGeneratorView()
        {
            InitializeComponent();

            // The view model is fetched before DataContext and the tree source are set, because
            // both use it. The docking manager is also stored in MainWindow's static field.
            ViewModel_ = MainWindow.ScenarioGeneratorViewModel_;
            MainWindow.DockingManager_ = dockManger_;
            DataContext = ViewModel_;
            // The tree's root is the set; its scenarios follow ScenarioInfoList_ as sets load.
            tagTreeView_.ItemsSource = new List<ScenarioGeneratorViewModel>() { ViewModel_ };

            // One shared OutputViewModel_ supplies both controls, view() for the output grid and
            // log_view() for the log grid.
            outputGrid_.Children.Add(MainWindow.OutputViewModel_.view());
            logGrid_.Children.Add(MainWindow.OutputViewModel_.log_view());

            // check_update is async void and is not awaited, so the constructor returns before the
            // version check ends and the update button may appear later.
            check_update();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Extension matching is exact and case-sensitive, so "scen.XEN" does not match ".xen" and
        /// ends at the failure message.
        /// </summary>
        public void scenarioSet_initialize(FileInfo file)
        {
            //확장자검증.

            if (file.Extension == ".xen")
            {
                scenarioSet_new_fromXenFile(file);

                return;
            }

            if (file.Extension == ".xens")
            {
                scenarioSet_load_fromXensFile(file);
                return;
            }

            MessageBox.Show("file load fail : " + file.Name);
        }

        private void scenarioSet_load_fromXensFile(FileInfo file)
        {
            try
            {
                // Any exception from the set-loading command is shown as its message in a message
                // box and not rethrown to the caller.
                ViewModel_.OpenFileSetCommand_.load_file(file);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        private void scenarioSet_new_fromXenFile(FileInfo file)
        {
            // A single scenario file starts a new set: the placeholder set name is assigned and
            // ThisFile_ is cleared before the scenario is loaded through the scenario command.
            ViewModel_.ScenarioCollectionName_ = "newScenSetID";
            ViewModel_.ThisFile_ = null;
            ViewModel_.OpenFileScenarioCommand_.load_file(file);
        }

        private void default_scenarioSet_initialize()
        {
            LoadViewModel viewModel = new LoadViewModel(ViewModel_);
            // Clearing ItemsSource before assigning a new one-item list makes the tree drop its
            // old item containers and regenerate from the replaced ScenarioInfoList_. The same
            // pattern is used after the New and Load dialogs.
            tagTreeView_.ItemsSource = null;

            ViewModel_.ScenarioCollectionName_ = "newScenSetID";
            ViewModel_.ScenarioInfoList_ = viewModel.get_new_scenarios();

            List<ScenarioGeneratorViewModel> newSource = new List<ScenarioGeneratorViewModel>();
            newSource.Add(ViewModel_);
            tagTreeView_.ItemsSource = newSource;
        }

        private void tagTreeView__SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Only items that implement IView can supply document content; any other selection
            // returns at the null check below and changes nothing.
            IClassify valueFromSelectedItem = tagTreeView_.SelectedItem as IClassify;
            IView ui = tagTreeView_.SelectedItem as IView;

            if (ui == null)
            {
                return;
            }

            // The scenario name is stored as the view model's selection and is also the key for
            // matching document titles. Two nodes with equal names therefore resolve to the same
            // document.
            string displayName = valueFromSelectedItem.ScenName();
            ViewModel_.SelectedScenarioInfoName_ = displayName;

            //docuemnt창 활성화...
            foreach (ILayoutDocumentPane paneItem in inputLayoutDocPaneGroup_.Children)
            {
                // Each document pane is cast to ILayoutContainer so its children can be
                // enumerated. Only LayoutDocument children are compared by title.
                foreach (ILayoutElement element in ((ILayoutContainer)paneItem).Children)
                {
                    LayoutDocument layItem = element as LayoutDocument;
                    if (layItem != null && layItem.Title == displayName)
                    {
                        // An existing document gets fresh content from ui.view() every time its
                        // node is selected, then is activated and selected.
                        layItem.Content = ui.view();
                        layItem.IsActive = true;
                        layItem.IsSelected = true;
                        layItem.ContentId = displayName;
                        layItem.IsEnabled = true;
                        return;
                    }
                }
            }
            // Floating windows are searched only after no docked document matched. A match here
            // gets new content and focus, but its ContentId and IsEnabled are left unchanged.
            foreach (LayoutFloatingWindow paneItem in rootLayout_.FloatingWindows)
            {
                foreach (ILayoutElement element in paneItem.Children)
                {
                    LayoutContent layItem = element as LayoutContent;
                    if (layItem != null && layItem.Title == displayName)
                    {
                        layItem.Content = ui.view();
                        layItem.IsActive = true;
                        layItem.IsSelected = true;
                        return;
                    }
                }
            }

            //layout에 추가
            Section sectionClass = valueFromSelectedItem as Section;
            // Reached only when no open document carries the name, so each Section node gets at
            // most one document through this handler while its title stays matched.
            if (sectionClass != null)
            {
                Binding bindingTitle = new Binding("ScenName_");
                bindingTitle.Source = valueFromSelectedItem;
                var lay = new LayoutDocument
                {
                    Content = ui.view(),
                    IsActive = false,
                    IsSelected = true,
                    CanClose = false
                };
                // The title is bound to ScenName_ rather than copied. A later rename updates the
                // tab, and the title search above then matches the new name.
                BindingOperations.SetBinding(lay, LayoutContent.TitleProperty, bindingTitle);
                lay.IconSource = (Application.Current.TryFindResource("scenario_section_icon") as BitmapImage);

                inputLayoutDocPane_.Children.Add(lay);
                return;
            }

            //scenarioSet 표시
            if (valueFromSelectedItem is ScenarioGeneratorViewModel)
            {
                // The set's root node gets a document with the fixed title "Scens" and the set
                // icon. Like section documents, the user cannot close it.
                var lay = new LayoutDocument
                {
                    Title = "Scens",
                    Content = ui.view(),
                    IconSource = (Application.Current.TryFindResource("scenset_section_icon") as BitmapImage),
                    IsActive = false,
                    IsSelected = true,
                    CanClose = false
                };

                inputLayoutDocPane_.Children.Add(lay);
                return;
            }
        }

        private void deActivateLayoutDoc(String scen_id)
        {
            foreach (ILayoutDocumentPane paneItem in inputLayoutDocPaneGroup_.Children)
            {
                foreach (ILayoutElement element in ((ILayoutContainer)paneItem).Children)
                {
                }
            }
        }

        /// <summary>
        /// The dialog's database data is loaded before it is shown. Only a true dialog result
        /// applies the chosen set: its SCENARIOSET_ID becomes the collection name, its scenarios
        /// become the list, the tree root is rebuilt, and Loaded_ is set.
        /// </summary>
        private void Main_New_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow dialog = new MetroWindow();
            dialog.Width = 400;
            dialog.Height = 400;
            NewScenarioSetView view = new NewScenarioSetView();
            NewScenarioSetViewModel viewModel = new NewScenarioSetViewModel(ViewModel_);
            viewModel.data_load_db();

            view.setViewModel(viewModel);

            dialog.Content = view;

            if (dialog.ShowDialog() == true)
            {
                tagTreeView_.ItemsSource = null;

                ViewModel_.ScenarioCollectionName_ = viewModel.SelectedDAO_.SCENARIOSET_ID;
                ViewModel_.ScenarioInfoList_ = viewModel.get_scenarioList(viewModel.SelectedDAO_);

                List<ScenarioGeneratorViewModel> newSource = new List<ScenarioGeneratorViewModel>();
                newSource.Add(ViewModel_);
                tagTreeView_.ItemsSource = newSource;
                ViewModel_.Loaded_ = true;
            }
        }

        /// <summary>
        /// Same flow as the New handler, with LoadView and LoadViewModel in place of the new-set
        /// dialog types.
        /// </summary>
        private void Main_Load_MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow dialog = new MetroWindow();
            dialog.Width = 400;
            dialog.Height = 400;
            LoadView view = new LoadView();
            LoadViewModel viewModel = new LoadViewModel(ViewModel_);
            viewModel.data_load_db();

            view.setViewModel(viewModel);

            dialog.Content = view;

            if (dialog.ShowDialog() == true)
            {
                tagTreeView_.ItemsSource = null;

                ViewModel_.ScenarioCollectionName_ = viewModel.SelectedDAO_.SCENARIOSET_ID;
                ViewModel_.ScenarioInfoList_ = viewModel.get_scenarioList(viewModel.SelectedDAO_);

                List<ScenarioGeneratorViewModel> newSource = new List<ScenarioGeneratorViewModel>();
                newSource.Add(ViewModel_);
                tagTreeView_.ItemsSource = newSource;
                ViewModel_.Loaded_ = true;
            }
        }

        private void Main_SaveAs_MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Main_Close_MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Brings the input anchorable forward. A hidden or closed anchorable must first be made
        /// visible, because setting IsActive alone does not bring it back into the layout.
        /// </summary>
        private void InputMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // If the anchorable is visible we can just set focus
            if (inputLayout_.IsVisible)
            {
                inputLayout_.IsActive = true;
                return;
            }
            // If the anchorable is hidden or closed it is not visible in the layout tree,
            // so we first make it visible and then set focus.
            inputLayout_.IsVisible = true;
            inputLayout_.IsActive = true;
        }

        /// <summary>
        /// Same show-then-activate sequence as the input pane, applied to the log anchorable.
        /// </summary>
        private void LogMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // If the anchorable is visible we can just set focus
            if (logLayout_.IsVisible)
            {
                logLayout_.IsActive = true;
                return;
            }
            // If the anchorable is hidden or closed it is not visible in the layout tree,
            // so we first make it visible and then set focus.
            logLayout_.IsVisible = true;
            logLayout_.IsActive = true;
        }

        private void ResultMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void PropertiesMenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void OutputMenuItem_Click(object sender, RoutedEventArgs e)
        {
            outputLayout_.IsActive = true;
            // If the anchorable is visible we can just set focus
            if (outputLayout_.IsVisible)
            {
                outputLayout_.IsActive = true;
                return;
            }
            // If the anchorable is hidden or closed it is not visible in the layout tree,
            // so we first make it visible and then set focus.
            outputLayout_.IsVisible = true;
            outputLayout_.IsActive = true;
        }

        private void Run_Execute_MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Run_Stop_MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Run_Result_MenuItem_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The order matters here. The owner window is registered and the settings are initialized
        /// before the result-folder options load from the database, and both load before the view
        /// is built from them. Both are saved only on a true dialog result.
        /// </summary>
        private void OptionMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow dialog = new MetroWindow();
            dialog.ResizeMode = ResizeMode.NoResize;
            dialog.Title = "Setting";

            dialog.BorderBrush = Brushes.SkyBlue;
            dialog.BorderThickness = new Thickness(1);

            dialog.Height = 400;
            dialog.Width = 650;

            // Dims the main window before the modal dialog opens. The effect is cleared after
            // ShowDialog returns, whether the user confirmed or cancelled.
            WindowPositionHelper.center_position(App.Current.MainWindow, dialog);
            WindowEffectHelper.popup_effect(App.Current.MainWindow);
            SettingViewModel.OwnerWindow_ = dialog;
            SettingViewModel settingViewModel = ScenarioGeneratorViewModel.SettingViewModel_;
            settingViewModel.initialize();
            // The result folders are kept in the database, which is connected by now.
            settingViewModel.ResultOptionCategory_.load();
            dialog.Content = settingViewModel.view();

            WindowPositionHelper.center_position(App.Current.MainWindow, dialog);
            if (dialog.ShowDialog() == true)
            {
                settingViewModel.save();
                settingViewModel.ResultOptionCategory_.save();
            }

            WindowEffectHelper.popup_effect_clear(App.Current.MainWindow);
        }

        /// <summary>
        /// The theme is picked by the ribbon button's label, ignoring case through ToUpper. A label
        /// other than blue, dark or light changes nothing.
        /// </summary>
        private void ThemeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            RibbonButton rbButton = sender as RibbonButton;
            string name = rbButton.Label;
            if (name.ToUpper() == "BLUE")
            {
                dockManger_.Theme = new AeroTheme();
                ResourceDictionary dict = new ResourceDictionary();
                dict.Source = new Uri("themestyle/aerostyle.xaml", UriKind.RelativeOrAbsolute);
                // Assigning Resources replaces this control's whole dictionary, so resources from
                // an earlier theme choice are discarded, not merged.
                this.Resources = dict;
            }
            else if (name.ToUpper() == "DARK")
            {
                dockManger_.Theme = new Vs2013DarkTheme();
                ResourceDictionary dict = new ResourceDictionary();
                dict.Source = new Uri("themestyle/darkstyle.xaml", UriKind.RelativeOrAbsolute);
                this.Resources = dict;
            }
            else if (name.ToUpper() == "LIGHT")
            {
                dockManger_.Theme = new Vs2013LightTheme();
                ResourceDictionary dict = new ResourceDictionary();
                dict.Source = new Uri("themestyle/lightstyle.xaml", UriKind.RelativeOrAbsolute);
                this.Resources = dict;
            }
        }

        private void NewProcess_Click(object sender, RoutedEventArgs e)
        {
        }

        private void RemoveProcess_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Walks up visual parents from the clicked element until it reaches a TreeViewItem. It
        /// returns null if the root is reached first, for example when the click is on empty tree
        /// space.
        /// </summary>
        private static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
                source = System.Windows.Media.VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }

        private void tagTreeView__PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Focusing a TreeViewItem selects it, so a right-click changes the selection and runs
            // the selection handler before any context action.
            TreeViewItem treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                treeViewItem.Focus();
                // Marking the event handled stops this right-button press from reaching later
                // handlers. A click outside any item is left unhandled.
                e.Handled = true;
            }
        }

        private void AboutButton_Click(object sender, RoutedEventArgs e)
        {
            MetroWindow dialog = new MetroWindow();
            dialog.Title = "About";
            // The dialog size comes from static values on the about view, and its border style
            // from the shared style variables.
            dialog.Width = ThisAppInfoView.WindowWidth_;
            dialog.Height = ThisAppInfoView.WindowHeight_;

            dialog.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            dialog.BorderThickness = StyleVariables.FactoryView.BorderThickness;

            ThisAppInfoViewModel viewModel = new ThisAppInfoViewModel();

            WindowEffectHelper.popup_effect(App.Current.MainWindow);
            dialog.Content = viewModel.view();

            WindowPositionHelper.center_position(App.Current.MainWindow, dialog);
            dialog.ShowDialog();

            WindowEffectHelper.popup_effect_clear(App.Current.MainWindow);
        }

        private void save_docking_layout()
        {
            //dockManger_ 의 layout을 xml로 config에 저장.
            var layoutSerializer = new XmlLayoutSerializer(dockManger_);
            // The relative path resolves against the process's current working directory, not
            // necessarily the application folder.
            layoutSerializer.Serialize(@".\AvalonDock.Layout.config");
        }

        private void load_docking_layout()
        {
            // Deserialization runs only when a saved layout file exists, so without one the layout
            // declared in XAML stays in place.
            if (System.IO.File.Exists(@".\AvalonDock.Layout.config"))
            {
                var layoutSerializer = new XmlLayoutSerializer(dockManger_);
                layoutSerializer.LayoutSerializationCallback += (s, e) =>
                {
                };
                layoutSerializer.Deserialize(@".\AvalonDock.Layout.config");
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void updateBtn__Click(object sender, RoutedEventArgs e)
        {
            // Hands a fixed web address to Process.Start, which opens it through the shell.
            System.Diagnostics.Process.Start("http://www.vendor.example/xenarix");
        }

        async private void check_update()
        {
            // The version query runs on a thread-pool thread so the UI stays responsive. The code
            // after await resumes on the UI thread, which owns the button and label.
            await System.Threading.Tasks.Task.Run(() =>
            {
                ViewModel_.check_update();
            });

            // The button appears only when the latest version is strictly greater than this
            // build's version; an equal version leaves it hidden.
            if (ViewModel_.LastVersion_ > ThisAppInfoViewModel.ThisVersion_)
            {
                updateBtn_.Visibility = Visibility.Visible;
                updateLb_.Content = ViewModel_.LastVersion_.ToString();
            }
        }
    }
}
