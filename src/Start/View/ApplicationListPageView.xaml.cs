using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace AccountApplication.Start.View
{
	public partial class ApplicationListPageView : UserControl
	{
		/// <summary>
		/// Only loads the XAML, which holds an empty grid.
		/// </summary>
		public ApplicationListPageView()
		{
			InitializeComponent();
		}
	}
}
