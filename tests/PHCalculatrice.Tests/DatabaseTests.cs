/*
 * Seeds a fresh database in a uniquely named temporary file, then reads back one question, one
 * group's options, one amount and one rate. The assembly attribute turns off parallel runs for all
 * test classes, which share static settings, the proxy and the mail port.
 */
using System;
using System.IO;
using System.Linq;
using GalroNor.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PHCalculatrice.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void SeedsTheQuestionsOptionsAndRatesEveryEstimateRestsOn()
        {
            // RemplireTableau must run before the reads, which see only what it seeded.
            var database = new CalculatriceDatabase(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));
            database.RemplireTableau();

            Assert.Equal("Will the basement have a walkout?", database.GetGroupAsync(3).Result.GroupQuestionEn);
            Assert.Equal(new[] { "Bungalow", "Two-storey" }, database.GetPHCalc(2).OrderBy(o => o.ID).Select(o => o.OptionEn));
            Assert.Equal(-18500, database.GetPHCalcByIdAsync(18).Result.Montant);
            Assert.Equal(5, database.GetRatesAsyncById(1).Result.Rate);
        }
    }
}
