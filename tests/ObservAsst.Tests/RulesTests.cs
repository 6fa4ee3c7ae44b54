/*
 * Checks the parsing rules that MainPage and the Droid FilesImplementation both carry by feeding
 * both the same input and expecting identical output. Clock adjustment and phone-number
 * normalisation are checked through the screen instead.
 */
using System.IO;
using ObservAsst.Droid;
using Xunit;

namespace ObservAsst.Tests
{
    // The rules the pages rest on: file names, quoted records and phone numbers.
    public class RulesTests
    {
        [Theory]
        [InlineData("ToPh Game 2026-12-19 14.10 00001001 #U18 Boys# #North Town# V #East Vale# at #Town Park#.txt", "U18 Boys", "North Town", "East Vale", "Town Park")]
        [InlineData("FrPh NewG 2026-12-27 15.45 00000002 ## #Reds# V ## at ##.txt", "", "Reds", "", "")]
        [InlineData("FrPh Game 2026-12-19 14.10 00001001 #U18#.txt", "U18", "", "", "")]
        public void FileNamesSplitIntoTheirParts(string name, string grade, string home, string away, string ground)
        {
            // Starting the session launches the app, so App.MainPage exists and can be cast.
            var phone = new PhoneSession();
            var page = (MainPage)Xamarin.Forms.Platform.Android.Phone.App.MainPage;
            string[] parts = new string[9], droid = new string[9];
            int count = 0;
            // The same count variable is passed by ref to both splitters, and the test does not
            // check it.
            page.SplitFileNameIntoParts(name, parts, ref count);
            new FilesImplementation().SplitFileNameIntoParts(name, droid, ref count);
            // Parts come from fixed positions: prefix 0–8, date 10–19, time 21–25 and number
            // 27–34, followed by the four #-fields and the whole name. For "…#U18#.txt" the
            // missing home, away and ground are "".
            Assert.Equal(new[] { name.Substring(0, 9), name.Substring(10, 10), name.Substring(21, 5), grade, home, away, ground, name.Substring(27, 8), name }, parts);
            Assert.Equal(parts, droid);
        }

        [Theory]
        [InlineData("'a','it''s'", new[] { "a", "it's" })]
        [InlineData("'','x,y',''''", new[] { "", "x,y", "'" })]
        [InlineData("'1','Bob O''Bound','','0422'", new[] { "1", "Bob O'Bound", "", "0422" })]
        public void QuotedRecordsSplitIntoValues(string record, string[] values)
        {
            var phone = new PhoneSession();
            var page = (MainPage)Xamarin.Forms.Platform.Android.Phone.App.MainPage;
            string[] parts = new string[values.Length], droid = new string[values.Length];
            // A doubled quote inside a value stands for one quote, so '''' yields "'". Commas
            // inside quotes stay in the value.
            page.Convertstringtoarray(record, parts, 0);
            new FilesImplementation().Convertstringtoarray(record, droid, 0);
            Assert.Equal(values, parts);
            Assert.Equal(values, droid);
        }

        [Theory]
        [InlineData("3:30", "03:3")]
        [InlineData("12.05", "12:0")]
        [InlineData("7", "07:0")]
        public void AdjustTakesMinutesAndSecondsOrMinutes(string typed, string shown)
        {
            var phone = GameTests.OpenGame();
            // The clock must be started before Adj applies. "7" is read as whole minutes, and
            // "3:30" or "12.05" as minutes and seconds.
            var screen = phone.Do("tap btnStart", $"set Adj {typed}", "tap btnAdj", "wait 0.5");
            // Only the start of the time is matched, so a clock that has already ticked on still
            // passes.
            Assert.Contains("lblTime Label \"" + shown, screen);
            Assert.DoesNotContain("alert:", screen);
        }

        [Fact]
        public void PhoneNumbersAreNormalisedBeforeTheCall()
        {
            var phone = new PhoneSession();
            phone.Import();
            // The umpires file holds a title line, a count, then one quoted record per person with
            // two phone numbers.
            File.WriteAllText(Path.Combine(phone.Observations, "Export", "ToDroid Umpires.txt"),
                "Umpires\r\n3\r\n'1','Mobile','412 345 678','',''\r\n'2','Area','(02) 9876 5432','',''\r\n'3','Zero Nine','09 1234 5678','0411 000 000',''\r\n");
            phone.Do("tap RefreshB2");
            // Each row traces one rule: "412 345 678" gains a leading 0, "(02) 9876 5432" drops
            // the bracketed area code, and "09 1234 5678" loses its leading 0. The second number
            // passes unchanged.
            foreach (var (person, button, number) in new[] { ("Mobile", "BtnPhone1", "0412 345 678"), ("Area", "BtnPhone1", "9876 5432"),
                ("Zero Nine", "BtnPhone1", "9 1234 5678"), ("Zero Nine", "BtnPhone2", "0411 000 000") })
            {
                phone.Do("tap PhoneB1");
                phone.Pick("UmpList", person);
                // The trailing "\n" stops a longer number from matching, and Cancel returns to the
                // main page for the next row.
                Assert.Contains("intent: android.intent.action.CALL tel: " + number + "\n", phone.Do("tap " + button, "answer Yes", "tap BtnCancel"));
            }
        }
    }
}
