using System.Windows;
using System.Windows.Controls;
using AccountApplication.Bill;
using AccountApplication.Helper;
using AccountApplication.Model;
using AccountApplication.Model.Common;
using AccountApplication.Model.Manager;
using AccountApplication.Model.enums;

namespace AccountApplication.Start.View
{
	public partial class EIrsaliyePageView : UserControl
	{
        /// <summary>
        /// Only loads the XAML layout, which holds an empty grid.
        /// </summary>
        public EIrsaliyePageView()
		{
			InitializeComponent();
		}

	}
}
