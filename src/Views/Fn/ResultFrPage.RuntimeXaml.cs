/*
 * Loads the page's markup at runtime and then binds each named button and label to the field of
 * the same name, so code elsewhere in the page can reach the controls built from that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalroNor.Views.Fn
{
	public partial class ResultFrPage : ContentPage
	{
		private void __InitComponentRuntime()
		{
			// The lookups below depend on this load running first, because FindByName searches the
			// element tree that the markup creates.
			this.LoadFromXaml(typeof(ResultFrPage));
			btnCDN = this.FindByName<Button>("btnCDN");
			btnUSD = this.FindByName<Button>("btnUSD");
			btnEURO = this.FindByName<Button>("btnEURO");
			lblHeader = this.FindByName<Label>("lblHeader");
			lblpHCalc1 = this.FindByName<Label>("lblpHCalc1");
			lblResult1 = this.FindByName<Label>("lblResult1");
			lblpHCalc2 = this.FindByName<Label>("lblpHCalc2");
			lblResult2 = this.FindByName<Label>("lblResult2");
			lblpHCalc3 = this.FindByName<Label>("lblpHCalc3");
			lblResult3 = this.FindByName<Label>("lblResult3");
			lblpHCalc4 = this.FindByName<Label>("lblpHCalc4");
			lblResult4 = this.FindByName<Label>("lblResult4");
			lblpHCalc5 = this.FindByName<Label>("lblpHCalc5");
			lblResult5 = this.FindByName<Label>("lblResult5");
		}
	}
}
