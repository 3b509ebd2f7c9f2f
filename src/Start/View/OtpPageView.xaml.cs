/*
 * Code-behind whose constructor only loads the XAML-defined control content.
 */
using System.Windows.Controls;

namespace AccountApplication.Start.View
{
	public partial class OtpPageView : UserControl
	{
		public OtpPageView()
		{
			InitializeComponent();
		}
	}
}
