/*
 * Stores one question group, keyed by ID, with its name and question text in English and French.
 */
namespace GalroNor.Models
{
    public class Groups
    {
        public int ID { get; set; }
        public string GroupNameEn { get; set; }
        public string GroupNameFr { get; set; }
        public string GroupQuestionEn { get; set; }
        public string GroupQuestionFr { get; set; }
    }
}
