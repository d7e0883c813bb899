/*
 * Login control for the license dialog. setViewModel binds the view model and copies its email and
 * key into the text boxes. A left click or Enter starts execute_login, which copies the text back,
 * validates it and runs check_license on a worker thread. When ResponseResult_ is "success", it
 * closes the host window with DialogResult true; otherwise it fades in the result message.
 * Attempts are counted in RequestCount_, which this class only resets in its constructor.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using MxWebHelper;

namespace ScenarioGenerator
{
    /// <summary>
    /// LicenseView.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class LicenseView : UserControl, ISetViewModel<LicenseViewModel>
    {
        public LicenseViewModel ViewModel_ { get; set; }

        /// <summary>
        /// The count goes up before validation, so attempts with invalid input also count toward
        /// the limit.
        /// </summary>
        public long RequestCount_;
        public readonly long RequestLimit_ = 10;
        public LicenseView()
        {
            InitializeComponent();
            RequestCount_ = 0;
        }

        public void setViewModel(LicenseViewModel vm)
        {
            ViewModel_ = vm;            
            mainGrid_.DataContext = ViewModel_;

            emailTb_.Text = ViewModel_.EmailAddress_;
            licenseTb_.Text = ViewModel_.LicenseKey_;

            status_animation();
            
        }

        private void Login_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            execute_login();
        }

        private async void execute_login()
        {
            Thread.Sleep(10);
            // The check uses "greater than", so counts 0 through 10 pass. Eleven attempts run; on
            // the twelfth the count is 11 and the login is blocked.
            if (RequestCount_ > RequestLimit_)
            {
                ViewModel_.ResponseResult_ = "too many fail - login is blocked";
                status_animation();
                return;
            }

            RequestCount_++;
            // The typed text is copied into the view model first, so check_input_valid and
            // check_license see what the user entered.
            ViewModel_.EmailAddress_ = emailTb_.Text;
            ViewModel_.LicenseKey_ = licenseTb_.Text;

            bool checkValext = ViewModel_.check_input_valid();
            
            if (checkValext)
            {
                // check_license runs off the UI thread, and the await resumes on the UI thread, so
                // the code below can safely touch Parent and the label.
                await Task.Run(() => db());
            }
            

            if (ViewModel_.ResponseResult_ == "success")
            {
                (Parent as Window).DialogResult = true;
                (Parent as Window).Close();
            }
            else
            {
                status_animation();
            }

            
        }

        private void status_animation()
        {
            // Fades the label from fully visible to invisible over three seconds. Each call
            // replaces the running animation, which restarts the fade.
            DoubleAnimation messageOut = new DoubleAnimation();
            messageOut.From = 1.0;
            messageOut.To = 0.0;
            messageOut.Duration = new Duration(TimeSpan.FromSeconds(3));

            loginMessageLb_.Content = ViewModel_.ResponseResult_;
            loginMessageLb_.BeginAnimation(Label.OpacityProperty, messageOut);     
        }

        private void Tile_Click(object sender, RoutedEventArgs e)
        {
        }

        private void savelicenceCb__Checked(object sender, RoutedEventArgs e)
        {
            // Overwrites license.json with the view model's current values through SetLicenseKey.
            LicenseManager.SetLicenseKey(ViewModel_.EmailAddress_,
                ViewModel_.LicenseKey_, ViewModel_.MaturityDate_,
                ViewModel_.IsLicenseKeySave_);
        }

        private void textbox__KeyDown(object sender, KeyEventArgs e)
        {
            // Skipping key repeats stops a held Enter from firing many attempts, each of which
            // would count toward the limit.
            if(e.Key == Key.Return && !e.IsRepeat )
            {
                execute_login();
            }
        }
        private void db()
        {
            ViewModel_.check_license();
        }

    }
}
