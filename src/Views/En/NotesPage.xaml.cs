/*
 * Xamarin.Forms page whose two button handlers each push a new page, MainPage or ResultPage, onto
 * the navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GalroNor;

namespace GalroNor.Views.En
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotesPage : ContentPage
	{
		public NotesPage()
		{
			InitializeComponent();
		}

		async void OnCancel_Clicked(object sender, EventArgs e)
		{
			// Cancel pushes a fresh MainPage instead of popping this page.
			await Navigation.PushAsync(new MainPage());
		}

		async void Rsults_OnClicked(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new ResultPage());
		}
	}
}
