/*
 * Collects a new game's date, start time, grade, home and away teams and ground on a modal page,
 * then registers the game in the shared Profile game arrays and writes a starting game file. Add
 * turns the time text into a parse form and a file-name form, and rejects it unless it is a
 * 24-hour HH:mm time. It then builds the file name, stores the game in cgx and cg, advances both
 * counters and resets the per-game counters and state. SaveComments then turns those Profile
 * sections into one text block and writes it through the IFiles dependency service.
 */
using System;
using System.Globalization;
using ObservAsst.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddGame : ContentPage
    {
        public AddGame()
        {
            InitializeComponent();
            // Defaults are today's date and a time of 14:10, already in the HH:mm form the add
            // handler accepts.
            XDate.Date = DateTime.Now;
            XTime.Text = "14:10";
            XGrade.Text = "";
            XHome.Text = "";
            XAway.Text = "";
            XGround.Text = "";
        }
        async void BtnCancelclicked(object sender, EventArgs e)
        {
            DependencyService.Get<IFiles>().SetBackground("");
            // Only the cancel path sets ThisPhoneContext; the add path leaves it as it was.
            Profile.ThisPhoneContext = "CANCEL";
            await Navigation.PopModalAsync();
        }

        void BtnAdd_clicked(object sender, EventArgs e)
        {
            string Tx;
            string Tx2;
            string Tx3;
            DateTime TFrTime;
            string ATime;
            string dtx;

            // Eight-digit zero-padded sequence number for the file name, one more than the current
            // cgx count, e.g. ThisNcgx 4 gives "00000005".
            Tx = (Profile.ThisNcgx + 1).ToString("00000000");

            Tx2 = "";
            Tx3 = "";
            // Two copies of the entered time are built: Tx2 turns every '.' into ':' for parsing,
            // and Tx3 turns every ':' into '.' for the file name, so "14.10" and "14:10" both give
            // Tx2 "14:10" and Tx3 "14.10".
            for (int i = 0; i < XTime.Text.Length; i++)
            {
                if (XTime.Text.Substring(i, 1) == ".")
                {
                    Tx2 = Tx2 + ":";
                }
                else
                {
                    Tx2 = Tx2 + XTime.Text.Substring(i, 1);
                }
            }

            for (int i = 0; i < XTime.Text.Length; i++)
            {
                if (XTime.Text.Substring(i, 1) == ":")
                {
                    Tx3 = Tx3 + ".";
                }
                else
                {
                    Tx3 = Tx3 + XTime.Text.Substring(i, 1);
                }
            }

            // Only a two-digit hour, colon, two-digit minute is accepted, so "2:10" or "14:10 " is
            // rejected and the game is not added.
            if (!DateTime.TryParseExact(Tx2, "HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out TFrTime))
            {
                DisplayAlert("Alert", "Invalid time given 'hh.mm'", "OK");
                return;
            }
            // Display form for the game record, e.g. 14:10 becomes "2:10 PM"; with no culture
            // given, tt uses the current culture's AM/PM designators.
            ATime = TFrTime.ToString("h:mm tt");

            // The yyyy-MM-dd date is used both in the file name and as GameDate.
            dtx = XDate.Date.ToString("yyyy-MM-dd");

            // Name layout is prefix, date, dotted time and sequence number, then grade, home, away
            // and ground each wrapped in '#', e.g. "FrPh NewG <date> 14.10 00000005 #U18# #Reds# V
            // #Blues# at #Park#.txt".
            Profile.ThisGameFileOut = "FrPh NewG " + dtx + " " + Tx3 + " " + Tx + " #"+XGrade.Text+"# #"+ 
                                       XHome.Text + "# V #" +XAway.Text + "# at #" +XGround.Text+"#.txt";
            
            // Slot ThisNcgx of cgx gets GameId -(ThisNcgx+1), the negative of the file's sequence
            // number (ThisNcgx 4 gives -5 and 00000005); GameFile repeats the name just built and
            // GameFileOut starts as *NONE*.
            Profile.cgx[Profile.ThisNcgx] = new Games { GameId = -Profile.ThisNcgx - 1, GameDate = dtx, 
                                                        GameTime = ATime, GameGrade = XGrade.Text, 
                                                        GameHomeTeam = XHome.Text, GameAwayTeam = XAway.Text, 
                                                        GameGround = XGround.Text, 
                                                        WhenObserved = "", 
                                                        GameFile = "FrPh NewG " + 
                                                        dtx+" "+Tx3 + " " + Tx + " #"+XGrade.Text + 
                                                        "# #" + XHome.Text + "# V #" +XAway.Text + "# at #" + 
                                                        XGround.Text + "#.txt", 
                                                        GameRecord = "", 
                                                        GameFileOut = "*NONE*",
                                                        GameColour = "Navy"};

            // The same entry is appended to cg at ThisNcg, so both arrays gain one game and both
            // counters advance by one.
            Profile.cg[Profile.ThisNcg] = Profile.cgx[Profile.ThisNcgx];
            Profile.ThisNcg++;

            Profile.ThisNcgx++;
            // Per-game counts and state are zeroed before saving, so SaveComments writes each
            // section with a count of 0 and no rows.
            Profile.ThisNcnu = 0;
            Profile.ThisNcdu = 0;
            Profile.ThisNcau = 0;
            Profile.ThisNcx = 0;
            Profile.ThisNca = 0;
            Profile.ThisWhenObserved = "";
            Profile.ThisQRunning = "";
            Profile.ThisPeriod = 0;
            Profile.ThisOrigTime = DateTime.Now;

            SaveComments();

            DependencyService.Get<IFiles>().SetBackground("");

            // PopModalAsync is not awaited, so the handler returns while the page is still
            // closing.
            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside the quoted fields SaveComments
        /// writes, e.g. it's becomes it''s; only the Comment field is passed through it.
        /// </summary>
        public string FixQuotes(string a)
        {
            // add extra quote for any single quotes in the string.
            string Tx;

            Tx = "";
            for (int ix = 0; ix < a.Length; ix++)
            {
                if (a.Substring(ix, 1) == "'")
                {
                    Tx = Tx + "''";
                }
                else
                {
                    Tx = Tx + a.Substring(ix, 1);
                }
            }
            return Tx;
        }

        public void SaveComments()
        {
            // Sized exactly: five sections of a title line, a count line and one line per row
            // (counts plus 10), then 12 fixed trailing lines; with every count zero, as after Add,
            // that is 22 entries.
            string[] tsl = new string[Profile.ThisNca + 2 + Profile.ThisNcnu + 2 + Profile.ThisNcdu + 2 + Profile.ThisNcau + 2 + Profile.ThisNcx + 2 + 8 + 2 + 2];
            string newl = "\r\n";
            string Txload;
            int ix;

            tsl[0] = "New Umpires" + newl;
            tsl[1] = Profile.ThisNcnu + newl;

            for (int i = 0; i < Profile.ThisNcnu; i++)
            {
                Txload = "'" + Profile.cnu[i].UmpId;
                Txload = Txload + "','" + Profile.cnu[i].UmpName + "','" + Profile.cnu[i].UmpPhone1 + "','" + Profile.cnu[i].UmpPhone2;
                Txload = Txload + "','" + Profile.cnu[i].UmpEmail + "'" + newl;
                tsl[i + 2] = Txload;

            }
            // ix marks where each section starts: after New Umpires it is ThisNcnu + 2, and each
            // later section moves it on by its own row count plus 2.
            ix = Profile.ThisNcnu + 2;
            tsl[ix] = "Umpires Removed" + newl;
            tsl[ix + 1] = Profile.ThisNcdu + newl;
            for (int i = 0; i < Profile.ThisNcdu; i++)
            {
                Txload = "'" + Profile.cdu[i].UmpId + "'" + newl;
                tsl[ix + i + 2] = Txload;

            }
            ix = ix + Profile.ThisNcdu + 2;
            tsl[ix] = "Umpires Added" + newl;
            tsl[ix + 1] = Profile.ThisNcau + newl;
            for (int i = 0; i < Profile.ThisNcau; i++)
            {
                Txload = "'" + Profile.cau[i].GamId + "','" + Profile.cau[i].UmpId + "','" + Profile.cau[i].UmpName;
                Txload = Txload + "','" + Profile.cau[i].UmpType + "','" + Profile.cau[i].UmpTypeAbbrev + "','" + Profile.cau[i].RepType + "'" + newl;
                tsl[ix + i + 2] = Txload;

            }

            ix = ix + Profile.ThisNcau + 2;
            tsl[ix] = "Umpire Identification" + newl;
            tsl[ix + 1] = Profile.ThisNcx + newl;
            for (int i = 0; i < Profile.ThisNcx; i++)
            {
                // Every identification row is tagged with Profile.ThisGame rather than an id held
                // on the row itself.
                Txload = "'" + Profile.ThisGame + "','" + Profile.cx[i].UmpNo + "','" + Profile.cx[i].UmpIdent + "'" + newl;
                tsl[ix + i + 2] = Txload;

            }
            ix = ix + Profile.ThisNcx + 2;
            tsl[ix] = "Game Comments" + newl;

            tsl[ix + 1] = Profile.ThisNca + newl;
            for (int i = 0; i < Profile.ThisNca; i++)
            {
                Txload = "'" + Profile.ca[i].CommentId + "','";
                Txload = Txload + Profile.ca[i].GameId + "','" + Profile.ca[i].UmpId + "','" + Profile.ca[i].Period;
                Txload = Txload + "','" + Profile.ca[i].CTime + "','" + Profile.ca[i].CommentType + "','" + Profile.ca[i].CommentTypeAbbrev;
                Txload = Txload + "','" + Profile.ca[i].GroupId + "','" + Profile.ca[i].GroupName + "','" + FixQuotes(Profile.ca[i].Comment) + "'" + newl;
                tsl[ix + i + 2] = Txload;

            }

            ix = ix + Profile.ThisNca + 2;

            tsl[ix] = "When Observed" + newl; ix++;
            tsl[ix] = "'" + Profile.ThisWhenObserved + "'" + newl; ix++;
            tsl[ix] = "Quarter Running" + newl; ix++;
            tsl[ix] = "'" + Profile.ThisQRunning + "'" + newl; ix++;
            tsl[ix] = "Current Quarter" + newl; ix++;
            tsl[ix] = "'" + Profile.ThisPeriod + "'" + newl; ix++;
            tsl[ix] = "Quarter Started At" + newl; ix++;
            // Quarter Started At and Current Timestamp each read the clock separately, so both
            // hold the moment of saving.
            tsl[ix] = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'" + newl; ix++;
            tsl[ix] = "Current Timestamp" + newl; ix++;
            tsl[ix] = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'" + newl; ix++;
            tsl[ix] = "Time On Information" + newl; ix++;
            tsl[ix] = "'STOPPED','00:00" + newl; ix++;
            // Save Comments
            Profile.ThisFileCont = string.Concat(tsl);
            try
            {
                // The file goes into the import directory under the name built in the add handler;
                // an exception from the file service is shown as an alert instead of propagating.
                DependencyService.Get<IFiles>().WriteTextFile(Profile.ThisDirectoryImport, Profile.ThisGameFileOut, Profile.ThisFileCont);
            }
            catch (Exception e)
            {
                Application.Current.MainPage.DisplayAlert("Error", e.Message, "Ok");
            }
            // These two steps run after the try block, so they happen on both the success and the
            // error path.
            Profile.ThisCommentsChanged = "N";
            DependencyService.Get<IFiles>().ShortAlert("New Game Saved");
        }
    }

}
