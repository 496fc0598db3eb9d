/*
 * Shows the group 7 question with its answer options sorted by ID, plus a note about wells and
 * septic systems. The user's pick is kept in a field by the item-selected handler. Pressing Next
 * stores that pick and its amount in the app-wide response list under Id 7, then opens the notes
 * page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using GalroNor.Models;
using System.Collections.Generic;
using System.Linq;
using GalroNor;

namespace GalroNor.Views.En
{	
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class AboutLandPage : ContentPage
	{
		
		Groups group;
		PHCalc pHCalc;
		public List<PHCalc> listPhCalcs;

		public AboutLandPage ()
		{
			InitializeComponent ();
			// Not awaited, so the constructor returns and the page can show before the group and
			// options have loaded.
			LoadData ();
		}

		public async void LoadData()
		{
			notesSeptic.Text = "* Most rural lots do not have municipal water and sewer services and require a well and septic system.";
			group = await App.CalculatriceDatabase.GetGroupAsync(7);
			lblseptic.Text = group.GroupQuestionEn;
			listPhCalcs = App.CalculatriceDatabase.GetPHCalc (7);
			// Sorts by ID so the options appear in ascending ID order, whatever order the database
			// returns.
			listPhCalcs = listPhCalcs.OrderBy (q => q.ID).ToList ();
			listView.ItemsSource = listPhCalcs;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

		async void OnNext_Clicked(object sender, EventArgs e)
		{
			if (listView.SelectedItem == null) 
			{
				await DisplayAlert ("Alert", "Please choose an answer", "OK");
				return;
			}

			// Generate Reponse and save data answer selected
			var currentAnser = new Reponse
			{
				Id = 7,
				GroupQuestion = group.GroupNameEn,
				Question = group.GroupQuestionEn,
				AnswerSelected = pHCalc,
				Montant = pHCalc.Montant
			};
			// If an entry with Id 7 already exists, it is updated in place, so going back and
			// choosing again does not add a second entry.
			if (App.ListReponse.Exists(r => r.Id == 7))
			{
				App.ListReponse.SingleOrDefault(r => r.Id == 7).GroupQuestion = group.GroupNameEn;
				App.ListReponse.SingleOrDefault(r => r.Id == 7).Question = group.GroupQuestionEn;
				App.ListReponse.SingleOrDefault(r => r.Id == 7).AnswerSelected = pHCalc;
				App.ListReponse.SingleOrDefault(r => r.Id == 7).Montant = pHCalc.Montant;
			}
			else {
				App.ListReponse.Add(currentAnser);
			}
			await Navigation.PushAsync(new NotesPage());
		}

		async void OnCancel_Clicked(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new MainPage());
		}

		async void OnBack_Clicked(object sender, EventArgs e)
		{
			await Navigation.PopAsync();
		}


		void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// This is null if the selected item is not a PHCalc.
			pHCalc = e.SelectedItem as PHCalc;
		}


	}
}
