/*
 * Code-behind with no handlers; the constructor only loads the XAML content.
 */
using System.Windows.Controls;

namespace AccountApplication.Start.View
{
	public partial class EArsivPageView : UserControl
	{
		public EArsivPageView()
		{
			InitializeComponent();
		}
	}
}
