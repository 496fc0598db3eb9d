/*
 * Plain record pairing an id with a name and display text.
 */
namespace GalroNor.Models
{
    public class Language
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }
}
