/*
 * Code-behind for the unknown-section view; it only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator

{
    public partial class UnKnownSectionView : UserControl
    {
        public UnKnownSectionView()
        {
            InitializeComponent();
        }
    }
}
