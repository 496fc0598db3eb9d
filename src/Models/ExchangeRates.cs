/*
 * Holds an exchange-rate payload as metadata strings plus a map from currency code to rate.
 */
namespace GalroNor.Models
{
    public class ExchangeRates
    {
        public string disclaimer { get; set; }
        public string license { get; set; }
        public string timestamp { get; set; }
        /// <summary>
        /// The @ escapes the keyword, so the property is named base.
        /// </summary>
        public string @base { get; set; }
        public System.Collections.Generic.Dictionary<string, float> rates { get; set; }
    }
}
