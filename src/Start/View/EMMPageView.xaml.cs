/*
 * Code-behind with no logic beyond loading the control's XAML content.
 */
using System.Windows.Controls;

namespace AccountApplication.Start.View
{
	public partial class EMMPageView : UserControl
	{
		public EMMPageView()
		{
			InitializeComponent();
		}
	}
}
