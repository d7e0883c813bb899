// Stand-in for the MahApps.Metro UI library (not served by any registry): MetroWindow as a plain WPF
// window under the name and XAML namespace that the project's code and XAML use, with the few window
// options the callers set (minimise and maximise buttons, title casing) applied to the ordinary
// Windows title bar.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
[assembly: XmlnsPrefix("http://metro.mahapps.com/winfx/xaml/controls", "Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
        public static readonly DependencyProperty ShowMinButtonProperty =
            DependencyProperty.Register("ShowMinButton", typeof(bool), typeof(MetroWindow),
                new PropertyMetadata(true, OnTitleBarChanged));

        public static readonly DependencyProperty ShowMaxRestoreButtonProperty =
            DependencyProperty.Register("ShowMaxRestoreButton", typeof(bool), typeof(MetroWindow),
                new PropertyMetadata(true, OnTitleBarChanged));

        /// <summary>
        /// Casing of the text shown in the title bar; Title itself keeps the text as set. Upper, as in
        /// the library, unless a caller asks for another.
        /// </summary>
        public static readonly DependencyProperty TitleCharacterCasingProperty =
            DependencyProperty.Register("TitleCharacterCasing", typeof(CharacterCasing), typeof(MetroWindow),
                new PropertyMetadata(CharacterCasing.Upper, OnTitleBarChanged));

        public bool ShowMinButton
        {
            get { return (bool)GetValue(ShowMinButtonProperty); }
            set { SetValue(ShowMinButtonProperty, value); }
        }

        public bool ShowMaxRestoreButton
        {
            get { return (bool)GetValue(ShowMaxRestoreButtonProperty); }
            set { SetValue(ShowMaxRestoreButtonProperty, value); }
        }

        public CharacterCasing TitleCharacterCasing
        {
            get { return (CharacterCasing)GetValue(TitleCharacterCasingProperty); }
            set { SetValue(TitleCharacterCasingProperty, value); }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            apply_title_bar();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Window writes the plain Title into the title bar; the cased text replaces it afterwards.
            if (e.Property == TitleProperty)
            {
                apply_title_bar();
            }
        }

        private static void OnTitleBarChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MetroWindow)d).apply_title_bar();
        }

        private void apply_title_bar()
        {
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd == IntPtr.Zero)
            {
                return;
            }

            int style = GetWindowLong(hwnd, GWL_STYLE);
            style = ShowMinButton ? style | WS_MINIMIZEBOX : style & ~WS_MINIMIZEBOX;
            style = ShowMaxRestoreButton ? style | WS_MAXIMIZEBOX : style & ~WS_MAXIMIZEBOX;
            SetWindowLong(hwnd, GWL_STYLE, style);

            string title = Title ?? "";
            if (TitleCharacterCasing == CharacterCasing.Upper)
            {
                title = title.ToUpper();
            }
            else if (TitleCharacterCasing == CharacterCasing.Lower)
            {
                title = title.ToLower();
            }
            SetWindowText(hwnd, title);
        }

        private const int GWL_STYLE = -16;
        private const int WS_MAXIMIZEBOX = 0x00010000;
        private const int WS_MINIMIZEBOX = 0x00020000;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool SetWindowText(IntPtr hWnd, string lpString);
    }
}
