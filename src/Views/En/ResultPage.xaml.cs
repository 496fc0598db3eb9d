/*
 * Shows a custom home cost estimate in English. LoadData reads labels and rates from
 * App.CalculatriceDatabase and combines them with the answers in App.ListReponse and the area in
 * App.Area. It writes five figures to the page and rebuilds App.stringBuilder as an email body.
 * The constructor runs LoadData in Canadian dollars with a multiplier of 1, and the currency
 * buttons call Currency, which fetches exchange rates over HTTP and reruns LoadData with a
 * converted multiplier. SendEmail_OnClicked sends whatever text the last LoadData run left in
 * App.stringBuilder.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using GalroNor.Models;
using Newtonsoft.Json;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.En
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ResultPage : ContentPage
	{
		private Groups group;
 		private PHCalc pHCalc1;
		private PHCalc pHCalc2;
		private PHCalc pHCalc3;
		private PHCalc pHCalc4;
		private PHCalc pHCalc5;
 
        /// <summary>
        /// The five figures shown on the page; every LoadData run overwrites all of them.
        /// </summary>
        private double result1, result2, result3, result4, result5 = 0;
        /// <summary>
        /// Area in square feet, whatever unit the user entered; only result1 uses it, while result2
        /// divides by App.Area as entered.
        /// </summary>
        private double area;

        /// <summary>
        /// Row 1 of the rates table gives the rate per thousand used for result3, and row 2 gives
        /// the premium percentage used for result4.
        /// </summary>
        private Rates ratesPerThousand;
        private Rates ratesPremium;
        
        public string calc1, calc2, calc3, calc4, calc5;

        /// <summary>
        /// Starts over by pushing a new MainPage onto the navigation stack.
        /// </summary>
        async void OnCancel_Clicked(object sender, System.EventArgs e)
        {
	        await Navigation.PushAsync(new MainPage());
        }

        /// <summary>
        /// The first figures appear in Canadian dollars without waiting for exchange rates.
        /// LoadData is not awaited, so the labels fill in after the constructor returns.
        /// </summary>
        public ResultPage()
        {
	        InitializeComponent();
	        LoadData("$ ", 1);
        }

        /// <summary>
        /// currency is the prefix written before each figure, and currencyValue multiplies every
        /// amount, turning Canadian-dollar amounts into the chosen currency. Being async void,
        /// callers can't wait for it, and an exception here does not reach them.
        /// </summary>
        public async void LoadData(string currency, double currencyValue)
        {
	        group = await App.CalculatriceDatabase.GetGroupAsync(10);
	        lblHeader.Text = group.GroupQuestionEn;

	        pHCalc1 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(19);
	        lblpHCalc1.Text = pHCalc1.OptionEn;

	        // The label row for the second figure depends on App.Unites, because that figure is a
	        // cost per unit of the area as entered.
	        pHCalc2 = App.Unites == "Meter"
		        ? await App.CalculatriceDatabase.GetPHCalcByIdAsync(20)
		        : await App.CalculatriceDatabase.GetPHCalcByIdAsync(21);
	        lblpHCalc2.Text =pHCalc2.OptionEn;

	        pHCalc3 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(22);
	        lblpHCalc3.Text = pHCalc3.OptionEn;

	        pHCalc4 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(23);
	        lblpHCalc4.Text = pHCalc4.OptionEn;

	        pHCalc5 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(24);
	        lblpHCalc5.Text = pHCalc5.OptionEn;

            // Each lookup needs exactly one answer with that Id in App.ListReponse:
            // SingleOrDefault throws on duplicates and returns null when none matches, so
            // .AnswerSelected then fails.
            var hometype = App.ListReponse.SingleOrDefault(r => r.Id == 1).AnswerSelected.Montant;
			var footprint = App.ListReponse.SingleOrDefault(r => r.Id == 2).AnswerSelected.Montant;
			var foundation = App.ListReponse.SingleOrDefault(r => r.Id == 3).AnswerSelected.Montant;
			var garage = App.ListReponse.SingleOrDefault(r => r.Id == 4).AnswerSelected.Montant;
			var finishedoptions = App.ListReponse.SingleOrDefault(r => r.Id == 5).AnswerSelected.Montant;
			var basement = App.ListReponse.SingleOrDefault(r => r.Id == 6).AnswerSelected.Montant;
			var aboutland = App.ListReponse.SingleOrDefault(r => r.Id == 7).AnswerSelected.Montant;

            ratesPerThousand = await App.CalculatriceDatabase.GetRatesAsyncById(1);
			ratesPremium = await App.CalculatriceDatabase.GetRatesAsyncById(2);
            
            // The area-based amounts are applied to square feet, so square meters are converted: 1
            // ft² is 0.092903 m², and 100 m² becomes about 1076 ft². With any other App.Unites
            // value, area keeps its previous value, which is 0 on the first load.
            if (App.Unites == "Foot")
	            area = App.Area;
            else if (App.Unites == "Meter")
	            area = (App.Area / .092903);

            // Three answers are rates multiplied by the area and four are flat amounts; both parts
            // are scaled by currencyValue. For example, rates summing to 150 over 2000 ft² plus
            // flat amounts of 40000 give 340000 at a multiplier of 1.
            result1 = ((hometype + footprint + finishedoptions) * area * currencyValue) +	((foundation + garage + basement + aboutland) * currencyValue);
            // Cost per unit of the area the user entered (square foot or square meter, as the label
            // names it) without the garage amount. For example, (340000 - 20000) / 2000 = 160.
            result2 = (result1 - (garage * currencyValue)) / App.Area;
            // Sample monthly mortgage: 75% of the total cost (25% down), in thousands, times the
            // monthly rate per thousand. For example, 340000 * 0.75 / 1000 = 255; at 4 that is 1020.
            result3 = (((result1 - result1 * .25) / 1000) * ratesPerThousand.Rate);
            // Total with the premium percentage added: at a rate of 5, 340000 + 340000 * 5 / 100 =
            // 357000.
            result4 = (result1 + ((result1 * ratesPremium.Rate) / 100));
            // The premium alone, 17000 in that example.
            result5 = result4 - result1;
           
            // N0 formats with the current culture's group separators and no decimals, so the
            // figures are rounded only for display.
            lblResult1.Text = currency + result1.ToString("N0");
            lblResult2.Text = currency + result2.ToString("N0");
            lblResult3.Text = currency + result3.ToString("N0");
            lblResult4.Text = currency + result4.ToString("N0");
            lblResult5.Text = currency + result5.ToString("N0");
            
            //email builder
            App.stringBuilder = new StringBuilder();
            App.stringBuilder.AppendLine();
            // The email text is rebuilt on each load, so after a currency change it carries the
            // converted figures. It copies the label texts set above, so it must come after them.
            App.stringBuilder.AppendLine(lblHeader.Text);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Area = " + App.Area);
             App.stringBuilder.AppendLine("Units = " + (App.Unites == "Meter" ? "Meters" : "Foot"));
            // Currency() returns at its first await, so the click handler has set currencySelected
            // before a reload reaches this line.
            App.stringBuilder.AppendLine("Currency = " + this.currencySelected);
            App.stringBuilder.AppendLine("**************************************");
            
            App.stringBuilder.AppendLine(lblpHCalc1.Text);
            App.stringBuilder.AppendLine(lblResult1.Text);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine(lblpHCalc2.Text);
            App.stringBuilder.AppendLine(lblResult2.Text);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine(lblpHCalc3.Text);
            App.stringBuilder.AppendLine(lblResult3.Text);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine(lblpHCalc4.Text);
            App.stringBuilder.AppendLine(lblResult4.Text);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine(lblpHCalc5.Text);
            App.stringBuilder.AppendLine(lblResult5.Text);
            App.stringBuilder.AppendLine("**************************************");
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Options selected");
            App.stringBuilder.AppendLine("Question 1");
            // Answers here are taken by list position, not by Id as in the lookups above, so the
            // list order must match the question order.
            App.stringBuilder.AppendLine(App.ListReponse[0].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[0].Question);
            App.stringBuilder.AppendLine("Answer 1");
            App.stringBuilder.AppendLine(App.ListReponse[0].AnswerSelected.OptionEn);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 2");
            App.stringBuilder.AppendLine(App.ListReponse[1].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[1].Question);
            App.stringBuilder.AppendLine("Answer 2");
            App.stringBuilder.AppendLine(App.ListReponse[1].AnswerSelected.OptionEn);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 3");
            App.stringBuilder.AppendLine(App.ListReponse[2].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[2].Question);
            App.stringBuilder.AppendLine("Answer 3");
            App.stringBuilder.AppendLine(App.ListReponse[2].AnswerSelected.OptionEn);
            App.stringBuilder.AppendLine();
 
            App.stringBuilder.AppendLine("Question 4");
            // The area question is not read from App.ListReponse; its wording and unit follow
            // App.Unites, and \xB2 is the superscript two.
            if (App.Unites == "Meter")
            {
	            App.stringBuilder.AppendLine("How many square meters of living space, excluding the basement and garage?");
	            App.stringBuilder.AppendLine("Answer 4");
	            App.stringBuilder.AppendLine("Area = " + App.Area +" square meters");
            }
            else
            {
	            App.stringBuilder.AppendLine("How many square feet of living space, excluding the basement and garage?");
	            App.stringBuilder.AppendLine("Answer 4");
	            App.stringBuilder.AppendLine("Area = " + App.Area + " ft\xB2");
            }
            App.stringBuilder.AppendLine();
            
            App.stringBuilder.AppendLine("Question 5");
            App.stringBuilder.AppendLine(App.ListReponse[3].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[3].Question);
            App.stringBuilder.AppendLine("Answer 5");
            App.stringBuilder.AppendLine(App.ListReponse[3].AnswerSelected.OptionEn);
            App.stringBuilder.AppendLine();
            
            App.stringBuilder.AppendLine("Question 6");
            App.stringBuilder.AppendLine(App.ListReponse[5].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[5].Question);
            App.stringBuilder.AppendLine("Answer 6");
            App.stringBuilder.AppendLine(App.ListReponse[5].AnswerSelected.OptionEn);
            App.stringBuilder.AppendLine();
            
            // Position 4 is written after position 5, with no question number and no group
            // question.
            App.stringBuilder.AppendLine(App.ListReponse[4].Question);
            App.stringBuilder.AppendLine("Answer");
            App.stringBuilder.AppendLine(App.ListReponse[4].AnswerSelected.OptionEn);
            App.stringBuilder.AppendLine();
            
            App.stringBuilder.AppendLine("Question 7");
            App.stringBuilder.AppendLine(App.ListReponse[6].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[6].Question);
            App.stringBuilder.AppendLine("Answer 7");
            App.stringBuilder.AppendLine(App.ListReponse[6].AnswerSelected.OptionEn);
            App.stringBuilder.AppendLine("**************************************");
            App.stringBuilder.AppendLine();
        }

		private void SendEmail_OnClicked(object sender, EventArgs e)
		{
			// When the messaging plugin reports that email can't be sent, the click does nothing.
			// Otherwise a mailto URI with no recipient opens the mail app with the subject and the
			// text from the last LoadData run.
			if (CrossMessaging.Current.EmailMessenger.CanSendEmail)
			{
				Device.OpenUri(new Uri("mailto:?subject=" + "Custom Home Cost Calculator Results" + "&body=" + App.stringBuilder.ToString()));
			}
		}
		/// <summary>
		/// Source of the rates read by Currency; the JSON must deserialize into ExchangeRates with
		/// a rates map holding CAD, EUR and USD keys.
		/// </summary>
		const string WebServiceUrl = "http://exchange-rates.example/latest.json";
		private async void ConfirmPrice_OnClicked(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new ConfirmPrice());
		}
		/// <summary>
		/// Starts as CDN$ to match the constructor's load with a multiplier of 1; it is used only
		/// to name the currency in the email.
		/// </summary>
		private string currencySelected = "CDN$";

 		private async void Currency(string currency)
        {
            // The HTTP response is awaited, so the page keeps running meanwhile. If the request
            // fails, or the response has no CAD, EUR or USD key, an alert says so and the figures
            // stay as they are.
            double CAD1, USD1, EUR1;
            try
            {
                ExchangeRates exchangerate;
                using (var httpClient = new HttpClient())
                using (var response = await httpClient.GetAsync(WebServiceUrl))
                    exchangerate = JsonConvert.DeserializeObject<ExchangeRates>(await response.Content.ReadAsStringAsync());
                // The rates are relative to the feed's base currency, and only their ratios are
                // used below.
                string CAD = exchangerate.rates["CAD"].ToString();
                string EUR = exchangerate.rates["EUR"].ToString();
                string USD = exchangerate.rates["USD"].ToString();

                CAD1 = Double.Parse(CAD);
                USD1 = Double.Parse(USD);
                EUR1 = Double.Parse(EUR);
            }
            catch (Exception)
            {
                await DisplayAlert("Alert", "Exchange rates not available", "OK");
                return;
            }

            switch (currency)
            {
                // Canadian dollars also wait for the fetch, so a failed request leaves the figures
                // unchanged for this choice too. A currency string with no case reloads nothing.
                case "CDN$":
                    LoadData("$ ", 1);
                    break;
                case "USD$":
                   // Dividing by the CAD rate and multiplying by the USD rate turns a
                   // Canadian-dollar amount into US dollars, whatever the feed's base: with CAD
                   // 1.25 and USD 1, the multiplier is 0.8.
                   LoadData("$ ", (1 / CAD1) * USD1);
                    break;
                case "EURO€":
                   // The same ratio with the EUR rate: with CAD 1.5 and EUR 0.9, the multiplier is
                   // 0.6.
                   LoadData("€ ", (1 / CAD1) * EUR1);
                    break;
            }
        }

        private void CAD_OnClicked(object sender, EventArgs e)
        {
            // White marks the chosen button and the others are cleared, so one currency is
            // highlighted at a time; the highlight changes even if the rates fetch later fails.
            btnCDN.BackgroundColor = Color.White;
            btnUSD.BackgroundColor = Color.Transparent;
            btnEURO.BackgroundColor = Color.Transparent;
            Currency("CDN$");
            currencySelected = "CDN$";
        }

        private void USD_OnClicked(object sender, EventArgs e)
        {
            // Same highlighting as the CDN$ button, here for US dollars.
            btnCDN.BackgroundColor = Color.Transparent;
            btnUSD.BackgroundColor = Color.White;
            btnEURO.BackgroundColor = Color.Transparent;
            Currency("USD$");
            currencySelected = "USD$";
        }

        private void EURO_OnClicked(object sender, EventArgs e)
        {
            // Same highlighting as the CDN$ button, here for euros.
            btnCDN.BackgroundColor = Color.Transparent;
            btnUSD.BackgroundColor = Color.Transparent;
            btnEURO.BackgroundColor = Color.White;
            Currency("EURO€");
            currencySelected = "EURO€";
        }
    }
}
