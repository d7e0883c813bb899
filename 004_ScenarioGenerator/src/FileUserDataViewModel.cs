/*
 * Lists the files in the data directory of an IFileUserData so a view can show them. The
 * constructor stores the data object; file_userdatalist_load rebuilds UserDataList_ from that
 * directory; view and this_view build a FileUserDataView that reads this model through
 * read_parameter.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;

namespace ScenarioGenerator
{
    public class FileUserDataViewModel : IView
    {
        /// <summary>
        /// One entry per file: the bare file name for display, plus the FileInfo for later access
        /// to the file itself.
        /// </summary>
        public class UserData
        {
            public string Name_ { get; set; }
            public FileInfo FileInfo_ { get; set; }
        }

        public FileUserDataViewModel(IFileUserData data)
        {
            FileUserData_ = data;
            UserDataList_ = new ObservableCollection<UserData>();
        }

        public ObservableCollection<UserData> UserDataList_ { get; set; }
        public IFileUserData FileUserData_ { get; set; }

        public void file_userdatalist_load()
        {
            // Clearing first makes a reload replace the list instead of appending duplicates; an
            // empty or just-created directory leaves the list empty.
            UserDataList_.Clear();

            var df = FileUserData_.DataDir_;
            // A missing directory is created so EnumerateFiles does not throw; only files directly
            // inside it are listed, not those in subdirectories.
            if (df.Exists == false)
                df.Create();

            foreach (var file in df.EnumerateFiles())
            {
                UserDataList_.Add(new UserData { 
                    Name_ = file.Name,
                    FileInfo_ = file
                });
            }
        }

        public DateTime? lastDate()
        {
            return DateTime.Now;
        }

        public FileUserDataView this_view()
        {
            var v = new FileUserDataView();
            v.read_parameter(this);
            return v;
        }

        public Control view()
        {
            return this_view();
        }
    
    }
}
