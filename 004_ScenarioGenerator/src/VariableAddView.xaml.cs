/*
 * Dialog content for creating a new variable. The user picks a type and a name, the name is
 * checked against ExistNames, and OK builds the matching Variable into SelectedVariable_ before
 * closing with DialogResult true. The control must be the direct content of a Window, since both
 * buttons cast Parent to Window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ScenarioGenerator
{
    /// <summary>
    /// VariableAddView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class VariableAddView : UserControl
    {
        public static double Width_ = 270;
        public static double Height_ = 145;
        public Variable SelectedVariable_ { get; private set; }
        /// <param name="existNames">판단할 기존 Variable이름 리스트</param>
        public VariableAddView(List<string> existNames = null)
        {
            InitializeComponent();
            // Index 0 is selected before the handler is attached, so the initial selection does
            // not rewrite the name.
            typeCb_.SelectedIndex = 0;
            typeCb_.SelectionChanged += typeCb__SelectionChanged;

            // A null list is replaced by an empty one, so later name checks never receive null.
            if (existNames == null)
                ExistNames = new List<string>();
            else
                ExistNames = existNames;

            // The first suggested name is derived from "Value" through
            // NameDuplicationCheck.NewName.
            nameTb_.Text = NameDuplicationCheck.NewName(ExistNames, "Value");
        }
        // ViewModel
        public List<string> ExistNames
        {
            get;
            set;
        }

        private void selectVariable() // 객체만 선언하고 멤버 변수에 대한 값 입력은 없음
        {
            string type = typeCb_.Text;
            string name = nameTb_.Text;

            // The combo text must match exactly; any other text, including an empty one, creates a
            // ValueVariable.
            if (type == "Value")
                SelectedVariable_ = new ValueVariable() { Name_ = name };
            else if (type == "YieldCurve")
                SelectedVariable_ = new YieldCurveVariable() { Name_ = name };
            else if (type == "VolCurve")
                SelectedVariable_ = new VolCurveVariable() { Name_ = name };
            else
                SelectedVariable_ = new ValueVariable() { Name_ = name };
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedVariable_ is set before DialogResult, so a caller sees it once ShowDialog
            // returns true. Cancel leaves it unset.
            selectVariable();

            ((Window)this.Parent).DialogResult = true;
            ((Window)this.Parent).Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            ((Window)this.Parent).DialogResult = false;
            ((Window)this.Parent).Close();
        }

        private void typeCb__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string selectedType = typeCb_.SelectedItem.ToString();

            // Each type change replaces the typed name with a new suggestion derived from the
            // type.
            nameTb_.Text = NameDuplicationCheck.NewName(ExistNames, selectedType);
        }

        private void nameTb__TextChanged(object sender, TextChangedEventArgs e)
        {
            // When NameContain reports the name as taken, the message is shown and OK is disabled,
            // so OK can only run with a name that passed this check.
            if (NameDuplicationCheck.NameContain(ExistNames, nameTb_.Text))
            {
                messageLb_.Visibility = Visibility.Visible;
                okBtn_.IsEnabled = false;
                nameTb_.BorderBrush = Brushes.Red;
            }
            else
            {
                messageLb_.Visibility = Visibility.Collapsed;
                okBtn_.IsEnabled = true;
                nameTb_.BorderBrush = Brushes.Black;
            }
        }
    }
}
