/*
 * Hosts the start wizard. It creates a StartWizardViewModel as the DataContext and closes the
 * window when that view model raises RequestClose. Result then exposes the model the wizard built.
 */
using AccountApplication.Helper;
using AccountApplication.Model;
using AccountApplication.Start.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace AccountApplication.Start
{
	/// <summary>
	/// Interaction logic for ApplicationStartMainWindow.xaml
	/// </summary>
	public partial class ApplicationStartMainWindow : Window
	{
		private readonly StartWizardViewModel _startWizardViewModel;

		public ApplicationStartMainWindow()
		{
			InitializeComponent();

			_startWizardViewModel = new StartWizardViewModel();
			_startWizardViewModel.RequestClose += OnViewModelRequestClose;

			DataContext = _startWizardViewModel;
		}

		/// <summary>
		/// Reads through to the view model on each access, so it reflects the wizard's current
		/// model.
		/// </summary>
		public AccountApplicationStartModel Result
		{
			get { return _startWizardViewModel.StartApplicationModel; }
		}

		private void OnViewModelRequestClose(object sender, EventArgs e)
		{
			Close();
		}
	}
}
