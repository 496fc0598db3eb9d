/*
 * Keeps question groups, answer options and rates in a local SQLite file through one sqlite-net
 * async connection. Construction drops and recreates the Groups, PHCalc and Rates tables, so every
 * new instance starts with empty tables, and RemplireTableau then seeds the question groups,
 * answer options and rates. PHCalc rows point at their group through GroupID, which is how the
 * per-group option lookups find them. Some methods block on the async calls with Wait or Result,
 * while others return tasks for callers to await.
 */
using GalroNor.Models;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GalroNor.Data
{
    public class CalculatriceDatabase
    {
        /// <summary>
        /// Shared by every method below; only the path constructor assigns it.
        /// </summary>
        readonly SQLiteAsyncConnection database;

        /// <summary>
        /// Opens or creates the database file at dbPath and blocks until the schema has been
        /// rebuilt.
        /// </summary>
        public CalculatriceDatabase(string dbPath)
        {
            database = new SQLiteAsyncConnection(dbPath, true);
            // Dropping first discards any rows left from an earlier run, so old seed rows cannot
            // carry over; each Wait blocks the calling thread until that step finishes.
            database.DropTableAsync<Groups>().Wait();
            database.DropTableAsync<PHCalc>().Wait();
            database.DropTableAsync<Rates>().Wait();


            // Tables are recreated from the model classes' public properties, so adding a property
            // to Groups, PHCalc or Rates adds a column here.
            database.CreateTableAsync<Groups>().Wait();
            database.CreateTableAsync<PHCalc>().Wait();
            database.CreateTableAsync<Rates>().Wait();

        }

        /// <summary>
        /// Seeds every row with a fixed ID, one insert at a time, because each Wait finishes one
        /// insert before the next starts. Run it after construction, since the constructor leaves
        /// the tables empty.
        /// </summary>
        public void RemplireTableau()
        {

            // Group IDs 1 to 10 are the keys that the PHCalc rows below reference through GroupID.
            database.InsertAsync(new Groups()
            {
                ID = 1,
                GroupNameEn = "Type of Home",
                GroupNameFr = "Type de maison",
                GroupQuestionEn = "What type of home are you considering? (choose one)",
                GroupQuestionFr = "Quel type de maison préférez-vous? (Faites un choix seulement)"
            }).Wait();


            database.InsertAsync(new Groups()
            {
                ID = 2,
                GroupNameEn = "Footprint",
                GroupNameFr = "Empattement",
                GroupQuestionEn = "What type of footprint will your new home have? (choose one)",
                GroupQuestionFr = "Quel sera l'empattement de votre nouvelle maison? (Faites un choix seulement)",
            }).Wait();

            database.InsertAsync(new Groups()
            {
                ID = 3,
                GroupNameEn = "Foundation",
                GroupNameFr = "Fondation",
                GroupQuestionEn = "Will the basement have a walkout?",
                GroupQuestionFr = "Est-ce que le sous-sol requiert un design avec un débrayage (sorties aux sous-sol)?",
            }).Wait();

            database.InsertAsync(new Groups()
            {
                ID = 4,
                GroupNameEn = "Garage",
                GroupNameFr = "Garage",
                GroupQuestionEn = "Will your house have a garage? (choose one if a garage will be included)",
                GroupQuestionFr = "Votre maison aura-t-elle un garage? (Faites un choix seulement)"
            }).Wait();

            database.InsertAsync(new Groups()
            {
                ID = 5,
                GroupNameEn = "Finishes and Options",
                GroupNameFr = "Les Finitions",
                GroupQuestionEn = "Tell us about your preference for how you will finish your home (choose one)",
                GroupQuestionFr = "Comment prévoyez-vous l’intérieur de votre maison? "
            }).Wait();

            // Group 6 reuses group 5's names and differs only in its question, so code must tell
            // the two apart by ID, not by name.
            database.InsertAsync(new Groups()
            {
                ID = 6,
                GroupNameEn = "Finishes and Options",
                GroupNameFr = "Les Finitions",
                GroupQuestionEn = "Will the basement be finished?",
                GroupQuestionFr = "Le sous-sol sera-t-il aménagé? "
            }).Wait();

            database.InsertAsync(new Groups()
            {
                ID = 7,
                GroupNameEn = "About Your Land",
                GroupNameFr = "À propos de votre terrain",
                GroupQuestionEn = "Will you require a well and septic system?",
                GroupQuestionFr = "Aurez-vous besoin d'un puits et une fosse septique?"
            }).Wait();

            // Groups 8 and 9 get no PHCalc rows, so GetPHCalc for either of them returns an empty
            // list.
            database.InsertAsync(new Groups()
            {
                ID = 8,
                GroupNameEn = "Square Footage",
                GroupNameFr = "Pieds carrés",
                GroupQuestionEn = "How many square feet of living space, excluding the basement and garage?",
                GroupQuestionFr = "Combien de pieds carrés votre nouvelle maison aura t’elle, excluant le garage et le sous-sol?"
            }).Wait();

            database.InsertAsync(new Groups()
            {
                ID = 9,
                GroupNameEn = "Square Meters",
                GroupNameFr = "Mètres carrés",
                GroupQuestionEn = "How many square meters of living space, excluding the basement and garage?",
                GroupQuestionFr = "Combien de mètres carrés votre nouvelle maison aura t’elle, excluant le garage et le sous-sol?"
            }).Wait();

            // Group 10 holds the result labels; its six PHCalc rows, IDs 19 to 24, are all seeded
            // with Montant 0.
            database.InsertAsync(new Groups()
            {
                ID = 10,
                GroupNameEn = "Results",
                GroupNameFr = "Résultats",
                GroupQuestionEn = "Estimated cost to build your home: ",
                GroupQuestionFr = "Coût estimé pour construire votre maison:"
            }).Wait();

            // Rates are read back one at a time by ID through GetRatesAsyncById.
            database.InsertAsync(new Rates()
            {
                ID = 1,
                Name = "Rate per thousand",
                Rate = 5
            }).Wait();

            database.InsertAsync(new Rates()
            {
                ID = 2,
                Name = "Premium for an equivalent non-Brightfield home construction",
                Rate = 25
            }).Wait();
            // Options are grouped by GroupID: groups 1 and 4 have four rows each (IDs 1 to 4 and 9
            // to 12), while groups 2, 3, 5, 6 and 7 have two each.
            database.InsertAsync(new PHCalc() { ID = 1, GroupID = 1, OptionEn = "Conventional Home", OptionFr = "Maison conventionnelle", Montant = 200 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 2, GroupID = 1, OptionEn = "Engineered Log Home (square logs)", OptionFr = "Pièce sur pièce", Montant = 225 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 3, GroupID = 1, OptionEn = "Timber Frame Home", OptionFr = "Maison en poutre et poteau", Montant = 325 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 4, GroupID = 1, OptionEn = "Conventional-Timber Frame Hybrid Home", OptionFr = "Poutre et poteau hybride", Montant = 225 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 5, GroupID = 2, OptionEn = "Bungalow", OptionFr = "Plain-pied", Montant = 15 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 6, GroupID = 2, OptionEn = "Two-storey", OptionFr = "Deux étages", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 7, GroupID = 3, OptionEn = "Yes", OptionFr = "Oui", Montant = 15000 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 8, GroupID = 3, OptionEn = "No", OptionFr = "Non", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 9, GroupID = 4, OptionEn = "Single bay garage attached to house", OptionFr = "Garage à baie unique, attenant à la maison", Montant = 25000 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 10, GroupID = 4, OptionEn = "Double bay garage attached to house", OptionFr = "Garage à 2 baies, attenant à la maison", Montant = 35000 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 11, GroupID = 4, OptionEn = "Single-bay detached garage (separate structure)", OptionFr = "Garage à baie unique, détaché (structure distincte)", Montant = 45000 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 12, GroupID = 4, OptionEn = "Two-bay detached garage (separate structure)", OptionFr = "Garage à 2 baies, détaché (structure distincte)", Montant = 55000 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 13, GroupID = 5, OptionEn = "It will have standard quality finishes", OptionFr = "Finitions de qualité standard", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 14, GroupID = 5, OptionEn = "It will have premium finishes (e.g., plumbing, electrical, flooring, doors, trim)", OptionFr = "Finitions de haute gamme (plomberie, électricité, planchers, portes, moulures)", Montant = 15 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 15, GroupID = 6, OptionEn = "Yes", OptionFr = "Oui", Montant = 30000 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 16, GroupID = 6, OptionEn = "No", OptionFr = "Non", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 17, GroupID = 7, OptionEn = "Yes", OptionFr = "Oui", Montant = 0 }).Wait();
            // Montant may be negative; this row carries -18500 while its Yes counterpart carries
            // 0.
            database.InsertAsync(new PHCalc() { ID = 18, GroupID = 7, OptionEn = "No", OptionFr = "Non", Montant = -18500 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 19, GroupID = 10, OptionEn = "Cost to build Home, excluding cost of land", OptionFr = "Coût pour construire la maison, hors du coût du terrain", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 20, GroupID = 10, OptionEn = "Cost per square meter of living space, excluding garage", OptionFr = "Coût au mètre carré de surface habitable, hors le garage", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 21, GroupID = 10, OptionEn = "Cost per square foot of living space, excluding garage", OptionFr = "Coût au pied carré de surface habitable, hors le garage", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 22, GroupID = 10, OptionEn = "Sample monthly mortgage cost, 25 years at 3.5%, 25% down", OptionFr = "Coût mensuel de l'hypothèque, 25 ans à 3,5%, dépôt de 25% - approximatif", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 23, GroupID = 10, OptionEn = "Cost of building using conventional contracting and materials", OptionFr = "Coût de la construction à l'aide de contrats conventionnels et matériaux", Montant = 0 }).Wait();
            database.InsertAsync(new PHCalc() { ID = 24, GroupID = 10, OptionEn = "Your estimated savings when you build with Brightfield", OptionFr = "Vos économies estimées lorsque vous construisez avec Brightfield", Montant = 0 }).Wait();

        }

        /// <summary>
        /// Creates an instance without opening any connection.
        /// </summary>
        public CalculatriceDatabase()
        {
        }

        public List<Groups> GetGroups()
        {
            // Result blocks the caller until the whole Groups table has been read into a list; an
            // empty table gives an empty list.
            return database.Table<Groups>().ToListAsync().Result;
        }
        public async Task<Groups> GetGroupAsync(int idGroup)
        {
            // FirstOrDefaultAsync yields null when no group has this ID, for example 11 with the
            // seeded data; ConfigureAwait(false) lets the return run off the caller's
            // synchronization context.
            var groups = await database.Table<Groups>().Where(g => g.ID == idGroup).FirstOrDefaultAsync().ConfigureAwait(false);
            return groups;
        }

        public async Task<PHCalc> GetPHCalcByIdAsync(int idphCalc)
        {
            // Returns null when no option has this ID, such as 0 or 25 with the seeded rows.
            var phcalc = await database.Table<PHCalc>().Where(g => g.ID == idphCalc).FirstOrDefaultAsync().ConfigureAwait(false);
            return phcalc;
        }
        public async Task<List<PHCalc>> GetPHCalcAsync(int idGroup)
        {
            // Returns every option whose GroupID matches, for example two rows (IDs 5 and 6) for
            // group 2; a group with no options gives an empty list, not null.
            var phcalc = await database.Table<PHCalc>().Where(q => q.GroupID == idGroup).ToListAsync().ConfigureAwait(false);
            return phcalc;
        }
        public List<PHCalc> GetPHCalc(int idGroup)
        {
            // Blocking twin of GetPHCalcAsync with the same filter, but Result holds the calling
            // thread until the query completes.
            return database.Table<PHCalc>().Where(q => q.GroupID == idGroup).ToListAsync().Result;
        }

        public async Task<Rates> GetRatesAsyncById(int idRate)
        {
            // Null when no rate has this ID; the seed data defines only IDs 1 and 2.
            var rates = await database.Table<Rates>().Where(g => g.ID == idRate).FirstOrDefaultAsync().ConfigureAwait(false);
            return rates;

        }

        /// <summary>
        /// UpdateAsync only changes rows already stored and never inserts a new one; the task's
        /// value is the number of rows it affected.
        /// </summary>
        public Task<int> SaveItemAsync(PHCalc phCalc)
        {
            return database.UpdateAsync(phCalc);
        }

        /// <summary>
        /// The three DeleteItemAsync overloads are picked by the argument's static type. Each one
        /// removes the given object's row from that type's table and returns the count of deleted
        /// rows.
        /// </summary>
        public Task<int> DeleteItemAsync(PHCalc phCalc)
        {
            return database.DeleteAsync(phCalc);
        }
        public Task<int> DeleteItemAsync(Rates rates)
        {
            return database.DeleteAsync(rates);
        }

        public Task<int> DeleteItemAsync(Groups groups)
        {
            return database.DeleteAsync(groups);
        }
    }
}
