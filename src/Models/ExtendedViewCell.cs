/*
 * Adds a bindable SelectedBackgroundColor to ViewCell; here the property only stores a color and
 * has no drawing logic.
 */
using Xamarin.Forms;

namespace GalroNor.Models
{
    public class ExtendedViewCell : ViewCell
    {
        /// <summary>
        /// Defaults to Color.Default and binds two-way by default.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create("SelectedBackgroundColor", typeof(Color), typeof(ExtendedViewCell), Color.Default, BindingMode.TwoWay);
        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}
