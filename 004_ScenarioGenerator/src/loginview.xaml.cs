/*
 * Runs the login and registration tabs for a LogInViewModel, and read_vm has to be called first so
 * the handlers and the mainGrid_ bindings have a view model. Both actions pass the password boxes
 * to the view model and compare its reply with "success". A successful login closes the parent
 * window with DialogResult true, a successful registration switches to the login tab, and any
 * other reply is shown in that tab's message label. Unloading calls store_user.
 */
using InstrumentMxWpf;
using Microsoft.Win32;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace ScenarioGenerator
{
    /// <summary>
    /// loginview.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LogInView : UserControl
    {
        public LogInViewModel ViewModel_ { get; set; }
        public LogInView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Every handler below uses ViewModel_, so this must run before any click.
        /// </summary>
        public void read_vm(LogInViewModel vm)
        {
            ViewModel_ = vm;
            mainGrid_.DataContext = ViewModel_;
        }

        private void Login_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            set_login_waiting();

            ViewModel_.check_user(loginPwBox_.Password);

            // Parent is cast to Window, so this control must be the window's direct content.
            if (ViewModel_.ResponseResult_ == "success")
            {
                ((Window)Parent).DialogResult = true;
                ((Window)Parent).Close();
                return;
            }
            
            loginMessageLb_.Content = ViewModel_.ResponseResult_;
        }
        private void Submit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Result blocks until the registration task yields its reply string.
            string result = ViewModel_.regist_user(
                registPwBox_.Password, 
                registRepeatPwBox_.Password
                ).Result;
            if (result== "success")
            {
                loginTabItem_.IsSelected = true;
                return;
            }
            registMessageLb_.Content = result;
        }

        private void set_login_waiting()
        {
            loginMessageLb_.Content = "now login.....";
        }
        private void set_login_available()
        {
        }


        private void CheckButton_Click(object sender, RoutedEventArgs e)
        {
            registMessageLb_.Content = "verify code request is sent...";
            // The label is passed in so the view model can write the verify-code outcome itself.
            ViewModel_.Run(registMessageLb_);
        }
        private async void Run()
        {
            await LongCalc2(10);
        }
        /// <summary>
        /// Adds 0 through times-1 with a 500 ms pause each step, so times = 10 returns 45 after
        /// about five seconds.
        /// </summary>
        private async Task<int> LongCalc2(int times)
        {
            int total = 0;
            for (int i = 0; i < times; i++)
            {
                total += i;
                await Task.Delay(500);
            }
            return total;
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel_.store_user();
        }

    }
}
