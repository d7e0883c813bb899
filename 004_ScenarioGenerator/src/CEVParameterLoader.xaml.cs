/*
 * A WPF user control whose constructor only loads its XAML markup and holds no other logic.
 */
using InsuranceHedge;
using System.Windows.Controls;
using System.Windows;
using Newtonsoft.Json.Linq;

namespace ScenarioGenerator
{
	/// <summary>
	/// Interaction logic for CEVParameterLoader.xaml
	/// </summary>
	public partial class CEVParameterLoader : UserControl
	{
		public CEVParameterLoader() {
			InitializeComponent();
		}
	}
}
