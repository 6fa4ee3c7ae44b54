/*
 * Drives the app's main page through PhoneSession, which starts the app on fresh temporary phone
 * and OneDrive folders and replays screen commands ("tap", "set", "pick", "answer", "wait"),
 * returning what each one printed. Each test checks both the printed screen and the files the app
 * leaves under the Observations folder. Restart stands in for a new process, so anything still
 * shown after it must have come from those files. Most tests begin with Import, which answers the
 * first missing-metadata alert and imports the sample games.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ObservAsst.Tests
{
    // The main page, Profile, Phone, Add Game and Settings.
    public class MainPageTests
    {
        [Fact]
        public void StartAsksForMetadataThenImportListsTheSampleGames()
        {
            var phone = new PhoneSession();
            Assert.Contains("alert: Alert: Metadata.txt is empty", phone.Screen);
            Assert.True(Directory.Exists(Path.Combine(phone.Observations, "Import")));
            // Before any import, Refresh cannot load anything and raises the same missing-metadata
            // alert again.
            Assert.Contains("alert: Alert: Metadata.txt is empty - about to crash [Ok]", phone.Do("tap RefreshB2"));
            var screen = phone.Import();
            Assert.Contains("North Town V East Vale - U18 Boys at Town Park", screen);
            // With the two sample games listed, picking row 2 gives a message naming the missing
            // row instead of failing the session.
            Assert.Contains("no row 2 in GameList1", phone.Do("pick GameList1 2"));
            Assert.Contains("West Hill V South Bay - Seniors at Bay Oval", screen);
            Assert.Contains("lblLeague Label \"Northern Football League\"", screen);
            // Restart clears all static state, so the games and league shown afterwards were read
            // back from the files the import wrote.
            phone.Restart();
            Assert.Contains("North Town V East Vale", phone.Screen);
            Assert.DoesNotContain("alert:", phone.Screen);
            // Storage that can't be written leaves only Restart.
            string litmus = Path.Combine(phone.Observations, "LitmusTest.txt");
            // Deleting the file first lets CreateDirectory put a folder at that exact path, so any
            // attempt to write the file there fails.
            File.Delete(litmus);
            Directory.CreateDirectory(litmus);
            phone.Restart();
            Assert.Contains("alert: Alert: First Accept Permissions - Then Restart", phone.Screen);
            // With storage unwritable, the import/export and phone buttons are left off the page.
            Assert.DoesNotContain("btnImpExp", phone.Screen);
            Assert.DoesNotContain("PhoneB1", phone.Screen);
        }

        [Fact]
        public void OptionSwitchesAreSavedAndShownAfterRestart()
        {
            var phone = new PhoneSession();
            phone.Import();
            // Turning score and time-on off leaves the link and comment switches showing "on" but
            // disabled.
            var screen = phone.Do("set swScore off", "set swTimeon off");
            Assert.Contains("swLink Switch \"on\" (disabled)", screen);
            Assert.Contains("swComm Switch \"on\" (disabled)", screen);
            // Score off is stored as "No Scores" in ScoreDefault.txt, and that file is what
            // restores the switch after Restart.
            Assert.Equal("No Scores", File.ReadAllText(Path.Combine(phone.Observations, "ScoreDefault.txt")).Trim());
            phone.Restart();
            Assert.Contains("swScore Switch \"off\"", phone.Screen);
            Assert.Contains("swTimeon Switch \"off\"", phone.Screen);
            Assert.Contains("swLink Switch \"on\" (disabled)", phone.Screen);
            Assert.Contains("swComm Switch \"on\" (disabled)", phone.Screen);
            // A disabled switch refuses a "set" and reports why.
            Assert.Contains("swComm is disabled", phone.Do("set swComm off"));
        }

        [Fact]
        public void RefreshReloadsMetadataAndGamesFromTheFiles()
        {
            var phone = new PhoneSession();
            phone.Import();
            string export = Path.Combine(phone.Observations, "Export");
            string metadata = Path.Combine(export, "ToDroid Metadata.txt");
            // The league name is changed only in the file, so the page shows the old name until
            // Refresh reads the file again.
            File.WriteAllText(metadata, File.ReadAllText(metadata).Replace("Northern Football League", "Southern League"));
            // The game name packs the date, time, an eight-digit number and #-delimited grade,
            // home, away and ground. Refresh lists this one as "2026-12-21 09.00 - Hill V Dale -
            // U12 at Oval".
            File.WriteAllText(Path.Combine(export, "ToPh Game 2026-12-21 09.00 00001003 #U12# #Hill# V #Dale# at #Oval#.txt"), "");
            var screen = phone.Do("tap RefreshB2");
            Assert.Contains("lblLeague Label \"Southern League\"", screen);
            Assert.Contains("2026-12-21 09.00 - Hill V Dale - U12 at Oval", screen);
        }

        [Fact]
        public void ExportSendsThePhonesObservationsToOneDrive()
        {
            var phone = new PhoneSession();
            phone.Import();
            phone.Pick("GameList1", "North Town");
            phone.Do("tap btnClose");
            // Opening and closing one game leaves exactly one file in Import. Single throws if
            // there are none or several.
            string file = phone.Files(Path.Combine(phone.Observations, "Import")).Single();
            // The wait gives the export time to finish before the folders are checked.
            var screen = phone.Do("tap ExportB1", "answer Yes", "wait 1.5");
            Assert.Contains("toast: Games Exported From Device", screen);
            // The export moves the file out of the phone's Import folder and leaves same-named
            // copies in OneDrive's Import and Backup folders.
            Assert.Empty(phone.Files(Path.Combine(phone.Observations, "Import")));
            Assert.True(File.Exists(Path.Combine(phone.OneDrive, "Documents", "Observations", "Import", file)));
            Assert.True(File.Exists(Path.Combine(phone.OneDrive, "Documents", "Observations", "Backup", file)));
        }

        [Fact]
        public void ProfileIdIsSavedReadBackAndPutOnTheClipboard()
        {
            var phone = new PhoneSession();
            // The first answer dismisses the missing-metadata alert. Once a profile id is saved,
            // Import puts that id on the clipboard.
            Assert.Contains("clipboard: observer@example.com", phone.Do("answer Ok", "tap ProfileB1", "set ODId observer@example.com", "tap BtnSave", "tap ImportB1"));
            // The profile is stored as a single OneDrivId='…' line, which Restart reads back into
            // the editor.
            Assert.Equal("OneDrivId='observer@example.com'", File.ReadAllText(Path.Combine(phone.Observations, "Profile.txt")).Trim());
            phone.Restart();
            Assert.Contains("ODId Editor \"observer@example.com\"", phone.Do("tap ProfileB1"));
        }

        [Fact]
        public void PhoneListCallsTheNumberAsNormalised()
        {
            var phone = new PhoneSession();
            phone.Import();
            phone.Do("tap PhoneB1");
            phone.Pick("UmpList", "Bob O'Bound");
            var screen = phone.Do("tap BtnPhone1");
            // The confirmation sheet shows the number already normalised, and the CALL intent is
            // only sent after Yes.
            Assert.Contains("sheet: Phone Bob O'Bound on 9555 1234 ? [Yes] [No]", screen);
            Assert.Contains("intent: android.intent.action.CALL tel: 9555 1234", phone.Do("answer Yes"));
            // An umpires file that can't be read lists nobody, not the metadata's lines.
            string umpires = Path.Combine(phone.Observations, "Export", "ToDroid Umpires.txt");
            File.Delete(umpires);
            // A folder at the umpires file's path makes the read fail.
            Directory.CreateDirectory(umpires);
            phone.Restart();
            phone.Do("answer Ok", "tap PhoneB1");
            // "  0: " is how the first list row starts (see Row), so no row at all was listed.
            Assert.DoesNotContain("  0: ", phone.Screen);
        }

        [Fact]
        public void AddGameWritesANewGameFileAndCancelAddsNothing()
        {
            var phone = new PhoneSession();
            phone.Import();
            // Cancel followed by the wait must leave the Import folder empty.
            phone.Do("tap AddGameB1", "tap BtnCancel", "wait 1.2");
            Assert.Empty(phone.Files(Path.Combine(phone.Observations, "Import")));
            // "3.45" is rejected with the hh.mm alert, which the next call dismisses with "OK".
            Assert.Contains("alert: Alert: Invalid time given 'hh.mm'", phone.Do("tap AddGameB1", "set XTime 3.45", "tap BtnAdd"));
            var screen = phone.Do("answer OK", "set XDate 2026-12-27", "set XTime 15.45", "set XGrade U16 Girls",
                "set XHome Red Hill", "set XAway Blue Lake", "set XGround Lake Park", "tap BtnAdd", "wait 1.2");
            Assert.Contains("2026-12-27 15.45 - Red Hill V Blue Lake - U16 Girls at Lake Park", screen);
            phone.Pick("GameList1", "Red Hill");
            // Tapping time-on flips the button to "Time Off". Closing the game writes its file.
            Assert.Contains("btnTimeon Button \"Time Off\"", phone.Do("tap btnTimeon", "tap btnClose", "wait 1.2"));
            // A game added on the phone is named "FrPh NewG" and takes number 00000001 as the
            // first one.
            Assert.Equal(new[] { "FrPh NewG 2026-12-27 15.45 00000001 #U16 Girls# #Red Hill# V #Blue Lake# at #Lake Park#.txt" },
                phone.Files(Path.Combine(phone.Observations, "Import")));
            // After a Refresh the next game still takes the next number.
            phone.Do("tap RefreshB2", "tap AddGameB1", "set XDate 2026-12-28", "set XTime 10.00", "tap BtnAdd", "wait 1.2");
            // Fields left blank come out as empty "##" pairs. The number moves on to 00000002 even
            // though Refresh reloaded everything in between.
            Assert.Contains("FrPh NewG 2026-12-28 10.00 00000002 ## ## V ## at ##.txt", phone.Files(Path.Combine(phone.Observations, "Import")));
        }

        [Fact]
        public void SettingsSaveStandAloneAndFactoryReset()
        {
            var phone = new PhoneSession();
            // An empty length is rejected before anything is saved. The alert is answered at the
            // start of the next call.
            Assert.Contains("alert: Error: Invalid number given", phone.Do("answer Ok", "tap SettingsB1", "set XLength", "tap SaveB1"));
            phone.Do("answer Ok", "set XLeague Club Games", "set XLength 15", "tap SaveB1", "wait 1.2");
            string metadata = File.ReadAllText(Path.Combine(phone.Observations, "Export", "ToDroid Metadata.txt"));
            // Settings are saved as one quoted record, with the league name fifth and the period
            // length last.
            Assert.Contains("'Quarter','Q','4','Umpire','Club Games','','Standalone Version','15'", metadata);
            Assert.Contains("lblLeague Label \"Club Games\"", phone.Do("tap RefreshB2"));
            // Even though Cancel is tapped, SAloneDefault.txt still ends up holding "SAlone", and
            // after Refresh the page switches to stand-alone mode.
            phone.Do("tap SettingsB1", "set swSAlone on", "tap CancelB1", "wait 1.2", "tap RefreshB2");
            var screen = phone.Screen;
            Assert.Equal("SAlone", File.ReadAllText(Path.Combine(phone.Observations, "SAloneDefault.txt")).Trim());
            Assert.DoesNotContain("btnImpExp", screen);
            Assert.DoesNotContain("PhoneB1", screen);
            Assert.DoesNotContain("swScore", screen);
            // Reset asks for confirmation twice. Both answers remove the metadata file, which
            // brings back the empty-metadata alert.
            phone.Do("tap SettingsB1", "tap Reset1", "answer Yes", "answer Yes", "wait 1.2");
            Assert.False(File.Exists(Path.Combine(phone.Observations, "Export", "ToDroid Metadata.txt")));
            Assert.Contains("alert: Alert: Metadata.txt is empty", phone.Screen);
        }
    }
}
