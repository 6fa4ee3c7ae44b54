/*
 * Checks the Game page through a PhoneSession: the clock and its periods, scoring, the Scores
 * page, adding and calling umpires, and what is saved and read back. OpenGame, which CommentTests
 * also uses, imports the sample, turns the lock switch off and opens the North Town game.
 * Observations reads that game's saved file from the phone's Import folder by the fixed name
 * Observed, so tests can assert the exact lines the app writes. Several tests call Restart to show
 * that saved state is restored when the game is reopened.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xunit;

namespace ObservAsst.Tests
{
    // The Game page, its clock, score, Scores page, umpires and saving.
    public class GameTests
    {
        /// <summary>
        /// This is the name of the North Town game's saved file in the phone's Import folder.
        /// Observations reads it by this exact name, so File.ReadAllText throws
        /// FileNotFoundException if the app saves the game under any other name.
        /// </summary>
        const string Observed = "FrPh Game 2026-12-19 14.10 00001001 #U18 Boys# #North Town# V #East Vale# at #Town Park#.txt";

        // The sample imported, the lock off, and the North Town game open.
        internal static PhoneSession OpenGame()
        {
            var phone = new PhoneSession();
            phone.Import();
            // With the switch off, the umpire list can be used at once; ClockRuns shows that with
            // it on, btnLock hides and shows the list.
            phone.Do("set swLock off");
            phone.Pick("GameList1", "North Town");
            return phone;
        }

        /// <summary>
        /// Headings and counts sit on lines of their own ended by \r\n, which the asserted strings
        /// include.
        /// </summary>
        internal static string Observations(PhoneSession phone) => File.ReadAllText(Path.Combine(phone.Observations, "Import", Observed));

        [Fact]
        public void OpenShowsTheGameItsUmpiresAndSavedObservations()
        {
            var phone = OpenGame();
            Assert.Contains("lblTitle Label \"2026-12-19 - 14:10 \nU18 Boys : North Town V East Vale\nat Town Park\"", phone.Screen);
            Assert.Contains("Boundary {Navy} | Bob O'Bound {Black}", phone.Screen);
            // Exactly four lines carry both a navy group and a red type, which is the comment-line
            // format, so the sample's saved comments are listed.
            Assert.Equal(4, phone.Screen.Split('\n').Count(l => l.Contains("{Navy} | ") && l.Contains("{Red}")));
            // A comment holding a ';' and a goal removed below zero are read back.
            phone.Pick("UmpList", "Alex Field");
            phone.Do("tap BtnQ1", "tap BtnGood", "pick PCommList 0", "set XComment Good; keep it up", "tap BtnSave", "wait 0.7");
            // An away goal is added, then removal mode through lblXXX and a home goal tap take a
            // home goal away from zero. btnStart ends Q1 and btnClose saves.
            phone.Do("tap btnStart", "tap lblAAG", "tap lblXXX", "tap lblHAG", "tap btnStart", "tap btnClose");
            phone.Restart();
            phone.Pick("GameList1", "North Town");
            // Read back after Restart, a goal counts 6 points, so away has 6 and the removal has
            // taken home down to -6 rather than stopping at zero.
            Assert.Contains("lblAG Label \"1\"", phone.Screen);
            Assert.Contains("lblAP Label \"6\"", phone.Screen);
            Assert.Contains("lblHP Label \"-6\"", phone.Screen);
            phone.Pick("UmpList", "Alex Field");
            // The comment containing a semicolon comes back whole, and the Q1 Ended state is
            // restored.
            Assert.Contains("| Good; keep it up", phone.Do("tap BtnCancel", "wait 0.7"));
            Assert.Contains("lblQtr Label \"Q1 Ended\"", phone.Screen);
            Assert.Contains("btnStart Button \"For Next Q\"", phone.Screen);
        }

        [Fact]
        public void ClockRunsPeriodsToTheEndAndRecycles()
        {
            var phone = OpenGame();
            // Tapping btnTimeon stops the time-on clock and relabels the button Time On; lblTimeon
            // then stays unchanged across a wait.
            var screen = phone.Do("tap btnStart", "tap btnTimeon", "wait 1.2");
            Assert.Contains("btnTimeon Button \"Time On\"", screen);
            string frozen = screen.Split('\n').First(l => l.StartsWith("lblTimeon"));
            Assert.Contains(frozen, phone.Do("wait 1.2"));
            Assert.Contains("btnTimeon Button \"Time Off\"", phone.Do("tap btnTimeon"));
            // An empty adjustment is refused with the mm.ss format alert.
            Assert.Contains("alert: Alert: Invalid time given 'mm.ss'", phone.Do("tap btnAdj"));
            // Entering 19.58 sets the clock to 19:58; within 2.5 seconds it passes 20:00 and the
            // guard tone plays.
            screen = phone.Do("answer OK", "set Adj 19.58", "tap btnAdj", "wait 2.5");
            Assert.Contains("tone: CdmaAlertCallGuard", screen);
            Assert.Contains("lblTime Label \"20:0", screen);
            screen = phone.Do("tap lblHAB", "tap btnStart");
            Assert.Contains("lblQtr Label \"Q1 Ended\"", screen);
            // Ending Q1 saves the quarter's home score, which holds the one behind just tapped.
            Assert.Contains("'Qtr Home Score','qh','0','','0-1-1'", Observations(phone));
            // Three taps start Q2, end Q2 and start Q3; the next tap ends Q3 and the button offers
            // the last quarter.
            phone.Do("tap btnStart", "tap btnStart", "tap btnStart");
            Assert.Contains("btnStart Button \"for Last Q\"", phone.Do("tap btnStart"));
            // Starting and ending Q4 leaves the game ready to recycle, and recycling resets it to
            // quarter 0 and brings back btnAddUmp.
            screen = phone.Do("tap btnStart", "tap btnStart");
            Assert.Contains("btnStart Button \"to Recycle Game\"", screen);
            screen = phone.Do("tap btnStart");
            Assert.Contains("btnStart Button \"to Start Game\"", screen);
            Assert.Contains("btnAddUmp Button", screen);
            Assert.Contains("Current Quarter\r\n'0'", Observations(phone));
            // With the lock switch on, the first tap of btnLock relabels it Unlock and hides
            // UmpList, and a second tap shows the list again.
            phone.Do("tap btnClose", "set swLock on");
            phone.Pick("GameList1", "North Town");
            Assert.Contains("btnLock Button \"Unlock\"", phone.Do("tap btnLock"));
            Assert.DoesNotContain("UmpList", phone.Screen);
            Assert.Contains("UmpList", phone.Do("tap btnLock"));
        }

        [Fact]
        public void ScoringAddsAndRemovesGoalsAndBehinds()
        {
            var phone = OpenGame();
            // After two home goal taps, the returned screen still holds the goal toast.
            var screen = phone.Do("tap btnStart", "tap lblHAG", "tap lblHAG");
            Assert.Contains("toast: Goal Added to North Town", screen);
            // Then come a home behind and an away behind, removal mode, and one home goal tap that
            // removes a goal before closing.
            phone.Do("tap lblHAB", "tap lblAAB", "tap lblXXX", "tap lblHAG", "tap btnClose");
            screen = phone.Pick("GameList1", "North Town");
            Assert.Contains("lblXXX Label \"For Removal\"", screen);
            Assert.Contains("lblHG Label \"1\"", screen);
            Assert.Contains("lblHB Label \"1\"", screen);
            // Home has two goals less one removed plus one behind, 6 + 1 = 7; away has only its
            // behind, 1.
            Assert.Contains("lblHP Label \"7\"", screen);
            Assert.Contains("lblAP Label \"1\"", screen);
            Assert.Contains("'Remove Home Goal','rhg','0','','North Town Goal REMOVED!'", Observations(phone));
        }

        [Fact]
        public void ScoresPageShowsTheTableAndSendsTheWorm()
        {
            var phone = OpenGame();
            // A home goal and an away behind in Q1, then an away goal in Q2.
            phone.Do("tap btnStart", "tap lblHAG", "tap lblAAB", "tap btnStart", "tap btnStart", "tap lblAAG");
            var screen = phone.Do("tap btnScore", "wait 0.3");
            Assert.Contains("lblHomeQ1P Label \"6\"", screen);
            Assert.Contains("lblAwayQ1B Label \"1\"", screen);
            // The away total of 7 is the Q1 behind plus the Q2 goal, 1 + 6.
            Assert.Contains("lblAP Label \"7\"", screen);
            // Send writes a capture to Documents/screenimage.png under the phone folder and opens
            // a chooser with that file as STREAM. The first page header in the returned text is
            // the Game page's.
            screen = phone.Do("tap btnSend");
            string image = Path.Combine(phone.Phone, "Documents", "screenimage.png");
            Assert.Contains("intent: android.intent.action.CHOOSER TITLE=Send Score Via", screen);
            Assert.Contains("STREAM=file:///" + image, screen);
            Assert.StartsWith("=== Game", screen.Substring(screen.IndexOf("===")));
            // The saved image holds navy pixels, so the drawn worm reached the capture.
            using (var bitmap = SKBitmap.Decode(image))
                Assert.Contains(bitmap.Pixels, p => p == SKColors.Navy);
        }

        [Fact]
        public void AddUmpireFromTheListOrAsANewPerson()
        {
            var phone = OpenGame();
            // BtnT1 chooses the Field role and BtnT2 the Boundary role, as the toast and list
            // lines show.
            phone.Do("tap btnAddUmp", "tap BtnT1");
            phone.Pick("UmpList", "Eli Field");
            var screen = phone.Do("tap BtnAdd", "wait 0.7");
            Assert.Contains("toast: Field Umpire Eli Field Added To Game", screen);
            Assert.Contains("Field {Navy} | Eli Field {Black}", screen);
            // Typing a name and then clearing it leaves the name empty, which BtnAdd refuses.
            screen = phone.Do("tap btnAddUmp", "tap BtnT2", "tap BtnAddNewUmp", "set UN x", "set UN", "tap BtnAdd");
            Assert.Contains("alert: Error: Invalid New Umpire, Please provide at least an Umpire name [Ok]", screen);
            screen = phone.Do("answer Ok", "set UN Sam New", "tap BtnAdd", "wait 0.7");
            Assert.Contains("Boundary {Navy} | Sam New {Black}", screen);
            // The new person is saved with '-1' and the role name, its code and 'Senior'.
            Assert.Contains("'1001','-1','Sam New','Boundary','b','Senior'", Observations(phone));
            // Reopened, the game lists its new person once among the people to phone.
            phone.Do("tap btnClose", "wait 0.5");
            phone.Pick("GameList1", "North Town");
            phone.Do("tap btnClose", "wait 0.5", "tap PhoneB1");
            // Once the game is reopened, the phone list shows the new person once and has no entry
            // with a blank name.
            Assert.Single(phone.Screen.Split('\n'), l => l.Contains(": Sam New"));
            Assert.DoesNotContain(phone.Screen.Split('\n'), l => l.EndsWith(": "));
        }

        [Fact]
        public void WhenObservedIsSavedWithTheGame()
        {
            var phone = OpenGame();
            // The editor opens with the sample's saved text; after BtnSave and closing, the file
            // holds the new text instead.
            Assert.Contains("ODId Editor \"Quarters 1 and 2\"", phone.Do("tap btnWhenObs"));
            phone.Do("set ODId Third quarter only", "tap BtnSave", "tap btnClose");
            Assert.Contains("When Observed\r\n'Third quarter only'\r\n", Observations(phone));
        }

        [Fact]
        public void PhoneFromTheGameCallsAnUmpire()
        {
            var phone = OpenGame();
            phone.Do("tap PhoneB1");
            phone.Pick("UmpList", "Dana Goal");
            // Answering Yes to the confirm opens a call intent with this umpire's stored number.
            Assert.Contains("intent: android.intent.action.CALL tel: 0444 555 666", phone.Do("tap BtnPhone1", "answer Yes"));
        }

        [Fact]
        public void BackSavesAndReopeningResumesARunningPeriod()
        {
            var phone = OpenGame();
            // The clock runs for about a second before the session is restarted.
            phone.Do("tap btnStart", "wait 1.2");
            // Closed without Close or Back: the start's own save holds the countdown's target.
            phone.Restart();
            var screen = phone.Pick("GameList1", "North Town");
            Assert.Contains("lblQtr Label \"Q1\"", screen);
            // On reopening, the period resumes from its saved start: 1 to 9 seconds have elapsed,
            // and time-on counts down from 20:00, so it reads 19:50 to 19:59.
            Assert.Matches("lblTime Label \"00:0[1-9]\"", screen);
            Assert.Matches("lblTimeon Label \"19:5[0-9]\"", screen);
            // A behind, time off, then Back, which saves with the period still marked as running.
            phone.Do("tap lblHAB", "tap btnTimeon", "back");
            Assert.Contains("Quarter Running\r\n'Y'", Observations(phone));
            // A countdown stopped past zero carries on from there.
            File.WriteAllText(Path.Combine(phone.Observations, "Import", Observed), Regex.Replace(Observations(phone), "'STOPPED','[^']*'", "'STOPPED','-00:03'"));
            phone.Restart();
            // The forced stopped value of -00:03 shows as it is. With time back on, the countdown
            // keeps going below zero to -00:04 or -00:05, the quarter still waits to be ended, and
            // the behind is kept.
            Assert.Contains("lblTimeon Label \"-00:03\"", phone.Pick("GameList1", "North Town"));
            screen = phone.Do("tap btnTimeon", "wait 1.5");
            Assert.Matches("lblTimeon Label \"-00:0[45]\"", screen);
            Assert.Contains("btnStart Button \"to End Quarter\"", screen);
            Assert.Contains("lblHB Label \"1\"", screen);
        }
    }
}
