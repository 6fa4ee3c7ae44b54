/*
 * Checks the Import / Export page, which moves game files between the phone's Observations folders
 * and OneDrive's Documents/Observations Import, Export and Backup folders. Each test taps through
 * a PhoneSession, then checks the status list, the toasts and the files in each folder.
 * OneDriveFolder builds the path to one of those OneDrive folders. PhoneWithObservations gives the
 * export and delete tests two games to act on: the sample's North Town game, opened and closed,
 * and a new game with one home goal.
 */
using System.IO;
using Xunit;

namespace ObservAsst.Tests
{
    // The Import / Export page.
    public class ImpExpTests
    {
        static string OneDriveFolder(PhoneSession phone, string folder) => Path.Combine(phone.OneDrive, "Documents", "Observations", folder);

        // The sample imported, the North Town game observed and a new game with a goal in Import.
        static PhoneSession PhoneWithObservations()
        {
            var phone = new PhoneSession();
            phone.Import();
            phone.Do("set swLock off");
            phone.Pick("GameList1", "North Town");
            // A new game is made from its grade, sides and ground, and the list then shows it as
            // Reds V Blues.
            phone.Do("tap btnClose", "tap AddGameB1", "set XGrade U9", "set XHome Reds", "set XAway Blues", "set XGround Park", "tap BtnAdd", "wait 1.2");
            phone.Pick("GameList1", "Reds V Blues");
            // One home goal gives the new game a saved line counted under Game Comments.
            phone.Do("tap btnStart", "tap lblHAG", "tap btnClose");
            return phone;
        }

        [Fact]
        public void ReloadStatusThenImportGamesAndMetadata()
        {
            var phone = new PhoneSession();
            string metadata = Path.Combine(OneDriveFolder(phone, "Export"), "ToDroid Metadata.txt");
            string text = File.ReadAllText(metadata);
            // The metadata file is taken out of OneDrive's Export folder before the page opens,
            // and later written back with its text kept.
            File.Delete(metadata);
            var screen = phone.Do("answer Ok", "tap btnImpExp", "wait 1.2");
            // Before any import, the North Town game is listed as ready for import in green,
            // btnImportGM is offered and btnDelete is not.
            Assert.Contains("Ready For Import {Black} | 2026-12-19 14.10 - North Town V East Vale - U18 Boys at Town Park {Green}", screen);
            Assert.Contains("btnImportGM Button", screen);
            Assert.DoesNotContain("btnDelete", phone.Screen);
            // Import Metadata with the file gone shows this alert.
            Assert.Contains("alert: Alert: Metadata.txt is empty - about to crash [Ok]", phone.Do("tap btnImportM", "wait 1.5"));
            File.WriteAllText(metadata, text);
            // Importing games and metadata marks the game as imported in red, removes btnImportGM
            // and leaves four files in the phone's Export folder.
            screen = phone.Do("tap btnImportGM", "wait 3");
            Assert.Contains("Imported {Black} | 2026-12-19 14.10 - North Town V East Vale - U18 Boys at Town Park {Red}", screen);
            Assert.DoesNotContain("btnImportGM", phone.Screen);
            Assert.Equal(4, phone.Files(Path.Combine(phone.Observations, "Export")).Length);
            // Import Metadata takes up the league name changed in OneDrive's file, and the main
            // page shows it after Cancel.
            File.WriteAllText(metadata, text.Replace("Northern Football League", "Eastern League"));
            Assert.Contains("toast: Metadata and Umpires Refreshed", phone.Do("tap btnImportM", "wait 1.5"));
            Assert.Contains("Label1 Label \"Import / Export Status Refreshed\"", phone.Do("tap btnRefresh"));
            Assert.Contains("lblLeague Label \"Eastern League\"", phone.Do("tap btnCancel", "wait 0.7"));
        }

        [Fact]
        public void ExportSelectedThenAllSendsObservationsAndRemovesTheGame()
        {
            var phone = PhoneWithObservations();
            string observed = "FrPh Game 2026-12-19 14.10 00001001 #U18 Boys# #North Town# V #East Vale# at #Town Park#.txt";
            var screen = phone.Do("tap btnImpExp", "wait 1.2");
            // The new game is listed as new, and North Town as ready to export in blue.
            Assert.Contains("New Game Ready To Be Exported {Black} | ", screen);
            Assert.Contains("Ready To Be Exported {Black} | 2026-12-19 14.10 - North Town V East Vale - U18 Boys at Town Park {Blue}", screen);
            // Export with no game picked, answered No, gives a toast that there is nothing to
            // export.
            Assert.Contains("toast: No games to export", phone.Do("tap btnExport", "answer No"));
            phone.Pick("GameList1", "North Town");
            // Once picked and exported, North Town turns gray and its file lands in OneDrive's
            // Import and Backup folders. Its ToPh file, the FrPh name with the first four
            // characters replaced, leaves both Export folders.
            screen = phone.Do("tap btnExport", "answer Yes", "wait 1.5");
            Assert.Contains("Observations Exported Ready for Windows {Black} | 2026-12-19 14.10 - North Town V East Vale - U18 Boys at Town Park {Gray}", screen);
            Assert.True(File.Exists(Path.Combine(OneDriveFolder(phone, "Import"), observed)));
            Assert.True(File.Exists(Path.Combine(OneDriveFolder(phone, "Backup"), observed)));
            Assert.False(File.Exists(Path.Combine(OneDriveFolder(phone, "Export"), "ToPh" + observed.Substring(4))));
            Assert.False(File.Exists(Path.Combine(phone.Observations, "Export", "ToPh" + observed.Substring(4))));
            // A second export, answered Yes, empties the phone's Import folder.
            phone.Do("tap btnExport", "answer Yes", "wait 1.5");
            Assert.Empty(phone.Files(Path.Combine(phone.Observations, "Import")));
            Assert.Equal(3, phone.Files(OneDriveFolder(phone, "Import")).Length);
        }

        [Fact]
        public void DeleteObservationsCleansesANewGameAndDeleteRemovesGames()
        {
            var phone = PhoneWithObservations();
            // The new game's file is named with the date of the day it was added, so the test
            // builds the name from DateTime.Now.
            string newGame = Path.Combine(phone.Observations, "Import", "FrPh NewG " + System.DateTime.Now.ToString("yyyy-MM-dd") + " 14.10 00000001 #U9# #Reds# V #Blues# at #Park#.txt");
            Assert.Contains("Game Comments\r\n1\r\n", File.ReadAllText(newGame));
            // Delete Observations sets the new game's comment count to 0 and removes North Town's
            // file, leaving only the new game's file in Import.
            phone.Do("tap btnImpExp", "wait 1.2", "tap btnDeleteO", "answer Yes", "wait 1.2");
            Assert.Contains("Game Comments\r\n0\r\n", File.ReadAllText(newGame));
            Assert.Equal(new[] { Path.GetFileName(newGame) }, phone.Files(Path.Combine(phone.Observations, "Import")));
            phone.Pick("GameList1", "Reds V Blues");
            // btnDelete with a game picked removes that game's file.
            phone.Do("tap btnDelete", "wait 1.2");
            Assert.Empty(phone.Files(Path.Combine(phone.Observations, "Import")));
            // btnDelete with nothing picked, answered Yes, clears the phone's Export folder down
            // to the two ToDroid files, and North Town is listed for import again.
            var screen = phone.Do("tap btnDelete", "answer Yes", "wait 1.2");
            Assert.Equal(new[] { "ToDroid Metadata.txt", "ToDroid Umpires.txt" }, phone.Files(Path.Combine(phone.Observations, "Export")));
            Assert.Contains("Ready For Import {Black} | 2026-12-19 14.10 - North Town", screen);
        }
    }
}
