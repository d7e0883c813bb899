using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using QLNet;
using System.IO;
using System.Windows.Controls;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Controls;
using Xceed.Wpf.AvalonDock.Converters;
using InstrumentMx;
using MahApps.Metro.Controls;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.ComponentModel;


namespace ScenarioGenerator
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Static so that other views can reach the docking manager, output log and main view model
        /// without a window reference.
        /// </summary>
        public static DockingManager DockingManager_ { get; set; }
        public static OutputViewModel OutputViewModel_ = new OutputViewModel();
        public static ScenarioGeneratorViewModel ScenarioGeneratorViewModel_ = new ScenarioGeneratorViewModel();

        /// <summary>
        /// A given file is loaded into the view before DataContext is set to the shared view model.
        /// </summary>
        public MainWindow(System.IO.FileInfo file = null)
        {
            InitializeComponent();

            if (file != null)
            {
                this.scenarioGeneratorView_.scenarioSet_initialize(file);
            }

            this.DataContext = ScenarioGeneratorViewModel_;
           
        }






        #region on startup


        /// <summary>
        /// Shows the modal start dialog. Closing it without a selection, or with a result other
        /// than true, closes this window without the closing handler, so no last-session file is
        /// written.
        /// </summary>
        public void show_initial_dialog()
        {          
            var startPopUpViewModel = new StartPopUpViewModel();
            var f = new MetroWindow();
            f.BorderBrush = StyleVariables.FactoryView.BorderBrush;
            f.BorderThickness = StyleVariables.FactoryView.BorderThickness;
            f.Height = StartPopUpView.Height_;
            f.Width = StartPopUpView.Width_;
            f.ResizeMode = (ResizeMode.NoResize);
            f.Title = "Start";
            f.ShowMaxRestoreButton = false;
            f.ShowMinButton = false;
            f.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            f.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            f.Content = startPopUpViewModel.view();

            WindowPositionHelper.center_position(this, f);
            WindowEffectHelper.popup_effect(this);
            try
            {
                
                bool? result = f.ShowDialog();
                if (startPopUpViewModel.SelectedFileInfo_ == null || result != true)
                {
                    this.Closing -= MetroWindow_Closing;
                    this.Close();
                    return;
                }
                //record Last
                if (startPopUpViewModel.Status_ == StartPopUpViewModel._Status.Last)
                {
                    WindowEffectHelper.popup_effect_clear(this);
                    // Reopening the last session loads without adding to the recent list and
                    // clears ThisFile_, so the set is not tied to a saved path.
                    ScenarioGeneratorViewModel_.OpenFileSetCommand_.load_file_without_record(startPopUpViewModel.SelectedFileInfo_.FileInfo_);
                    ScenarioGeneratorViewModel_.ThisFile_ = null;
                }else
                {
                    WindowEffectHelper.popup_effect_clear(this);
                    ScenarioGeneratorViewModel_.OpenFileSetCommand_.load_file(startPopUpViewModel.SelectedFileInfo_.FileInfo_);
                }
            }
            catch (Exception e)
            {
                // Wrapped so that App.Application_Startup logs it under its file-load branch.
                throw new EditorBuildException(e);
            }
        }

     



        /// <summary>
        /// Returns whether the modal login dialog left a valid user. Closing the dialog counts as
        /// not valid.
        /// </summary>
        public bool show_login_dialog()
        {
            var loginViewModel = new LogInViewModel();
            var f = new MetroWindow();
            f.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            f.Title = "Cyberio Authorization";
            f.BorderBrush = Brushes.SkyBlue;
            f.BorderThickness = new Thickness(1);
            f.Height = 400;
            f.Width = 300;
            f.ResizeMode = ResizeMode.NoResize;
            f.ShowMaxRestoreButton = false;
            f.ShowMinButton = false;
            f.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            f.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            f.Content = loginViewModel.view();
            WindowPositionHelper.center_position(this, f);
            f.ShowDialog();
            return loginViewModel.IsUserValid_;
        }

        //license登録
        public bool show_license_dialog()
        {
            var licenseViewModel = new LicenseViewModel();
            licenseViewModel.check_license_from_savedfile();
            if (licenseViewModel.ResponseResult_ != "success")
            {
                var f = new MetroWindow();
                f.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                f.Title = "Cyberio Authorization";
                f.BorderBrush = Brushes.SkyBlue;
                f.BorderThickness = new Thickness(1);
                f.Height = 400;
                f.Width = 300;
                f.ResizeMode = ResizeMode.NoResize;
                f.ShowMaxRestoreButton = false;
                f.ShowMinButton = false;
                f.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                f.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                f.Content = licenseViewModel.view();
                WindowPositionHelper.center_position(this, f);
                f.ShowDialog();
            }

            if (licenseViewModel.ResponseResult_ != "success")
            {
                return false;

            }
            return true;
        }
        #endregion

        #region code

        private void tagTreeView__SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }
        #endregion

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void generateButton_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// On close the current set of open names is saved to the last-session file for the "Last"
        /// start option. Any failure is swallowed so closing is never blocked.
        /// </summary>
        private void MetroWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                string xens_names = ScenarioGeneratorViewModel_.build_xens();
                System.IO.File.WriteAllText(SystemVariable.LastXensFile_, xens_names);


            }
            catch (Exception)
            {
            }
        }
    }
}
