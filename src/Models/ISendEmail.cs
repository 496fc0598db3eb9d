/*
 * Declares the two email actions a platform must supply: price confirmation and a contact message.
 */
namespace GalroNor.Models
{
    public interface ISendEmail
    {
        void ConfirmPrice(string name, string email, string data);
        void ContactEmail(string name, string telephone, string email, string subject, string message);
    }
}
