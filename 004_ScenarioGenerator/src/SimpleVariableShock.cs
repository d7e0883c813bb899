/*
 * A variable shock section created with its own icon and an observable list of UsingVariableShock
 * entries.
 */
using System.Windows.Media.Imaging;
using System.Windows;
using System.Collections.ObjectModel;

namespace ScenarioGenerator
{
    public class SimpleVariableShock : Shock
    {
        public SimpleVariableShock()
        {
            SectionName_ = "SimpleVariableShock";
            // Created here so the list is never null after construction.
            UsingShockList_ = new ObservableCollection<UsingVariableShock>();
            Image_ = Application.Current.TryFindResource("variableshock_section_icon") as BitmapImage;
        }

        public ObservableCollection<UsingVariableShock> UsingShockList_
        {
            get;
            set;
        }

        public class UsingVariableShock
        {
            public UsingVariableShock()
            {
            }
        }
    }
}
