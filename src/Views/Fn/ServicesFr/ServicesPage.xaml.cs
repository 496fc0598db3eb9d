/*
 * Handles the services page buttons: cancel moves to the main page, and three other handlers each
 * open a fixed web page through the device.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn.ServicesFr
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServicesPage : ContentPage
	{
		public ServicesPage()
		{
			InitializeComponent();
		}

		async void OnCancel_Clicked(object sender, EventArgs e)
		{
			// This pushes a new main page on top of the stack rather than returning to an earlier
			// one.
			await Navigation.PushAsync(new MainPageFr());
		}

		void OnPlan_Clicked(object sender, EventArgs e)
		{
			// The address is fixed, so the button's result does not depend on any page state.
			Device.OpenUri(new Uri("http://www.homebuilder.example/choisissez-votre-plan.php"));
		}

		void OnDetails_Clicked(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri("http://www.homebuilder.example/plans-maisons-kit.php"));
		}

		void OnConstructionPlan_Clicked(object sender, EventArgs e)
		{
			Device.OpenUri(new Uri("http://www.homebuilder.example/gestion-projet-construction.php"));
		}
	}
}
