/*
 * Shows a dialog control where the user picks a process model from category lists, names it, and
 * confirms or cancels. The owner must call setViewModel after construction to bind the categories
 * and name. List selection and name validation errors switch the Add button on and off. On
 * confirm, the chosen model is renamed and stored in SelectedProcessModel_ for the caller, and the
 * parent Window is closed with a DialogResult.
 */
#region using ディレクティブ

using System;
using System.Windows.Controls;
using System.Windows;

#endregion

namespace ScenarioGenerator
{
    /// <summary>
    /// ProcessModelAddView.xaml の相互作用ロジック
    /// </summary>
    public partial class ProcessModelAddView : UserControl
    {
        public ProcessModelAddViewModel ViewModel_ { get; set; }

        public ProcessModel SelectedProcessModel_;
        public ProcessModel.Template SelectedTemplate_;

        public static int WindowWidth_ = 800;
        public static int WindowHeight_ = 500;

        public ProcessModelAddView()
        {
            InitializeComponent();
            // Add stays disabled until a category selection change or a cleared validation error
            // enables it.
            addBtn_.IsEnabled = false;
        }

        public void setViewModel(ProcessModelAddViewModel vm)
        {
            ViewModel_ = vm;
            this.DataContext = ViewModel_;
            processTypeListView_.ItemsSource = ViewModel_.Categories_;
            // Choosing the first category gives the dialog an initial selection without a user
            // click.
            processTypeListView_.SelectedIndex = 0;
        }

        private void processTypeTreeView__Loaded(object sender, RoutedEventArgs e)
        {
            processModelListView_.SelectedIndex = 0;
        }
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is cast with as, so pm is null if no model is selected.
            ProcessModel pm = processModelListView_.SelectedItem as ProcessModel;
            pm.Name_ = nameTb_.Text;
            // The caller reads SelectedProcessModel_ after the dialog returns true.
            SelectedProcessModel_ = pm;
            (this.Parent as Window).DialogResult = true;
            (this.Parent as Window).Close();
           
        }

       
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            (this.Parent as Window).DialogResult = false;
            (this.Parent as Window).Close();
        }

        private void processTypeListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A category change re-enables Add and resets the model list to its first entry.
            addBtn_.IsEnabled = true;
            processModelListView_.SelectedIndex = 0;
        }

        private void nameTb__Error(object sender, ValidationErrorEventArgs e)
        {
            switch (e.Action){
                case ValidationErrorEventAction.Removed:
                    // When one error is removed, Add is re-enabled only if the text box has no
                    // other error left.
                    addBtn_.IsEnabled = !Validation.GetHasError(nameTb_);
                    break;
                case ValidationErrorEventAction.Added:
                    addBtn_.IsEnabled = false;
                break;
            }
        }

        private void processModelListView__SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ProcessModel pm = processModelListView_.SelectedItem as ProcessModel;
            if(pm!=null){
                // The name comes from the view model's Name_, not from the text box text.
                pm.Name_ = ViewModel_.Name_;
                SelectedProcessModel_ = pm;
            }
        }
    }

}
