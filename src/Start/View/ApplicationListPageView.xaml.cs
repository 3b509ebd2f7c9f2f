using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using AccountApplication.Start.ViewModel;

namespace AccountApplication.Start.View
{
	public partial class ApplicationListPageView : UserControl
	{
		public ApplicationListPageView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs the page's LoadCommand each time the view is shown.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			((ApplicationListPageViewModel)DataContext).LoadCommand.Execute(null);
		}
	}
}
