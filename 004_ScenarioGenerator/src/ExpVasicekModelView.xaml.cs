/*
 * Shows an ExpVasicek1FModel in a WPF user control and loads saved parameter sets into it.
 * read_model stores the model as the data context of mainGrid_ and swaps each placeholder grid's
 * content for a sub-view built from the model. calibrationGrid_ is only emptied and gets no new
 * content. No parameter change notifications are subscribed here, so nothing is redrawn when a
 * value changes.
 */
using MahApps.Metro.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// ExpVasicekModelView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class ExpVasicekModelView : UserControl
    {
        public ExpVasicek1FModel ViewModel_ { get; set; }

        public ExpVasicekModelView()
        {
            InitializeComponent();
        }

        public void read_model(ExpVasicek1FModel model)
        {
            ViewModel_ = model;

            mainGrid_.DataContext = ViewModel_;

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

            // Cleared but left empty, so no calibration view from an earlier call stays visible.
            calibrationGrid_.Children.Clear();

            additionalCalculationGrid_.Children.Clear();
            additionalCalculationGrid_.Children.Add(model.CalculationViewModel_.view());
        }
        private void ParameterLoadButton_Click(object sender, RoutedEventArgs e)
        {
            var window = new MetroWindow();
            window.Width = 500;
            window.Height = 400;

            var parameter = new ExpVasicekModelParameter();
            var viewMode = new FileUserDataViewModel(parameter);
            viewMode.file_userdatalist_load();

            window.Content = viewMode.view();
            var rlt = window.ShowDialog();

            // Only a true result copies SelectedParameterData_ into the four parameters; a
            // cancelled or closed dialog changes nothing.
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
