/*
 * Declares an Editor behavior with no attach, detach or validation logic.
 */
using Xamarin.Forms;

namespace GalroNor.Models
{
    public class EntryLengthValidatorBehavior : Behavior<Editor>
    {
        public EntryLengthValidatorBehavior()
        {
        }
    }
}
