/*
 * Builds the results page in code and shows the stored results in whichever currency is picked.
 * The page is a grid of currency buttons, a header, five name and value rows and two action cells.
 * The cal, ital and pas fields hold each result in CDN, USD and EURO, and setBtnSelect highlights
 * one button and writes rounded values from that set into the result labels. InitializeComponent
 * must run before setBtnSelect, because it creates the buttons and labels that setBtnSelect writes
 * to. The hardware back button is swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PHCalculatrice.Services.Email;
using Newtonsoft.Json;
using GalroNor.Models;
using System.Net.Http;
using SQLite;
using GalroNor.Data;
using GalroNor.Views.Fn;
using System.Net.NetworkInformation;

namespace GalroNor.Views.Fn
{
    public partial class ResultFrPage : ContentPage
    {
        public String UserName1;
        public String PassWs1;
        public int idUser;

        /// <summary>
        /// Each result kept in three currencies. setBtnSelect shows cal in rows 1 and 4, ital in
        /// rows 2 and 5, and pas in row 3 only.
        /// </summary>
        double calCdn, calUsd, calEuro;
        double italCdn, italUsd, italEuro;
        double pasCdn, pasUsd, pasEuro;

        /// <summary>
        /// Created in InitializeComponent and null until it runs, so setBtnSelect must not be
        /// called before it.
        /// </summary>
        private Button btnCDN;
        private Button btnUSD;
        private Button btnEURO;
        private Label lblHeader;
        private Label lblpHCalc1;
        private Label lblResult1;
        private Label lblpHCalc2;
        private Label lblResult2;
        private Label lblpHCalc3;
        private Label lblResult3;
        private Label lblpHCalc4;
        private Label lblResult4;
        private Label lblpHCalc5;
        private Label lblResult5;


        /// <summary>
        /// Builds the page in code. Row 0 holds the currency buttons, row 1 the header, rows 2 to 6
        /// the results and row 7 the actions. In rows 2 to 6, the name label spans columns 0 to 2
        /// and the value sits in column 3.
        /// </summary>
        private void InitializeComponent()
        {
            var accentColor = Color.FromHex("#2c9ad7");
            var darkColor = Color.FromHex("#003056");
            double borderThickness = 1d;

            var baseBorderStyle = new Style(typeof(BoxView));
            baseBorderStyle.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = accentColor });

            var horzBorderStyle = new Style(typeof(BoxView)) { BasedOn = baseBorderStyle };
            horzBorderStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = borderThickness });

            var topBorderStyle = new Style(typeof(BoxView)) { BasedOn = horzBorderStyle };
            topBorderStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Start });

            var bottomBorderStyle = new Style(typeof(BoxView)) { BasedOn = horzBorderStyle };
            bottomBorderStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.End });

            var vertBorderStyle = new Style(typeof(BoxView)) { BasedOn = baseBorderStyle };
            vertBorderStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = borderThickness });

            var leftBorderStyle = new Style(typeof(BoxView)) { BasedOn = vertBorderStyle };
            leftBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Start });

            var rightBorderStyle = new Style(typeof(BoxView)) { BasedOn = vertBorderStyle };
            rightBorderStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End });

            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            labelStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });

            var resources = new ResourceDictionary();
            resources.Add("borderThickness", borderThickness);
            resources.Add("baseBorderStyle", baseBorderStyle);
            resources.Add("horzBorderStyle", horzBorderStyle);
            resources.Add("topBorderStyle", topBorderStyle);
            resources.Add("bottomBorderStyle", bottomBorderStyle);
            resources.Add("vertBorderStyle", vertBorderStyle);
            resources.Add("leftBorderStyle", leftBorderStyle);
            resources.Add("rightBorderStyle", rightBorderStyle);
            resources.Add(labelStyle);

            Title = "Résultats";
            BackgroundColor = darkColor;
            Padding = new OnPlatform<Thickness> { iOS = new Thickness(0, 20, 0, 0) };

            var homeIcon = new OnPlatform<FileImageSource>
            {
                iOS = "buttonhome.png",
                Android = "buttonhome.png"
            };
            var homeItem = new ToolbarItem { Order = ToolbarItemOrder.Primary };
            homeItem.Clicked += OnCancel_Clicked;
            homeItem.Icon = homeIcon;
            ToolbarItems.Add(homeItem);

            var grid = new Grid
            {
                Margin = new Thickness(5, 0, 5, 0),
                BackgroundColor = Color.Transparent,
                ColumnSpacing = 0,
                RowSpacing = 0,
                Resources = resources
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.5, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            // currency selection
            btnCDN = new Button
            {
                Text = " CDN$ ",
                BackgroundColor = Color.White,
                TextColor = accentColor,
                BorderColor = accentColor,
                BorderWidth = 1,
                BorderRadius = 2,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            btnCDN.Clicked += CAD_OnClicked;
            btnUSD = new Button
            {
                Text = " USD$ ",
                BackgroundColor = Color.Transparent,
                TextColor = accentColor,
                BorderColor = accentColor,
                BorderWidth = 1,
                BorderRadius = 2,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            btnUSD.Clicked += USD_OnClicked;
            btnEURO = new Button
            {
                Text = " EURO$ ",
                BackgroundColor = Color.Transparent,
                TextColor = accentColor,
                BorderColor = accentColor,
                BorderWidth = 1,
                BorderRadius = 2,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            btnEURO.Clicked += EURO_OnClicked;

            var currencyButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            currencyButtons.Children.Add(btnCDN);
            currencyButtons.Children.Add(btnUSD);
            currencyButtons.Children.Add(btnEURO);

            var currencyCell = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid.SetRow(currencyCell, 0);
            Grid.SetColumn(currencyCell, 0);
            Grid.SetColumnSpan(currencyCell, 4);
            currencyCell.Children.Add(currencyButtons);
            grid.Children.Add(currencyCell);

            // header
            lblHeader = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = Color.White
            };
            var headerCell = new Grid();
            Grid.SetRow(headerCell, 1);
            Grid.SetColumn(headerCell, 0);
            Grid.SetColumnSpan(headerCell, 4);
            headerCell.Children.Add(lblHeader);
            grid.Children.Add(headerCell);

            // result rows
            lblpHCalc1 = CreateNameLabel(new Thickness(5, 0, 5, 0));
            lblResult1 = CreateResultLabel();
            grid.Children.Add(CreateCell(2, 0, 3, lblpHCalc1, topBorderStyle, bottomBorderStyle, leftBorderStyle));
            grid.Children.Add(CreateCell(2, 3, 1, lblResult1, topBorderStyle, bottomBorderStyle, rightBorderStyle));

            lblpHCalc2 = CreateNameLabel(new Thickness(5, 0, 5, 0));
            lblResult2 = CreateResultLabel();
            grid.Children.Add(CreateCell(3, 0, 3, lblpHCalc2, topBorderStyle, bottomBorderStyle, leftBorderStyle));
            grid.Children.Add(CreateCell(3, 3, 1, lblResult2, topBorderStyle, bottomBorderStyle, rightBorderStyle));

            lblpHCalc3 = CreateNameLabel(new Thickness(5, 0, 5, 0));
            lblResult3 = CreateResultLabel();
            grid.Children.Add(CreateCell(4, 0, 3, lblpHCalc3, topBorderStyle, bottomBorderStyle, leftBorderStyle));
            grid.Children.Add(CreateCell(4, 3, 1, lblResult3, topBorderStyle, bottomBorderStyle, rightBorderStyle));

            lblpHCalc4 = CreateNameLabel(new Thickness(5, 0, 5, 0));
            var noteLabel = CreateNameLabel(new Thickness(5, 0, 5, 0));
            noteLabel.Text = "(construction non-paragon)";
            var nameStack = new StackLayout { VerticalOptions = LayoutOptions.Center };
            nameStack.Children.Add(lblpHCalc4);
            nameStack.Children.Add(noteLabel);
            lblResult4 = CreateResultLabel();
            grid.Children.Add(CreateCell(5, 0, 3, nameStack, topBorderStyle, bottomBorderStyle, leftBorderStyle));
            grid.Children.Add(CreateCell(5, 3, 1, lblResult4, topBorderStyle, bottomBorderStyle, rightBorderStyle));

            lblpHCalc5 = CreateNameLabel(new Thickness(5, 0, 0, 0));
            lblResult5 = CreateResultLabel();
            grid.Children.Add(CreateCell(6, 0, 3, lblpHCalc5, topBorderStyle, bottomBorderStyle, leftBorderStyle));
            grid.Children.Add(CreateCell(6, 3, 1, lblResult5, topBorderStyle, bottomBorderStyle, rightBorderStyle));

            // actions
            var sendLabel = new Label
            {
                Text = "Envoyer Résultats",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.White
            };
            var sendTap = new TapGestureRecognizer();
            sendTap.Tapped += SendEmail_OnClicked;
            sendLabel.GestureRecognizers.Add(sendTap);
            var sendCell = new Grid { BackgroundColor = accentColor };
            Grid.SetRow(sendCell, 7);
            Grid.SetColumn(sendCell, 0);
            Grid.SetColumnSpan(sendCell, 2);
            sendCell.Children.Add(sendLabel);
            sendCell.Children.Add(new BoxView
            {
                WidthRequest = 1,
                Color = Color.White,
                HorizontalOptions = LayoutOptions.End
            });
            grid.Children.Add(sendCell);

            var confirmLabel = new Label
            {
                Text = "Confirmer les prix",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.White
            };
            var confirmTap = new TapGestureRecognizer();
            confirmTap.Tapped += ConfirmPrice_OnClicked;
            confirmLabel.GestureRecognizers.Add(confirmTap);
            var confirmCell = new Grid { BackgroundColor = accentColor };
            Grid.SetRow(confirmCell, 7);
            Grid.SetColumn(confirmCell, 2);
            Grid.SetColumnSpan(confirmCell, 2);
            confirmCell.Children.Add(confirmLabel);
            grid.Children.Add(confirmCell);

            Content = grid;
        }

        /// <summary>
        /// Bold, left-aligned name text in the page's dark color. Rows 2 to 5 pass a margin of 5 on
        /// both sides, while row 6 passes 5, 0, 0, 0 and so gets no right margin.
        /// </summary>
        static Label CreateNameLabel(Thickness margin)
        {
            return new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                TextColor = Color.FromHex("#003056"),
                Margin = margin,
                HorizontalTextAlignment = TextAlignment.Start
            };
        }

        /// <summary>
        /// Bold, right-aligned value text in the accent color, one size up from the name labels.
        /// </summary>
        static Label CreateResultLabel()
        {
            return new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = Color.FromHex("#2c9ad7"),
                HorizontalTextAlignment = TextAlignment.End
            };
        }

        /// <summary>
        /// The border BoxViews are added after the content so they draw above it. Each style pins
        /// its one-unit line to one edge of the cell.
        /// </summary>
        static Grid CreateCell(int row, int column, int columnSpan, View content, params Style[] borders)
        {
            // The white background covers the dark page color inside each cell, so the accent
            // borders show against white.
            var cell = new Grid { BackgroundColor = Color.White };
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            Grid.SetColumnSpan(cell, columnSpan);
            cell.Children.Add(content);
            // Borders are drawn in the order given. Name cells get top, bottom and left, and value
            // cells get top, bottom and right, so no vertical line separates a name from its
            // value.
            foreach (var border in borders)
            {
                // Each style fixes only one dimension and one edge alignment. The other axis keeps
                // the default Fill, so the line runs the full width or height of the cell.
                cell.Children.Add(new BoxView { Style = border });
            }
            return cell;
        }


        public void Ok()
        {


        }

        public void getPasswordFromSql()
        {


        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back button, so the user cannot leave this page
            // that way.
            return true;
        }

        async void OnSaveClicked(object sender, EventArgs e)
        {
            
            await Navigation.PopModalAsync();
        }


        static double round2Dig1(double a)
        {
            // Rounds to one decimal place, for example 12.345 becomes 123.45, then 123, then 12.3.
            // Math.Round uses banker's rounding by default, so a tenth that lands exactly on .5
            // goes to the even neighbour.
            return Math.Round(a * 10) / 10.0;
        }

        
        static double round2Dig5(double a)
        {
            // Rounds to two decimal places, for example 3.456 becomes 345.6, then 346, then 3.46.
            return Math.Round(a * 100) / 100.0;
        }

        /// <summary>
        /// x selects the currency: 2 is USD, 3 is EURO, and any other value keeps the CDN state.
        /// The CDN look and values are always applied first, and the branches below overwrite them.
        /// </summary>
        public void setBtnSelect(int x)
        {
            // Until the first call, all three buttons keep the accent text set in
            // InitializeComponent. From this point on, unselected buttons use white text.
            btnCDN.BackgroundColor = Color.White;
            btnCDN.TextColor = Color.FromHex("#2c9ad7");
            btnUSD.BackgroundColor = Color.Transparent;
            btnUSD.TextColor = Color.White;
            btnEURO.BackgroundColor = Color.Transparent;
            btnEURO.TextColor = Color.White;


            // "#.#" prints no leading zero, so 0.5 is shown as ".5".
            lblResult1.Text = String.Format("{0:#.#}", round2Dig1(calCdn));
            lblResult2.Text = String.Format("{0:#.#}", round2Dig1(italCdn));
            // For example, with calCdn at 3.456, row 1 shows "3.5" and row 4 shows 3.46 in the
            // culture's currency format.
            lblResult3.Text = String.Format("{0:#.#}", round2Dig1(pasCdn));
            // "C" takes its symbol and separators from the current culture, not from the currency
            // chosen with the buttons.
            lblResult4.Text = String.Format("{0:C}", round2Dig5(calCdn));
            lblResult5.Text = String.Format("{0:C}", round2Dig5(italCdn));
            if (x == 2)
            {
                // The selected button gets a white background and accent text, and the other two
                // go transparent with white text.
                btnCDN.BackgroundColor = Color.Transparent;
                btnCDN.TextColor = Color.White;
                btnUSD.BackgroundColor = Color.White;
                btnUSD.TextColor = Color.FromHex("#2c9ad7");
                btnEURO.BackgroundColor = Color.Transparent;
                btnEURO.TextColor = Color.White;


                lblResult1.Text = String.Format("{0:#.#}", round2Dig1(calUsd));
                lblResult2.Text = String.Format("{0:#.#}", round2Dig1(italUsd));
                lblResult3.Text = String.Format("{0:#.#}", round2Dig1(pasUsd));
                lblResult4.Text = String.Format("{0:C}", round2Dig5(calUsd));
                lblResult5.Text = String.Format("{0:C}", round2Dig5(italUsd));
            }
            else if (x == 3)
            {
                btnCDN.BackgroundColor = Color.Transparent;
                btnCDN.TextColor = Color.White;
                btnUSD.BackgroundColor = Color.Transparent;
                btnUSD.TextColor = Color.White;
                btnEURO.BackgroundColor = Color.White;
                btnEURO.TextColor = Color.FromHex("#2c9ad7");

                lblResult1.Text = String.Format("{0:#.#}", round2Dig1(calEuro));
                lblResult2.Text = String.Format("{0:#.#}", round2Dig1(italEuro));
                lblResult3.Text = String.Format("{0:#.#}", round2Dig1(pasEuro));
                lblResult4.Text = String.Format("{0:C}", round2Dig5(calEuro));
                lblResult5.Text = String.Format("{0:C}", round2Dig5(italEuro));


            }
        }

    }
}
