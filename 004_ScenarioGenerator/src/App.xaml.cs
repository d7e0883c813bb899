using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Runtime.InteropServices;
using InstrumentMx;

namespace ScenarioGenerator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Runs before any App instance exists, so the resolver is hooked and the second-instance
        /// check is made before startup code touches other assemblies.
        /// </summary>
        static App()
        {
            // Registered first so that later type loads can fall back to embedded resources.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
            // A named semaphore keyed on the assembly name; createdNew is false when another
            // process already holds that name.
            singleInstanceWatcher = new System.Threading.Semaphore(0, 1, Assembly.GetExecutingAssembly().GetName().Name, out createdNew);
            if (!createdNew)
            {
                var current = System.Diagnostics.Process.GetCurrentProcess();
                // Brings the first other process with the same name to the front and restores it
                // if minimized, then this process exits with code -2.
                foreach (var process in System.Diagnostics.Process.GetProcessesByName(current.ProcessName))
                {
                    if (process.Id != current.Id)
                    {
                        NativeMethods.SetForegroundWindow(process.MainWindowHandle);
                        NativeMethods.ShowWindow(process.MainWindowHandle, WindowShowStyle.Restore);
                        break;
                    }
                }
                Environment.Exit(-2);
            }
        }

        #region Native Methods
        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            internal static extern bool SetForegroundWindow(IntPtr hWnd);

            [DllImport("user32.dll")]
            internal static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);
        }
        #endregion

        #region enum WindowShowStyle
        /// <summary>Enumeration of the different ways of showing a window using
        /// ShowWindow</summary>
        internal enum WindowShowStyle : uint
        {
            /// <summary>Hides the window and activates another window.</summary>
            /// <remarks>See SW_HIDE</remarks>
            Hide = 0,
            /// <summary>Activates and displays a window. If the window is minimized
            /// or maximized, the system restores it to its original size and
            /// position. An application should specify this flag when displaying
            /// the window for the first time.</summary>
            /// <remarks>See SW_SHOWNORMAL</remarks>
            ShowNormal = 1,
            /// <summary>Activates the window and displays it as a minimized window.</summary>
            /// <remarks>See SW_SHOWMINIMIZED</remarks>
            ShowMinimized = 2,
            /// <summary>Activates the window and displays it as a maximized window.</summary>
            /// <remarks>See SW_SHOWMAXIMIZED</remarks>
            ShowMaximized = 3,
            /// <summary>Maximizes the specified window.</summary>
            /// <remarks>See SW_MAXIMIZE</remarks>
            Maximize = 3, // same as SHOWMAXIMIZED
            /// <summary>Displays a window in its most recent size and position.
            /// This value is similar to <see cref="ShowNormal"/>, except
            /// the window is not actived.</summary>
            /// <remarks>See SW_SHOWNOACTIVATE</remarks>
            ShowNormalNoActivate = 4,
            /// <summary>Activates the window and displays it in its current size
            /// and position.</summary>
            /// <remarks>See SW_SHOW</remarks>
            Show = 5,
            /// <summary>Minimizes the specified window and activates the next
            /// top-level window in the Z order.</summary>
            /// <remarks>See SW_MINIMIZE</remarks>
            Minimize = 6,
            /// <summary>Displays the window as a minimized window. This value is
            /// similar to SHOWMINIMIZED, except the window is not activated.</summary>
            /// <remarks>See SW_SHOWMINNOACTIVE</remarks>
            ShowMinNoActivate = 7,
            /// <summary>Displays the window in its current size and position. This
            /// value is similar to <see cref="Show"/>, except the window is not
            /// activated.</summary>
            /// <remarks>See SW_SHOWNA</remarks>
            ShowNoActivate = 8,
            /// <summary>Activates and displays the window. If the window is minimized
            /// or maximized, the system restores it to its original size and
            /// position. An application should specify this flag when restoring
            /// a minimized window.</summary>
            /// <remarks>See SW_RESTORE</remarks>
            Restore = 9,
            /// <summary>Sets the show state based on the SW_* value specified in the
            /// STARTUPINFO structure passed to the CreateProcess function by the
            /// program that started the application.</summary>
            /// <remarks>See SW_SHOWDEFAULT</remarks>
            ShowDefault = 10,
            /// <summary>Windows 2000/XP: Minimizes a window, even if the thread
            /// that owns the window is hung. This flag should only be used when
            /// minimizing windows from a different thread.</summary>
            /// <remarks>See SW_FORCEMINIMIZE</remarks>
            ForceMinimized = 11
        }
        #endregion


        #region mutex

        /// <summary>
        /// Kept in a static field so the named handle stays open for the process lifetime and later
        /// launches keep seeing it.
        /// </summary>
        private static readonly System.Threading.Semaphore singleInstanceWatcher;
        private static readonly bool createdNew;

        #endregion

        #region merge DLL

        private static ResolveEventHandler ra;

        /// <summary>
        /// Takes the simple name before the first comma of the full assembly name, e.g. "Foo,
        /// Version=..." gives "Foo.dll", and loads the first manifest resource ending with it.
        /// Returns null when nothing matches so normal probing failure follows.
        /// </summary>
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();

            //Get the Name of the AssemblyFile
            var assemblyName = args.Name.Substring(0, args.Name.IndexOf(',')) + ".dll";

            //Load form Embedded Resources - This function is not called if the Assembly is already
            //in the same folder as the app.
            var resources = thisAssembly.GetManifestResourceNames().Where(s => s.EndsWith(assemblyName));
            if (resources.Count() > 0)
            {
                var resourceName = resources.First();
                using (Stream stream = thisAssembly.GetManifestResourceStream(resourceName))
                {
                    if (stream == null) return null;
                    var block = new byte[stream.Length];
                    // A single Read call is relied on to fill the whole buffer.
                    stream.Read(block, 0, block.Length);
                    return Assembly.Load(block);
                }
            }

            return null;
        }

        #endregion
        /// <summary>
        /// Startup order matters: install, reset paths, copy system variables, connect to the
        /// database, then the license check. Only after that is the main window shown and the start
        /// dialog opened. The optional first command-line argument is taken as a scenario file.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            /* 起動時起動引数検査 */
            System.IO.FileInfo file = null;
            if (e.Args.Length > 0)
            {
                file = new System.IO.FileInfo(e.Args[0]);
            }

            // Built before installation so that the license dialog can be centred on it, though it
            // is not yet shown. A file given on the command line is opened once the program
            // paths, the database and the licence are in place, instead of the start dialog.
            MainWindow window = new MainWindow();

            //root setting
            string path = "c:\\xenbin";
            XenInstallerDLL.XenarixInstall install = new XenInstallerDLL.XenarixInstall(path);
            try
            {
                install.install();

                XenInstallerDLL.ProgramPath.ResetProgramPath();
                SystemVariable.SetSystemVariableFromInstaller();
                ScenarioGeneratorViewModel.SettingViewModel_.SettingJsonFilePath_ = SystemVariable.SettingsPath_ + "\\options.json";
                ScenarioGeneratorViewModel.SettingViewModel_.initialize();
                install.db_connect();

                //systemvariables refresh
                InstrumentMx.SystemVariables.WorkingPath_ = SystemVariable.ProgramPath_;

                //license authorization
                bool result = window.show_license_dialog();
                // A failed or cancelled license ends the application with exit code 1 before the
                // window is ever shown.
                if (result == false)
                {
                    Shutdown(1);
                    return;
                }

                default_style_load();


                // Instrument用MainWindow取得操作.
                SystemSettings.MainWindow_ = System.Windows.Application.Current.MainWindow;

                //MainwindowLoading
                window.Show();

                if (file != null)
                    window.scenarioGeneratorView_.scenarioSet_initialize(file);
                else
                    window.show_initial_dialog();

            }
            catch (EditorBuildException en)
            {
                string str = en.StackTrace + "\n";
                str += en.Source + "\n";
                str += en.Message;
                // Any startup failure is written over err.txt under the program path, with stack
                // trace, source and message, and a warning is added to the shared output view
                // model. The application does not shut down here.
                System.IO.File.WriteAllText(SystemVariable.ProgramPath_ + "\\err.txt", str);
                global::ScenarioGenerator.MainWindow.OutputViewModel_.addWarning("file load error");

            }
            catch (Exception en)
            {
                string str = en.StackTrace + "\n";
                str += en.Source + "\n";
                str += en.Message;
                System.IO.File.WriteAllText(SystemVariable.ProgramPath_ + "\\err.txt", str);
                global::ScenarioGenerator.MainWindow.OutputViewModel_.addWarning("error");

            }

        }

        void default_style_load()
        {
        }
        
        /// <summary>
        /// An alternative resolver that matches any resource name containing the DLL name, not only
        /// one ending with it. It is not registered anywhere in this file.
        /// </summary>
        void mergeDLL()
        {

            // 参照解決用イベントハンドラを追加
            System.AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler((object sender, ResolveEventArgs bargs) =>
            {
                // 読み込みたいDLLのファイル名を生成
                string dllName = new System.Reflection.AssemblyName(bargs.Name).Name + ".dll";

                // 実行ファイルのアセンブリを取得 (ここにDLLを埋め込んでいる)
                System.Reflection.Assembly n_assembly = System.Reflection.Assembly.GetExecutingAssembly();

                // DLL名を含んでいるリソース名を検索
                string resName = null;
                foreach (string name in n_assembly.GetManifestResourceNames())
                {
                    if (name.IndexOf(dllName) != -1)
                    {
                        resName = name;
                        break;
                    }
                }

                // リソースがなかった時はnull
                if (resName == null)
                {
                    return null;
                }

                // DLL情報をバイナリ配列に読み込む
                System.IO.Stream resStream = n_assembly.GetManifestResourceStream(resName);
                System.Reflection.Assembly dllAssembly;
                try
                {
                    byte[] dllByte = new byte[resStream.Length];
                    resStream.Read(dllByte, 0, dllByte.Length);

                    // DLLアセンブリオブジェクト生成
                    dllAssembly = System.Reflection.Assembly.Load(dllByte);
                }
                finally
                {
                    // The stream is disposed even when reading or loading throws.
                    if (resStream != null)
                    {
                        resStream.Dispose();
                    }
                }
                return dllAssembly;
            });
        }   
    }
}
