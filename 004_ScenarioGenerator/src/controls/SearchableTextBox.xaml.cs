/*
 * A user control that pairs the text box TextTags with a popup, PopupTags, bound to a view model
 * holding a fixed set of sample entries. Pressing Escape in the word host closes the popup and
 * sends focus back to the text box.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ScenarioGenerator.controls
{
    /// <summary>
    /// SearchableTextBox.xaml 에 대한 상호 작용 논리
    /// </summary>
    public partial class SearchableTextBox : UserControl
    {
        public ViewModel ViewModel_ { get; set; }

        public SearchableTextBox()
        {
            InitializeComponent();

            ViewModel_ = new ViewModel();
            // Only TextTags gets the view model as its DataContext; other elements resolve their
            // bindings through their own context.
            TextTags.DataContext = ViewModel_;
        }

        private void PART_WordsHost_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                PopupTags.IsOpen = false;
                TextTags.Focus();
            }
        }

        public class ViewModel
        {
            public List<Data> DataList_ { get; set; }

            public ViewModel()
            {
                DataList_ = new List<Data>();

                // 100 passes of 12 adds give 1200 entries; with i = 5, the first and seventh adds
                // produce "test15" and "test25". Every entry has Col_ set to "TestCol".
                for (int i = 0; i < 100; ++i)
                {
                    DataList_.Add(new Data() { Name_ = "test1" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "vest1" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "aest1" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "cest1" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "best1" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "hest1" + i, Col_ = "TestCol" });

                    DataList_.Add(new Data() { Name_ = "test2" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "vest2" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "aest2" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "cest2" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "best2" + i, Col_ = "TestCol" });
                    DataList_.Add(new Data() { Name_ = "hest2" + i, Col_ = "TestCol" });
                }
            }

            public class Data
            {
                public string Name_ { get; set; }
                public string Col_ { get; set; }

                /// <summary>
                /// Returning Name_ makes any control that shows a Data object without a template
                /// display its name.
                /// </summary>
                public override string ToString()
                {
                    return Name_;
                }
            }
        }
    }
}
