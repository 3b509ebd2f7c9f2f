/*
 * Code-behind that only builds the control from its XAML markup.
 */
using System.Windows.Controls;

namespace AccountApplication.Start.View
{
	public partial class EDefterPageView : UserControl
	{
		public EDefterPageView()
		{
			InitializeComponent();
		}
	}
}
