/*
 * Shows the French garage question for group 4, lists its options sorted by ID, and stores the
 * user's choice in the shared App.ListReponse under answer Id 4 before opening the finishes page.
 * The constructor starts LoadData, listView_ItemSelected keeps the chosen option in pHCalc, and
 * OnNext_Clicked reads both group and pHCalc. If nothing is selected, Next records a zero-amount
 * "no garage" option instead.
 */
using GalroNor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class GarageFrPage : ContentPage
	{
		Groups group;
		PHCalc pHCalc;
		public List<PHCalc> listPhCalcs;

		public GarageFrPage ()
		{
			InitializeComponent ();
			// LoadData is async void and is not awaited, so the constructor returns before group
			// is set. OnNext_Clicked needs that load to have finished.
			LoadData ();
		}

		public async void LoadData()
		{
			group = await App.CalculatriceDatabase.GetGroupAsync (4);
			question.Text = group.GroupQuestionFr;
			listPhCalcs = App.CalculatriceDatabase.GetPHCalc (4);
			// Sorting by ID fixes the display order, whatever order the database returns.
			listPhCalcs = listPhCalcs.OrderBy(q => q.ID).ToList();
			listView.ItemsSource = listPhCalcs;
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
		}

		async void OnNext_Clicked (object sender, EventArgs e)
		{
			PHCalc phCalc = new PHCalc {ID = 9, GroupID = 4, OptionEn = "No garage", OptionFr = "Aucun garage", Montant=0};
			if (listView.SelectedItem is null) {
				Reponse rep = new Reponse {
					Id = 4, GroupQuestion = this.group.GroupNameFr, Question = this.group.GroupQuestionFr,
					AnswerSelected = phCalc,
				};
				rep.Montant = rep.AnswerSelected.Montant;
				// Updating the existing entry in place means returning to this page and pressing
				// Next again replaces the garage answer rather than adding a second one.
				if (App.ListReponse.Exists (r => r.Id == 4)) {
					App.ListReponse.SingleOrDefault (r => r.Id == 4).GroupQuestion = this.group.GroupNameFr;
					App.ListReponse.SingleOrDefault (r => r.Id == 4).Question = this.group.GroupQuestionFr;
					App.ListReponse.SingleOrDefault (r => r.Id == 4).AnswerSelected = phCalc;
					App.ListReponse.SingleOrDefault (r => r.Id == 4).Montant = phCalc.Montant;
				} else {
					App.ListReponse.Add (rep);
				}
			} else {
				Reponse rep = new Reponse {
					Id = 4, GroupQuestion = this.group.GroupNameFr, Question = this.group.GroupQuestionFr,
					AnswerSelected = pHCalc,
					Montant = pHCalc.Montant
				};
				if (App.ListReponse.Exists (r => r.Id == 4)) {
					App.ListReponse.SingleOrDefault (r => r.Id == 4).GroupQuestion = this.group.GroupNameFr;
					App.ListReponse.SingleOrDefault (r => r.Id == 4).Question = this.group.GroupQuestionFr;
					App.ListReponse.SingleOrDefault (r => r.Id == 4).AnswerSelected = pHCalc;
					App.ListReponse.SingleOrDefault (r => r.Id == 4).Montant = pHCalc.Montant;
				} else {
					App.ListReponse.Add (rep);
				}
			}
			await Navigation.PushAsync (new FinishesandOptionsFrPage ());
		}

		async void OnCancel_Clicked (object sender, EventArgs e)
		{
			await Navigation.PushAsync (new MainPageFr());
		}

		void listView_ItemSelected (object sender, SelectedItemChangedEventArgs e)
		{
			// The field keeps the last selection. OnNext_Clicked uses it only when the list still
			// shows a selected item.
			pHCalc = e.SelectedItem as PHCalc;
		}

		async void OnBack_Clicked (object sender, EventArgs e)
		{
			await Navigation.PopAsync ();
		}
	}
}
