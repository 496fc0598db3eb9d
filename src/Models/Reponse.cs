/*
 * Records one answer: the group and question text, the chosen PHCalc option and an amount.
 */
using System;

namespace GalroNor.Models
{
    public class Reponse
    {

        public int Id { get; set; }
        public string GroupQuestion { get; set; }
        public string Question { get; set; }
        public PHCalc AnswerSelected { get; set; }

        public Double Montant { get; set; }

    }
}
