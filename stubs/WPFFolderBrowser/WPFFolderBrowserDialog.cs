// Stand-in for the WPFFolderBrowser library (not served by any registry): a folder picker for WPF
// windows, here the Windows folder browser of System.Windows.Forms shown over the owner window.
using System;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace WPFFolderBrowser
{
    public class WPFFolderBrowserDialog
    {
        /// <summary>
        /// The folder the dialog opens in.
        /// </summary>
        public string InitialDirectory { get; set; }

        /// <summary>
        /// The full path of the folder chosen, once ShowDialog has returned true.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Shows the dialog modally over the owner; true when a folder was chosen, false when the
        /// dialog was cancelled.
        /// </summary>
        public bool? ShowDialog(Window owner)
        {
            using (var dialog = new Forms.FolderBrowserDialog())
            {
                dialog.ShowNewFolderButton = true;
                if (!string.IsNullOrEmpty(FileName))
                {
                    dialog.SelectedPath = FileName;
                }
                else if (!string.IsNullOrEmpty(InitialDirectory))
                {
                    dialog.SelectedPath = InitialDirectory;
                }

                Forms.DialogResult result = owner == null
                    ? dialog.ShowDialog()
                    : dialog.ShowDialog(new OwnerHandle(new WindowInteropHelper(owner).Handle));
                if (result != Forms.DialogResult.OK)
                {
                    return false;
                }
                FileName = dialog.SelectedPath;
                return true;
            }
        }

        private class OwnerHandle : Forms.IWin32Window
        {
            public OwnerHandle(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
