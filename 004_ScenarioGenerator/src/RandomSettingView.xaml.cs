/*
 * Edits random number settings in a dialog. setViewModel binds the grid to a
 * RandomSettingViewModel and fills the sub-type combo box to suit the generator type. OK or Cancel
 * closes the hosting window with a matching DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    /// <summary>
    /// RandomSettingView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class RandomSettingView : UserControl, ISetViewModel<RandomSettingViewModel>
    {
        public RandomSettingViewModel ViewModel_ { get; set; }
        public RandomSettingView()
        {
            InitializeComponent();
        }

        public void setViewModel(RandomSettingViewModel vm)
        {
            this.ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
            // This call must follow the assignment above, because set_comboBox reads ViewModel_.
            set_comboBox();
        }

        private void set_comboBox()
        {
            // Sobol and Crude each list the values of their own enum and preselect the one
            // converted from the stored RND_SubType_ string; any other type hides the sub-type
            // row.
            if(ViewModel_.RNDType_ == _RandomType.Sobol)
            {
                subTypeCb_.ItemsSource = Enum.GetValues(typeof(_SobolDirectionType));
                subTypeCb_.SelectedItem = ConvertUtil.ToEnum<_SobolDirectionType>(ViewModel_.RND_SubType_);
                return;
            }
            else if(ViewModel_.RNDType_ == _RandomType.Crude)
            {
                subTypeCb_.ItemsSource = Enum.GetValues(typeof(_CrudeRandomSubType));
                subTypeCb_.SelectedItem = ConvertUtil.ToEnum<_CrudeRandomSubType>(ViewModel_.RND_SubType_);
            }
            else
            {
                subTypeGrid_.Visibility = Visibility.Collapsed;
                return;
            }
            
        }

        /// <summary>
        /// As with Cancel, Parent has to be the Window itself for the cast to work.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            
            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }
    }
}
