/*
 * Code-behind that only loads the control's XAML markup; no handlers.
 */
using System.Windows.Controls;

namespace AccountApplication.Start.View
{
	public partial class WelcomePageView : UserControl
	{
		public WelcomePageView()
		{
			InitializeComponent();
		}
	}
}
