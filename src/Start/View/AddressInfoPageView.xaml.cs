/*
 * Code-behind that only loads the control's XAML-defined content, nothing more.
 */
using System.Windows.Controls;

namespace AccountApplication.Start.View
{
	public partial class AddressInfoPageView : UserControl
	{
		public AddressInfoPageView()
		{
			InitializeComponent();
		}
	}
}
