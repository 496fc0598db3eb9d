/*
 * Declares a Frame subclass that adds no members of its own.
 */
using Xamarin.Forms;

namespace GalroNor.Models
{
    public class CustomFrame: Frame
    {
        public CustomFrame()
        {
        }
    }
}
