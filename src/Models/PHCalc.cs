/*
 * Stores one answer option with English and French labels, an amount in Montant, and a GroupID
 * that links it to Groups.ID.
 */
using System;

namespace GalroNor.Models
{
    public class PHCalc
    {
        public int ID { get; set; }
        public int GroupID { get; set; }
        public string OptionEn { get; set; }
        public string OptionFr { get; set; }
        public Double Montant { get; set; }
    }
}
