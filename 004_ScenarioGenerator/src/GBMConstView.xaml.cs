/*
 * Hosts the editor for a model with four constant parameters. read_model must run before either
 * button is used, since ViewModel_ stays null until then. It binds the main grid to the view
 * model, puts each part's view into its own grid, and redraws the line graph whenever one of the
 * four parameters changes Value_. The load button opens a dialog listing stored parameter sets.
 * Confirming the dialog copies the chosen set into the parameters, which fires those redraws.
 */
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// GBMConstView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class GBMConstView : UserControl
    {
        public GBMConstViewModel ViewModel_ { get; set; }

        public GBMConstView()
        {
            InitializeComponent();
        }

        public void read_model(GBMConstViewModel model)
        {
            ViewModel_ = model;

            mainGrid_.DataContext   = ViewModel_;

            // Clearing each host grid before adding keeps a single child per grid when read_model
            // is called again.
            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());
        
            x0Grid_.Children.Clear();
            x0Grid_.Children.Add(ViewModel_.X0_.view());

            rfGrid_.Children.Clear();
            rfGrid_.Children.Add(ViewModel_.RF_.view());

            divGrid_.Children.Clear();
            divGrid_.Children.Add(ViewModel_.Dividend_.view());

            sigmaGrid_.Children.Clear();
            sigmaGrid_.Children.Add(ViewModel_.Sigma_.view());

            // These handlers tie every parameter edit, whether typed or loaded, to the graph
            // refresh.
            ViewModel_.X0_.PropertyChanged += Value__PropertyChanged;
            ViewModel_.RF_.PropertyChanged += Value__PropertyChanged;
            ViewModel_.Dividend_.PropertyChanged += Value__PropertyChanged;
            ViewModel_.Sigma_.PropertyChanged += Value__PropertyChanged;

            graphGrid_.Children.Clear();
            graphGrid_.Children.Add(ViewModel_.LineGraphViewModel_.view());

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            var win = new MetroWindow();
            win.Width = 400;
            win.Height = 400;
            var param = new GBMConstModelParameter();

            var vm = new FileUserDataViewModel(param);
            vm.file_userdatalist_load();

            win.Content = vm.view();
            var result = win.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true applies the selection;
            // a cancelled or closed window leaves the parameters unchanged.
            if(result == true)
            {
                ViewModel_.X0_.Value_ = param.SelectedParameterData_.X0_;
                ViewModel_.RF_.Value_ = param.SelectedParameterData_.Rf_;
                ViewModel_.Dividend_.Value_ = param.SelectedParameterData_.Div_;
                ViewModel_.Sigma_.Value_ = param.SelectedParameterData_.Sigma_;
            }

        }

        private void TestGenerateButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel_.test_generate();
        }

        private void Value__PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other property notifications from the parameters are ignored, so only value edits
            // redraw the graph.
            if(e.PropertyName == "Value_")
            {
                ViewModel_.LineGraphViewModel_.refresh_graph();
            }
        }
    }
}
