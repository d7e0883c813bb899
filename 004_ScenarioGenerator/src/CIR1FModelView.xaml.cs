/*
 * Shows a CIR1FModel in a WPF user control and lets the user load a saved parameter set into it.
 * read_model must run first. It stores the model, makes it the data context of mainGrid_, fills
 * each placeholder grid with the sub-view built by the matching part of the model, and subscribes
 * to change notifications from the four parameters. After that, any change of Value_ redraws the
 * line graph, and the load button copies the chosen set into those four parameters.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// CIR1FModelView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CIR1FModelView : UserControl
    {
        public CIR1FModel ViewModel_ { get; set; }

        public CIR1FModelView()
        {
            InitializeComponent();

        }

        public void read_model(CIR1FModel model)
        {
            ViewModel_ = model;

            mainGrid_.DataContext = ViewModel_;

            // Each grid is emptied before the new view is added, so calling read_model again
            // replaces the old sub-view instead of stacking a second one beside it.
            infoGrid_.Children.Clear();
            infoGrid_.Children.Add(ViewModel_.info_view());

            r0Grid_.Children.Clear();
            r0Grid_.Children.Add(ViewModel_.R0_.view());

            alphaGrid_.Children.Clear();
            alphaGrid_.Children.Add(ViewModel_.Alpha_.view());

            longtermGrid_.Children.Clear();
            longtermGrid_.Children.Add(ViewModel_.LongTerm_.view());

            sigmaGrid_.Children.Clear();
            sigmaGrid_.Children.Add(ViewModel_.Sigma_.view());

            // One handler serves all four parameters and ignores sender, because a change in any
            // of them means the graph must be redrawn.
            ViewModel_.R0_.PropertyChanged += Value__PropertyChanged;
            ViewModel_.Alpha_.PropertyChanged += Value__PropertyChanged;
            ViewModel_.LongTerm_.PropertyChanged += Value__PropertyChanged;
            ViewModel_.Sigma_.PropertyChanged += Value__PropertyChanged;

            graphGrid_.Children.Clear();
            graphGrid_.Children.Add(ViewModel_.LineGraphViewModel_.view());

            marketConsistentCalibrationGrid_.Children.Clear();
            marketConsistentCalibrationGrid_.Children.Add(ViewModel_.MarketConsistentCalibrationViewModel_.view());

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }

        private void Value__PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value_")
            {
                ViewModel_.LineGraphViewModel_.refresh_graph();
            }
        }

        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            var window = new MetroWindow();
            window.Width = 400;
            window.Height = 400;

            var parameter = new CIR1FModelParameter();
            var viewMode = new FileUserDataViewModel(parameter);
            viewMode.file_userdatalist_load();

            window.Content = viewMode.view();
            var rlt = window.ShowDialog();

            // ShowDialog returns a nullable bool, so only an explicit true applies the selection;
            // false or null leaves the model as it was.
            if (rlt == true)
            {
                ViewModel_.R0_.Value_ = parameter.SelectedParameterData_.R0_;
                ViewModel_.Alpha_.Value_ = parameter.SelectedParameterData_.Alpha_;
                ViewModel_.LongTerm_.Value_ = parameter.SelectedParameterData_.LongTerm_;
                ViewModel_.Sigma_.Value_ = parameter.SelectedParameterData_.Sigma_;
            }
        }
    }
}
