using AccountApplication.Start.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace AccountApplication.Start.View
{
	public partial class CertificatePageView : UserControl
	{
		public CertificatePageView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs the page's LoadCommand each time the view is shown.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			((CertificatePageViewModel)DataContext).LoadCommand.Execute(null);
		}
	}
}
