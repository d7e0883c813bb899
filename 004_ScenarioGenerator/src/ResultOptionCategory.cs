/*
 * Settings category for the result save and export folders, stored as system variables through the
 * database layer. The property setters raise change notifications only when the value differs,
 * while load writes the backing fields directly. The DirectoryBrowserCommand property wraps
 * DirectoryBrowserCommand_ in a RelayCommand. The constructor builds that command with
 * SettingViewModel.OwnerWindow_, so the owner window must be set before this category is created.
 */
using System.Windows.Controls;
using Newtonsoft.Json;

namespace ScenarioGenerator
{
    public class ResultOptionCategory:OptionCategory
    {
        string saveLocation_;
        string exportLocation_;

        public string SaveLocation_
        {
            get { return saveLocation_; }
            set
            {
                if (saveLocation_ != value)
                {
                    saveLocation_ = value;
                    RaisePropertyChanged("SaveLocation_");
                }
            }
        }
        public string ExportLocation_
        {
            get { return exportLocation_; }
            set
            {
                if (exportLocation_ != value)
                {
                    exportLocation_ = value;
                    RaisePropertyChanged("ExportLocation_");
                }
            }
        }
        public RelayCommand _directoryBrowserCommand;

        public DirectoryBrowserCommand DirectoryBrowserCommand_ { get; set; }

        public System.Windows.Input.ICommand DirectoryBrowserCommand
        {
            get
            {
                // Built once on first access and then reused. The lambdas read
                // DirectoryBrowserCommand_ at call time, so replacing that property changes what
                // the command does.
                if (_directoryBrowserCommand == null)
                {
                    _directoryBrowserCommand = new RelayCommand(
                        param => this.DirectoryBrowserCommand_.Execute(param),
                        param => this.DirectoryBrowserCommand_.CanExecute(param)
                    );
                }
                return _directoryBrowserCommand;
            }
        } 
        public enum TestEnum
        {
            AAA, BBB
        };
        public TestEnum TestEnum_ { get; set; }
        public ResultOptionCategory()
        {
            Name_ = "Result";
            DirectoryBrowserCommand_ = new DirectoryBrowserCommand(SettingViewModel.OwnerWindow_);
        }
        public override Control view()
        {
            ResultOptionCategoryView view = new ResultOptionCategoryView();
            view.setViewModel(this);
            return view;
        }

        public override void save()
        {
            DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB sys = new DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB();
            // Each value is written by its own UpdateVARIABLE call, keyed by its variable name.
            sys.UpdateVARIABLE(DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB.SAVELOCATION, saveLocation_);
            sys.UpdateVARIABLE(DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB.EXPORTLOCATION, exportLocation_);
        }
        public override void load()
        {
            DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB sys = new DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB();
            // One table object is reused: set VARIABLE_NM, SelectOwn loads that row, and VALUE is
            // read before switching to the next name.
            sys.VARIABLE_NM = DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB.SAVELOCATION;
            sys.SelectOwn();
            // Assigning the fields rather than the properties raises no PropertyChanged, so bound
            // views pick up loaded values only when they next read them.
            saveLocation_ = sys.VALUE;
            sys.VARIABLE_NM = DatabaseLayer.clsSET_SYSTEM_VARIABLE_TB.EXPORTLOCATION;
            sys.SelectOwn();
            exportLocation_ = sys.VALUE;
        }
    }
}
