/*
 * Checks umpire comments by driving the phone app through a PhoneSession. Each test opens the
 * sample's North Town game with GameTests.OpenGame, taps, sets and picks controls by name, then
 * asserts on the screen text those calls return and on the game's saved file, read with
 * GameTests.Observations. Comment is the shared step that picks an umpire, a group, a type and a
 * predetermined text, then saves. Steps run in order within a test, since later screens and saved
 * lines include what earlier steps added.
 */
using Xunit;

namespace ObservAsst.Tests
{
    // Comments on an umpire, goal umpire links, identification, substitutes,
    // viewing, totals and editing comments.
    public class CommentTests
    {
        /// <summary>
        /// Picks the umpire in UmpList, taps the group button and then the type button, takes that
        /// row of PCommList's predetermined texts and taps BtnSave. It returns the screen text
        /// after a 0.7 second wait, by which time the saved comment shows in the game's list.
        /// </summary>
        static string Comment(PhoneSession phone, string umpire, string group, string type, int row)
        {
            phone.Pick("UmpList", umpire);
            phone.Do("tap " + group, "tap " + type, $"pick PCommList {row}");
            return phone.Do("tap BtnSave", "wait 0.7");
        }

        /// <summary>
        /// A field umpire's page labels BtnQ4 Fitness and has no BtnGoal, which is the button a
        /// goal umpire's page uses to score.
        /// </summary>
        [Fact]
        public void CommentWithAGroupAndAPredeterminedTextIsShownAndSaved()
        {
            var phone = GameTests.OpenGame();
            var screen = phone.Pick("UmpList", "Alex Field");
            Assert.Contains("lblUmp Label \"Field Umpire - Alex Field\"", screen);
            Assert.Contains("BtnQ4 Button \"Fitness\"", screen);
            Assert.DoesNotContain("BtnGoal", screen);
            // Saving before any group or type is chosen is refused with the Invalid Comment alert.
            Assert.Contains("alert: Error: Invalid Comment", phone.Do("tap BtnSave"));
            phone.Do("answer Ok", "tap BtnWeakness");
            phone.Pick("GroupList", "Bounce");
            // Row 0 of PCommList fills in a predetermined text, then XComment is overwritten, so
            // the text saved is the typed one.
            phone.Do("pick PCommList 0", "set XComment Needs work on bounce height");
            screen = phone.Do("tap BtnSave", "wait 0.7");
            Assert.Contains("lblWho Label \"Alex Field Comments\"", screen);
            // In a list line the figure before the clock is the quarter, 0 here because the clock
            // was never started, followed by the type in red, the group in navy and the text.
            Assert.Contains("0: 0 | 00:00 | Weakness {Red} | Bounce {Navy} | Needs work on bounce height", screen);
            // The saved line holds the type name, its one-letter code, a number, the group and the
            // text, each value single-quoted and comma-separated.
            Assert.Contains("'1001','101','0','00:00','Weakness','w','5','Bounce','Needs work on bounce height'", GameTests.Observations(phone));
        }

        [Fact]
        public void GoalUmpireLinkScoresForTheSideOfItsEndInEachHalf()
        {
            var phone = GameTests.OpenGame();
            phone.Pick("UmpList", "Chris Goal");
            // Identify with a note, BtnUp and btnHome links this goal umpire to the home side and
            // puts an up arrow before the shown note. The two saved link lines give this umpire
            // home then away and the other goal umpire away then home, the sides for the first and
            // second half.
            phone.Do("tap BtnIdentify", "set XComment Blue socks", "tap BtnUp", "tap btnHome", "tap btnAdd", "wait 0.7");
            Assert.Contains("↑ Blue socks {Red}", phone.Screen);
            Assert.Contains("'1001','103','↑ Blue socks','home','away'", GameTests.Observations(phone));
            Assert.Contains("'1001','104','','away','home'", GameTests.Observations(phone));
            phone.Do("tap btnStart");
            phone.Pick("UmpList", "Chris Goal");
            // In Q1 this goal umpire's goal scores for home and the other goal umpire's behind
            // scores for away, as the link sets.
            phone.Do("tap BtnGoal", "wait 0.7");
            phone.Pick("UmpList", "Dana Goal");
            var screen = phone.Do("tap BtnBehind", "wait 0.7");
            Assert.Contains("lblHG Label \"1\"", screen);
            Assert.Contains("lblAB Label \"1\"", screen);
            // The four taps end Q1, start Q2, end Q2 and start Q3, so play is now in the second
            // half.
            phone.Do("tap btnStart", "tap btnStart", "tap btnStart", "tap btnStart");
            Assert.Contains("'Add Away Behind','aab'", GameTests.Observations(phone));
            phone.Pick("UmpList", "Chris Goal");
            // In Q3 the same goal umpire's goal goes to the away side, East Vale, which is the
            // link's second-half side.
            screen = phone.Do("tap BtnGoal", "wait 0.7");
            Assert.Contains("toast: Goal Added to East Vale", screen);
            Assert.Contains("lblAG Label \"1\"", phone.Screen);
        }

        [Fact]
        public void SubstituteWithAListedPersonANewPersonAndUpdatedDetails()
        {
            var phone = GameTests.OpenGame();
            Comment(phone, "Alex Field", "BtnQ1", "BtnGood", 0);
            phone.Pick("UmpList", "Alex Field");
            phone.Do("tap BtnSubst");
            phone.Pick("UmpList", "Eli Field");
            // Substituting with a listed person, confirmed with ok, replaces the umpire in the
            // game's list under the same Field role.
            var screen = phone.Do("tap BtnSubstUmp", "answer ok", "wait 1.2");
            Assert.Contains("Field {Navy} | Eli Field {Black}", screen);
            phone.Pick("UmpList", "Eli Field");
            // With a name and phone typed instead of a picked person, the substitute is a new
            // person.
            phone.Do("tap BtnSubst", "set UN Nora New", "set UP1 0499 000 111", "tap BtnSubstUmp", "answer ok", "wait 1.2");
            phone.Pick("UmpList", "Nora New");
            // Substituting a person with no one else picked and only the email changed updates
            // their details, reported by this message, rather than swapping them.
            screen = phone.Do("tap BtnSubst", "set UE nora@example.com", "tap BtnSubstUmp");
            Assert.Contains("New Umpire details has been updated", screen);
            phone.Do("answer ok", "wait 1.2");
            string saved = GameTests.Observations(phone);
            // The new person is saved with '-1' in its first field, and the comment made for the
            // first umpire now carries '-1' as well, so comments follow each substitution. Only
            // one removal is listed after the two substitutions.
            Assert.Contains("New Umpires\r\n1\r\n'-1','Nora New','0499 000 111','','nora@example.com'", saved);
            Assert.Contains("Umpires Removed\r\n1\r\n'101'\r\n", saved);
            Assert.Contains("'1','1001','-1','0','00:00','Good','g','1','Positioning','Good positioning'", saved);
        }

        [Fact]
        public void ViewCommentsWithInternalsEmailAndTotals()
        {
            var phone = GameTests.OpenGame();
            phone.Do("tap btnStart");
            Comment(phone, "Dana Goal", "BtnQ2", "BtnGood", 0);
            Comment(phone, "Dana Goal", "BtnQ2", "BtnInternal", 0);
            // Ending Q1 and starting Q2 puts the next comment in Q2.
            phone.Do("tap btnStart", "tap btnStart");
            Comment(phone, "Dana Goal", "BtnQ2", "BtnWeakness", 0);
            phone.Pick("UmpList", "Dana Goal");
            var screen = phone.Do("tap BtnView");
            Assert.Contains("Good goal decisions", screen);
            // Internal comments stay hidden in View Comments until chkInt is switched on.
            Assert.DoesNotContain("Note on goal decisions", screen);
            Assert.Contains("Note on goal decisions", phone.Do("set chkInt on"));
            // With no email stored for this umpire, the app shows a toast and still opens a send
            // chooser with an empty recipient list and the report subject.
            Assert.Contains("toast: Cannot find target email, add into email client", phone.Do("tap btnEmail", "answer Yes"));
            Assert.Contains("intent: android.intent.action.CHOOSER TITLE=Send Email Via INTENT=android.intent.action.SEND EMAIL=[] SUBJECT=Progress Report for Goal Umpire - Dana Goal", phone.Screen);
            // g2t5 counts all three comments, and each of the other asserted cells counts one.
            screen = phone.Do("tap btnTotal");
            Assert.Contains("g2g0 Label \"Goal Decisions\"", screen);
            Assert.Contains("g2g1 Label \"1\"", screen);
            Assert.Contains("g2g5 Label \"1\"", screen);
            Assert.Contains("g2n1 Label \"1\"", screen);
            Assert.Contains("g2w2 Label \"1\"", screen);
            Assert.Contains("g2t5 Label \"3\"", screen);
            // After closing Totals and View, the goal umpire with a stored email gets that address
            // filled into EMAIL.
            phone.Do("tap BtnClose", "tap BtnClose", "wait 0.7");
            phone.Pick("UmpList", "Chris Goal");
            phone.Do("tap BtnView");
            Assert.Contains("EMAIL=[chris@example.com]", phone.Do("tap btnEmail", "answer Yes"));
        }

        [Fact]
        public void UpdateDeleteAndMoveAComment()
        {
            var phone = GameTests.OpenGame();
            Comment(phone, "Alex Field", "BtnQ1", "BtnInternal", 0);
            Comment(phone, "Dana Goal", "BtnQ2", "BtnGood", 0);
            Comment(phone, "Alex Field", "BtnQ2", "BtnGood", 0);
            // Updated from the game's list and from View Comments, each keeps its own group.
            phone.Pick("CommList", "Note on positioning");
            // An update with a blank quarter is refused with Invalid Quarter.
            Assert.Contains("alert: Error: Invalid Quarter", phone.Do("set CPeriod", "tap btnUpdate"));
            // Text and quarter are edited together; the list later shows quarter 2 while the group
            // is kept.
            phone.Do("answer Ok", "set XComment Note on position", "set CPeriod 2", "tap btnUpdate");
            phone.Pick("UmpList", "Alex Field");
            phone.Do("tap BtnView", "set chkInt on");
            phone.Pick("CommList", "Good decision making");
            // This update is made from View Comments with internals shown, so both comments are in
            // the list, and btnRefresh reloads it to show both edits.
            var screen = phone.Do("set XComment Very good decisions", "tap btnUpdate", "tap btnRefresh");
            Assert.Contains("2 | 00:00 | Internal {Red} | Positioning {Navy} | Note on position", screen);
            Assert.Contains("Good {Red} | Decision Making {Navy} | Very good decisions", screen);
            phone.Pick("CommList", "Note on position");
            phone.Do("tap btnDelete", "tap BtnClose", "wait 0.7");
            // After the delete the next comment takes an id of its own, so Move acts on it alone.
            Comment(phone, "Alex Field", "BtnQ1", "BtnInternal", 0);
            phone.Pick("CommList", "Note on positioning");
            // With Move tapped, picking a person in UmpList moves the selected comment to them,
            // and the returned toast confirms it.
            phone.Do("tap btnMove");
            Assert.Contains("toast: Comment Moved to Bob O'Bound", phone.Pick("UmpList", "Bob O'Bound"));
            phone.Do("tap btnClose");
            string saved = GameTests.Observations(phone);
            // The three saved comments are numbered 1 to 3 in saved order: the goal umpire's
            // comment, then the good comment with its edited text, then the re-added internal
            // comment under the person it was moved to.
            Assert.Contains("Game Comments\r\n3\r\n'1','1001','104',", saved);
            Assert.Contains("'2','1001','101','0','00:00','Good','g','2','Decision Making','Very good decisions'", saved);
            Assert.Contains("'3','1001','102','0','00:00','Internal','z','1','Positioning','Note on positioning'", saved);
        }
    }
}
