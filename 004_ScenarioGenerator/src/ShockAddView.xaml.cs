 /*
  * Dialog content for choosing a process shock from a tree and naming it. setViewModel must run
  * before use, because it sets the DataContext and fills the tree. Picking a node or pressing Add
  * copies the view model's Name_ onto the chosen ProcessShock, and SelectedShock_ carries it out
  * to the caller. Add starts disabled and follows the name box's validation state. Both buttons
  * set DialogResult and close, which needs the control's Parent to be a Window.
  */
 using System;
 using System.Windows;
 using System.Windows.Controls;
 
 namespace ScenarioGenerator
 {
     /// <summary>
     /// ShockAddView.xaml에 대한 상호 작용 논리
     /// </summary>
     public partial class ShockAddView : UserControl
     {
         /// <summary>
         /// Read by the caller after the dialog closes; it stays null if no tree node is a
         /// ProcessShock.
         /// </summary>
         public ProcessShock SelectedShock_;
         public ShockAddViewModel ViewModel_ { get; set; }
 
         public ShockAddView()
         {
             InitializeComponent();
             // Stays disabled until nameTb__Error reports that the name's validation error is
             // gone.
             addBtn_.IsEnabled = false;
         }
 
         public void setViewModel(ShockAddViewModel vm)
         {
             ViewModel_ = vm;
             DataContext = ViewModel_;
 
             shockTypeTreeView_.ItemsSource = ViewModel_.ProcessShockList_;
         }
 
         private void shockTypeTreeView__SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
         {
             ProcessShock selectedValue = shockTypeTreeView_.SelectedItem as ProcessShock;
             if (selectedValue != null)
             {
                 // The typed name is copied when a node is picked as well as on Add, so the shock
                 // holds the name entered at that moment.
                 selectedValue.Name_ = ViewModel_.Name_;
                 SelectedShock_ = selectedValue;
             }
         }
 
         private void AddButton_Click(object sender, RoutedEventArgs e)
         {
             // The tree is read again at click time. If no ProcessShock is selected, the dialog
             // still closes with DialogResult true and SelectedShock_ is null.
             SelectedShock_ = shockTypeTreeView_.SelectedItem as ProcessShock;
             if (SelectedShock_ != null)
             {
                 SelectedShock_.Name_ = ViewModel_.Name_;
             }
             ((Window)(Parent)).DialogResult = true;
             ((Window)(Parent)).Close();
         }
 
         private void CancelButton_Click(object sender, RoutedEventArgs e)
         {
             ((Window)(Parent)).DialogResult = false;
             ((Window)(Parent)).Close();
         }
 
         private void nameTb__Error(object sender, ValidationErrorEventArgs e)
         {
             // Any action other than Added, i.e. an error removed, re-enables Add unless another
             // error remains.
             if (e.Action == ValidationErrorEventAction.Added)
             {
                 // Any newly added validation error, such as an empty or duplicated name, blocks
                 // Add.
                 addBtn_.IsEnabled = false;
             }
             else
             {
                 addBtn_.IsEnabled = !Validation.GetHasError(nameTb_);
             }
         }
 
         private void shockDataGrid__SelectionChanged(object sender, SelectionChangedEventArgs e)
         {
 
         }



    }
}
