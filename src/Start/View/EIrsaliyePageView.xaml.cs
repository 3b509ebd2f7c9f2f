using System.Windows;
using System.Windows.Controls;
using AccountApplication.Helper;
using AccountApplication.Model;
using AccountApplication.Start.ViewModel;

namespace AccountApplication.Start.View
{
	public partial class EIrsaliyePageView : UserControl
	{
        public EIrsaliyePageView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs the page's LoadCommand each time the view is shown.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			((EIrsaliyePageViewModel)DataContext).LoadCommand.Execute(null);
		}

	}
}
