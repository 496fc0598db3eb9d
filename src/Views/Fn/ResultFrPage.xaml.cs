/*
 * Shows a French-language cost estimate for a new house and keeps a text summary of it for email.
 * LoadData reads labels from the local database and combines the seven saved answer amounts with
 * the entered area, two stored rates and a currency factor into five figures. It writes those
 * figures to the labels and rebuilds App.stringBuilder, which SendEmail_OnClicked later sends. The
 * currency buttons fetch exchange rates, derive a factor from Canadian dollars and call LoadData
 * again, so every figure and the summary are recomputed from scratch.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalroNor.Models;
using System.Linq;
using Plugin.Messaging;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

namespace GalroNor.Views.Fn

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResultFrPage : ContentPage
    {
        Groups group;
        PHCalc pHCalc1;PHCalc pHCalc2;PHCalc pHCalc3;PHCalc pHCalc4;PHCalc pHCalc5;
        double result1;double result2;double result3;double result4;double result5;
        /// <summary>
        /// Area in square feet, the amount result1 multiplies by; as a field it keeps its value
        /// between LoadData calls.
        /// </summary>
        double area;
        /// <summary>
        /// Both rate records are read again on each LoadData: record 1's Rate is applied per
        /// thousand in result3, and record 2's Rate is a percentage in result4.
        /// </summary>
        Rates ratesPerThousand;
        Rates ratesPremium;
        public string calc1;public string calc2;public string calc3;public string calc4;public string calc5;

        #region ConsumerExchangeRate
        /// <summary>
        /// The response is read as ExchangeRates, whose rates map must hold CAD, EUR and USD
        /// against one common base; only their ratios are used.
        /// </summary>
        const string WebServiceUrl = @"http://exchange-rates.example/latest.json";
        #endregion

        /// <summary>
        /// Pushes a fresh main page on top of this one.
        /// </summary>
        async void OnCancel_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MainPageFr());
        }

        /// <summary>
        /// Feeds the summary's Devise line; the click handlers set it after calling Currency.
        /// </summary>
        string currencySelected = "CDN$";

        public ResultFrPage()
        {
            InitializeComponent();
            
            // The page opens in CAD with a factor of 1, matching the default currencySelected.
            LoadData("$ ", 1);
        }

        /// <summary>
        /// Being async void, callers cannot await it or catch its exceptions. Each call reloads
        /// labels from the database, recomputes all five figures with currencyValue as the
        /// multiplier from Canadian dollars, and replaces App.stringBuilder.
        /// </summary>
        public async void LoadData(string currency, double currencyValue)
        {
            group = await App.CalculatriceDatabase.GetGroupAsync(10);
            lblHeader.Text = group.GroupQuestionFr;

            pHCalc1 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(19);
            lblpHCalc1.Text = pHCalc1.OptionFr;

            // The second label comes from record 20 for meters and record 21 otherwise, so its
            // text can match the unit.
            if (App.Unites == "Meter")
                pHCalc2 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(20);
            else
                pHCalc2 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(21);
            lblpHCalc2.Text = pHCalc2.OptionFr;

            pHCalc3 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(22);
            lblpHCalc3.Text = pHCalc3.OptionFr;

            pHCalc4 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(23);
            lblpHCalc4.Text = pHCalc4.OptionFr;

            pHCalc5 = await App.CalculatriceDatabase.GetPHCalcByIdAsync(24);
            lblpHCalc5.Text = pHCalc5.OptionFr;

            // SingleOrDefault throws if two answers share an Id, and a missing Id yields null, so
            // each Id from 1 to 7 must appear once with an answer selected. Ids 1, 2 and 5 carry
            // per-area amounts; 3, 4, 6 and 7 carry fixed amounts.
            double hometype = App.ListReponse.SingleOrDefault(r => r.Id == 1).AnswerSelected.Montant;//Prend la valeur du radiobutton Question 1
            double footprint = App.ListReponse.SingleOrDefault(r => r.Id == 2).AnswerSelected.Montant;//Prend la valeur du radiobutton Question 2
            double foundation = App.ListReponse.SingleOrDefault(r => r.Id == 3).AnswerSelected.Montant;//Prend la valeur du radiobutton Question 3
            double garage = App.ListReponse.SingleOrDefault(r => r.Id == 4).AnswerSelected.Montant;//Prend la valeur du radiobutton Question 5
            double finishedoptions = App.ListReponse.SingleOrDefault(r => r.Id == 5).AnswerSelected.Montant;//Prend la valeur du radiobutton Question 6
            double basement = App.ListReponse.SingleOrDefault(r => r.Id == 6).AnswerSelected.Montant;//Prend la valeur du radiobutton Question 8
            double aboutland = App.ListReponse.SingleOrDefault(r => r.Id == 7).AnswerSelected.Montant;//Prend la valeur du radiobutton Question 9

            ratesPerThousand = await App.CalculatriceDatabase.GetRatesAsyncById(1);
            ratesPremium = await App.CalculatriceDatabase.GetRatesAsyncById(2);

            // Meter areas become square feet by dividing by 0.092903, the square meters in one
            // square foot, so 100 m² is about 1076 ft². A unit that is neither leaves area at its
            // last value, which is 0 on the first load.
            if (App.Unites == "Foot")
                //(Question 1 + Question 2 + Question 6 Etage complet) Area + (Question 3 + Question 5 + Question 8 Sous-sol + Question 9 Sur le Terrain)
                area = App.Area;
            else if (App.Unites == "Meter")
                area = App.Area / 0.092903;

            // Per-area amounts scale with area and fixed ones don't; both are multiplied by the
            // currency factor. With factor 1, per-area amounts 100 + 50 + 40 = 190 times 2000 ft²
            // give 380000, and fixed amounts 5000 + 20000 + 10000 + 0 = 35000 bring the total to
            // 415000.
            result1 = (hometype + footprint + finishedoptions) * area * currencyValue + (foundation + garage + basement + aboutland) * currencyValue;
            
            // The garage amount is taken out before dividing, so the per-area cost covers the
            // house only. It is per unit of the area the user entered, square foot or square
            // meter, as the label names it. For example, (400000 - 20000) / 2000 = 190.
            result2 = (result1 - garage * currencyValue) / App.Area;//Question 2
            // Sample monthly mortgage, per thousand on 75% of the build cost (25% down). For example,
            // result1 = 400000 gives 300000 / 1000 * rate 5 = 1500.
            result3 = (result1 - result1 * 0.25) / 1000 * ratesPerThousand.Rate;//Question 3
            // Adds a percentage premium to the build cost: result1 = 400000 and rate 5 give 400000
            // + 20000 = 420000, and result5 below is that 20000 alone.
            result4 = result1 + ((result1 * ratesPremium.Rate) / 100); //Question 4

            result5 = result4 - result1;//Question 5

            // N0 rounds to whole units and adds group separators for the current culture. The
            // prefix is "$ " for both Canadian and US dollars, so only the summary's Devise line
            // tells them apart.
            lblResult1.Text = currency + result1.ToString("N0");
            lblResult2.Text = currency + result2.ToString("N0");
            lblResult3.Text = currency + result3.ToString("N0");
            lblResult4.Text = currency + result4.ToString("N0");
            lblResult5.Text = currency + result5.ToString("N0");

            // A new builder replaces the shared one on each run, so the email holds only the
            // latest figures. The text reuses the label strings just set, so it must come after
            // them.
            App.stringBuilder = new StringBuilder();
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine(lblHeader.Text);

            // Zone is App.Area as entered, not the converted area.
            App.stringBuilder.AppendLine($"Zone = { App.Area}");
            App.stringBuilder.AppendLine($"Unités = {(App.Unites == "Meter" ? "Mètres" : "Pieds")}");
            // This reads currencySelected as it stands when this line runs.
            App.stringBuilder.AppendLine($"Devise = {currencySelected}");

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

            App.stringBuilder.AppendLine("Options sélectionnées");
            App.stringBuilder.AppendLine("Question 1");
            // Answers are read here by list position, while the amounts above were found by Id, so
            // the two agree only when index i holds Id i + 1.
            App.stringBuilder.AppendLine(App.ListReponse[0].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[0].Question);
            App.stringBuilder.AppendLine("Réponse 1");
            App.stringBuilder.AppendLine(App.ListReponse[0].AnswerSelected.OptionFr);

            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 2");
            App.stringBuilder.AppendLine(App.ListReponse[1].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[1].Question);
            App.stringBuilder.AppendLine("Réponse 2");

            App.stringBuilder.AppendLine(App.ListReponse[1].AnswerSelected.OptionFr);

            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 3");
            App.stringBuilder.AppendLine(App.ListReponse[2].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[2].Question);
            App.stringBuilder.AppendLine("Réponse 3");
            App.stringBuilder.AppendLine(App.ListReponse[2].AnswerSelected.OptionFr);

            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 4");
            // The area question has no stored answer, so its wording and the entered area are
            // written here, with the unit sign following App.Unites.
            if (App.Unites == "Meter")
            {
                App.stringBuilder.AppendLine("Combien de mètres carrés votre nouvelle maison aura t’elle, excluant le garage et le sous-sol?");
                App.stringBuilder.AppendLine("Réponse 4");
                App.stringBuilder.AppendLine($"Zone = { App.Area} m²");
            }
            else
            {
                App.stringBuilder.AppendLine("Combien de pieds carrés votre nouvelle maison aura t’elle, excluant le garage et le sous-sol?");
                App.stringBuilder.AppendLine("Réponse 4");
                App.stringBuilder.AppendLine($"Zone = { App.Area} ft²");
            }
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 5");
            App.stringBuilder.AppendLine(App.ListReponse[3].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[3].Question);
            App.stringBuilder.AppendLine("Réponse 5");
            App.stringBuilder.AppendLine(App.ListReponse[3].AnswerSelected.OptionFr);
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 6");
            // Index 5 is written before index 4, and index 4's answer is printed without a
            // question number.
            App.stringBuilder.AppendLine(App.ListReponse[5].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[5].Question);
            App.stringBuilder.AppendLine("Réponse 6");
            App.stringBuilder.AppendLine(App.ListReponse[5].AnswerSelected.OptionFr);
            
            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine(App.ListReponse[4].Question);
            App.stringBuilder.AppendLine("Réponse");
            App.stringBuilder.AppendLine(App.ListReponse[4].AnswerSelected.OptionFr);

            App.stringBuilder.AppendLine();
            App.stringBuilder.AppendLine("Question 7");
            App.stringBuilder.AppendLine(App.ListReponse[6].GroupQuestion);
            App.stringBuilder.AppendLine(App.ListReponse[6].Question);
            App.stringBuilder.AppendLine("Réponse 7");
            App.stringBuilder.AppendLine(App.ListReponse[6].AnswerSelected.OptionFr);

            App.stringBuilder.AppendLine("**************************************");
            App.stringBuilder.AppendLine();

        }

        /// <summary>
        /// Opens the mail app through a mailto URI, with the summary in App.stringBuilder as last
        /// built for its body. When CanSendEmail is false, nothing happens and no message is shown.
        /// </summary>
        void SendEmail_OnClicked(object sender, EventArgs e)
        {
            var eMessenger = CrossMessaging.Current.EmailMessenger;
            if (eMessenger.CanSendEmail)
            {
                Device.OpenUri(new Uri("mailto:?" + $"subject={"Coût de votre nouvelle maison"}" + $"&body={ App.stringBuilder.ToString() }"));
            }

        }

        /// <summary>
        /// Pushes the confirmation page; nothing from this page is passed to it.
        /// </summary>
        async void ConfirmPrice_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ConfirmPriceFr());
        }

        #region ConsumerExchangeRate
        /// <summary>
        /// Each call downloads fresh rates, even for Canadian dollars, so a failed download leaves
        /// the current figures unchanged for every currency. The factor goes from Canadian dollars
        /// through the shared base: CAD 1.35 and USD 1.0 give 1 / 1.35 * 1.0 ≈ 0.741, so 400000
        /// becomes about 296296.
        /// </summary>
        async void Currency(string currency)
        {
            double canadianResult, USResult, euroResult;
            // The download is awaited, so the page keeps running meanwhile. A network failure, or
            // an answer without the three rates, shows an alert before any conversion happens.
            try
            {
                using (HttpClient httpClient = new HttpClient())
                using (var response = await httpClient.GetAsync(WebServiceUrl))
                {
                    var jsonString = await response.Content.ReadAsStringAsync();
                    // Extract the exchange rates
                    var result = JsonConvert.DeserializeObject<ExchangeRates>(jsonString);
                    string cadValue = result.rates["CAD"].ToString();
                    string euroValue = result.rates["EUR"].ToString();
                    string usdValue = result.rates["USD"].ToString();
                    canadianResult = double.Parse(cadValue);
                    USResult = double.Parse(usdValue);
                    euroResult = double.Parse(euroValue);
                }
            }
            catch (Exception)
            {
                await DisplayAlert("Alerte", "Taux de change non disponibles!", "OK");
                return;
            }

            // A currency string matching none of the three branches reloads nothing.
            if (currency == "CDN$")
            {
                LoadData("$ ", 1);//CDN
            }

            else if (currency == "USD$")
            {
                LoadData("$ ", 1 / canadianResult * USResult);//USD
            }
            else if (currency == "EURO€")
            {
                LoadData("€ ", 1 / canadianResult * euroResult);//EURO
            }
        }

        /// <summary>
        /// White marks the selected button and the other two are cleared. When the download is
        /// still pending, as a network call normally is, Currency has already returned, so
        /// currencySelected is set before LoadData writes the Devise line. It is also set if the
        /// download later fails.
        /// </summary>
        private void CAD_OnClicked(object sender, EventArgs e)
        {
            btnCDN.BackgroundColor = Color.White;
            btnUSD.BackgroundColor = Color.Transparent;
            btnEURO.BackgroundColor = Color.Transparent;
            Currency("CDN$");//CDN
            currencySelected = "CDN$";
        }
        /// <summary>
        /// Follows the Canadian handler's pattern with "USD$", which must match the string Currency
        /// compares against exactly.
        /// </summary>
        private void USD_OnClicked(object sender, EventArgs e)
        {
            btnCDN.BackgroundColor = Color.Transparent;
            btnUSD.BackgroundColor = Color.White;
            btnEURO.BackgroundColor = Color.Transparent;
            Currency("USD$");//USD
            currencySelected = "USD$";
        }
        /// <summary>
        /// "EURO€" is the only choice that also switches the label prefix, to the euro sign.
        /// </summary>
        private void EURO_OnClicked(object sender, EventArgs e)
        {
            btnCDN.BackgroundColor = Color.Transparent;
            btnUSD.BackgroundColor = Color.Transparent;
            btnEURO.BackgroundColor = Color.White;
            Currency("EURO€");//EURO
            currencySelected = "EURO€";
        }
        #endregion
    }
}
