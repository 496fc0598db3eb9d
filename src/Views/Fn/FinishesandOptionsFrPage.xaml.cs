/*
 * Shows the finishes question (group 5) and the basement question (group 6), and records each
 * answer in the shared App.ListReponse under its group Id. LoadData fills the labels and list from
 * the database and stores a default basement answer. A list selection is kept in pHCalc, and Next
 * writes it as entry 5 before moving to AboutLandFrPage. Tapping the checkmark image switches
 * entry 6 between items 15 and 16.
 */
using System;
using GalroNor.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Linq;

namespace GalroNor.Views.Fn
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class FinishesandOptionsFrPage : ContentPage
	{
		/// <summary>
		/// Group 5, loaded in LoadData; Next reads its French name and question.
		/// </summary>
		private Groups group;
		/// <summary>
		/// Last list selection; Next copies it and its Montant into entry 5.
		/// </summary>
		private PHCalc pHCalc;
		/// <summary>
		/// Item 16; entry 6 holds it while the checkmark is idle.
		/// </summary>
		private PHCalc pHCalcBasementNo;
		/// <summary>
		/// Item 15; entry 6 holds it while the checkmark is shown.
		/// </summary>
		private PHCalc pHCalcBasementYes;
		public List<PHCalc> listPhCalcs;

		private Groups groupBasement;
		public FinishesandOptionsFrPage ()
		{
			InitializeComponent ();
			// LoadData is async void and not awaited, so the constructor returns before the data
			// arrives and the fields stay null until each await completes.
			LoadData ();
		}
		public async void LoadData()
		{
			group = await App.CalculatriceDatabase.GetGroupAsync (5);
			question.Text = group.GroupQuestionFr;
			listPhCalcs = App.CalculatriceDatabase.GetPHCalc(5);
			// Sorting by ID fixes the display order whatever order the database returns.
			listPhCalcs = listPhCalcs.OrderBy (q => q.ID).ToList ();
			listView.ItemsSource = listPhCalcs;
			PremiumAppointments.Text = "* Finitions de haute gamme - comprend principalement les planchers de bois franc et la céramique, luminaires modernes, armoires en bois, cheminée, comptoirs améliorés, galleries.";



			groupBasement = await App.CalculatriceDatabase.GetGroupAsync (6);
			basement.Text = groupBasement.GroupQuestionFr;

			pHCalcBasementYes = await App.CalculatriceDatabase.GetPHCalcByIdAsync (15);
			pHCalcBasementNo = await App.CalculatriceDatabase.GetPHCalcByIdAsync (16);

			// The basement answer defaults to "no" (item 16) so group 6 is always present, which
			// the tap handler depends on once pHCalcBasementNo is set.
			var reponse = new Reponse
				{
				Id = 6,
				GroupQuestion = groupBasement.GroupNameFr,
						Question = groupBasement.GroupQuestionFr,
				AnswerSelected = pHCalcBasementNo,
					Montant = pHCalcBasementNo.Montant
				};
				// Updating in place keeps a single entry 6, and reopening the page resets a
				// previous "yes" back to item 16.
				if (App.ListReponse.Exists (r => r.Id == 6))
				{
					App.ListReponse.SingleOrDefault (r => r.Id == 6).GroupQuestion = groupBasement.GroupNameFr;
					App.ListReponse.SingleOrDefault (r => r.Id == 6).Question = groupBasement.GroupQuestionFr;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).AnswerSelected = pHCalcBasementNo;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).Montant = pHCalcBasementNo.Montant;
				}
				else
				{
					App.ListReponse.Add (reponse);
				}

		}
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
		}
		async void OnNext_Clicked(object sender, EventArgs e)
		{
			// This tests the list's own selection, not pHCalc.
			if (listView.SelectedItem == null) {
				await DisplayAlert ("Alert", "Choisissez une réponse", "OK");
			} else {
				var reponse = new Reponse
				{
					Id = 5,
					GroupQuestion = group.GroupNameFr,
					Question = group.GroupQuestionFr,
					AnswerSelected = pHCalc,
					Montant = pHCalc.Montant
				};
				// Reanswering after going back replaces entry 5 instead of adding a second one.
				if (App.ListReponse.Exists (r => r.Id == 5)) {
					App.ListReponse.SingleOrDefault (r => r.Id == 5).GroupQuestion = group.GroupNameFr;
					App.ListReponse.SingleOrDefault (r => r.Id == 5).Question = group.GroupQuestionFr;
					App.ListReponse.SingleOrDefault (r => r.Id == 5).AnswerSelected = pHCalc;
					App.ListReponse.SingleOrDefault (r => r.Id == 5).Montant = pHCalc.Montant;
				} else {
					App.ListReponse.Add (reponse);
				}
				await Navigation.PushAsync (new AboutLandFrPage ());
			}

		}

		async void OnCancel_Clicked(object sender, EventArgs e)
		{
			// Cancel pushes a new main page on top of the stack instead of popping back to it.
			await Navigation.PushAsync (new MainPageFr ());
		}

		void listView_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			// The "as" cast yields null if the selected item is not a PHCalc.
			pHCalc = e.SelectedItem as PHCalc;
		}
		async void OnBack_Clicked(object sender, EventArgs e)
		{
			await Navigation.PopAsync();
		}

		void OnlabelTapped (object sender, EventArgs e)  {
			// Until LoadData has stored the Id 6 answer, with its last await, the tap does nothing.
			if (pHCalcBasementNo == null) return;
			// Obtenez le nom de l'image
			if (String.Compare( ((FileImageSource)checkimge.Source).File,"checkmarkidle.png") == 0)
			{
				// Change la source
				checkimge.Source = "checkmark.png";
				// Update the List
				App.ListReponse.SingleOrDefault (r => r.Id == 6).GroupQuestion = groupBasement.GroupNameFr;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).Question = groupBasement.GroupQuestionFr;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).AnswerSelected = pHCalcBasementYes;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).Montant = pHCalcBasementYes.Montant;


			} else
			{

				// Any other file name counts as checked, so the tap clears it and restores item
				// 16.
				checkimge.Source = "checkmarkidle.png";
				// Update the List
				App.ListReponse.SingleOrDefault (r => r.Id == 6).GroupQuestion = groupBasement.GroupNameFr;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).Question = groupBasement.GroupQuestionFr;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).AnswerSelected = pHCalcBasementNo;
				App.ListReponse.SingleOrDefault (r => r.Id == 6).Montant = pHCalcBasementNo.Montant;

			}
		}



	}
}
