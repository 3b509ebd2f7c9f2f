/*
 * Code-behind for the ESMM page that only loads its XAML and has no handlers.
 */
using System.Windows;
using System.Windows.Controls;
using AccountApplication.Helper;
using AccountApplication.Model;

namespace AccountApplication.Start.View
{
	public partial class ESMMPageView : UserControl
	{
		public ESMMPageView()
		{
			InitializeComponent();
		}

	}
}
