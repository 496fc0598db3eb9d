/*
 * Stores a named numeric rate that is looked up by ID.
 */
using System;

namespace GalroNor.Models
{
    public class Rates
    {
        public int ID { get; set; }
        public string Name { get; set; }

        public Double Rate { get; set; }
    }
}
