/*
 * Runs the observation screen for one game: it rebuilds the game's people and comments from two
 * text files, keeps an elapsed period clock and an optional countdown, records goals and behinds,
 * and writes everything back. The constructor resets the shared Profile state, loads the exported
 * people through ExtractUmpGame, then replays the saved file through ExtractGameComments, whose
 * sections apply removals, additions, identifications and comments to Profile.cx, Profile.ca and
 * the score totals in that order. BtnStartClicked moves each period through start, end and
 * recycle, starting Device.StartTimer loops that tick every 200 ms until ThisQRunning is no longer
 * "Y". Other pages open modally and report back through Profile flags that 500 ms timers poll.
 * SaveComments writes the file that ExtractGameComments reads, as quoted comma-separated records
 * that Convertstringtoarray parses, but only while ThisCommentsChanged is "Y".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObservAsst.Interfaces;

namespace ObservAsst
{
    public partial class Game : ContentPage
    {
        /// <summary>
        /// Builds the page state in a fixed order: reset counters and scores, load the game's
        /// people, replay saved comments, merge new people, sort, then restore the clocks from the
        /// replayed period state. Each Extract method writes at the current Profile counter and
        /// then increments it, so the counters must be zero before it runs.
        /// </summary>
        public Game()
        {
            InitializeComponent();
            // The first index is the side, 0 for home and 1 for away, as AddScore and SaveQScores
            // use it. The second index of qtrscore holds four periods, stored at period minus one.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    Profile.qtrscore[i, j] = new AScores { G = 0, B = 0, P = 0 };
                }
                Profile.CScore[i] = new AScores { G = 0, B = 0, P = 0 };
            }
            // Period end times are rebuilt from "qe" records by ExtractGameComments2, so they
            // start empty for each game that is opened.
            Profile.QTime1 = "";
            Profile.QTime2 = "";
            Profile.QTime3 = "";
            Profile.QTime4 = "";
            btnAddUmp.Text = "Add " + Profile.ThisUmpTitle;
            btnAddUmp.IsVisible = true;
            PhoneB1.IsVisible = true;
            btnWhenObs.IsVisible = true;
            // These counters give how many entries are filled in cx, cxz, ca, cnu, cdu and cau.
            Profile.ThisNcx = 0;
            Profile.ThisNcxz = 0;
            Profile.ThisNca = 0;
            Profile.ThisNcnu = 0;
            Profile.ThisNcdu = 0;
            Profile.ThisNcau = 0;
            Profile.ThisWhenObserved = "";
            lblQtr.Text = "";
            Profile.ThisPeriod2 = "";
            Profile.ThisQRunning = "N";
            Profile.ThisPeriod = 0;
            if (Profile.ThisSAlone) 
            {
                PhoneB1.IsVisible = false;
                btnAddUmp.IsVisible = false;
            }
            else
            {
                PhoneB1.IsVisible = true;
                btnAddUmp.IsVisible = true;
            }
            // With scoring on, the score panel shows, and comments show only if ThisComm is also
            // set; with scoring off the comment panel is shown instead.
            if (Profile.ThisScore)
            {
                btnScore.IsVisible = true;
                ShowScore1.IsVisible = true;
                if(Profile.ThisComm)
                {
                    ShowComment1.IsVisible = true;
                }
                else
                {
                    ShowComment1.IsVisible = false;
                }
            }
            else
            {
                btnScore.IsVisible = false;
                ShowScore1.IsVisible = false;
                ShowComment1.IsVisible = true;
            }
            if (Profile.ThisLock)
            {
                btnLock.IsVisible = true;
            }
            else
            {
                btnLock.IsVisible = false;
            }
            // When the countdown feature is on, its row starts visible with an empty label and the
            // button in its running "Time Off" text.
            if (Profile.ThisTimeOn)
            {
                lblTimeon.Text = "";
                btnTimeon.Text = "Time Off";
                slttt.IsVisible = true;
            }
            else
            {
                slttt.IsVisible = false;
            }
            try
            {
                // Cleared first so a read that throws leaves the empty string, which the check
                // below treats as no export file; the exception itself is dropped.
                Profile.ThisFileCont = "";
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, Profile.ThisGameFile);
            }
            catch (Exception)
            {
            }
            // ExtractUmpGame appends to cx from this index.
            Profile.ThisNcx = 0;
            if (Profile.ThisFileCont != "")
            {
                ExtractUmpGame();
            }
            // No person is selected until UmpListtapped sets ThisUmp; the comment lists filter on
            // it.
            Profile.ThisUmp = -1;
            // Reset so that loading alone does not make a later SaveComments write the file.
            Profile.ThisCommentsChanged = "N";
            Profile.ThisFileCont = "";
            try
            {
                // The file read here is the one SaveComments writes, in the import directory, so
                // it holds everything recorded so far for this game.
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryImport, Profile.ThisGameFileOut);
            }
            catch (Exception)
            {
            }
            // ExtractGameComments appends comments from index zero and replays their scores onto
            // CScore, which was zeroed above.
            Profile.ThisNca = 0;
            if (Profile.ThisFileCont != "")
            {
                ExtractGameComments();
            }
            else
            {
                // No saved file: the game is treated as not started, with no period played.
                Profile.ThisPeriod2 = "";
                Profile.ThisPeriod = 0;
                Profile.ThisQRunning = "N";
            }
            // New people (negative ids) follow the listed ones in cu; those of the game opened
            // before are dropped, so each game's new people are listed once.
            while (Profile.ThisNum > 0 && Profile.cu[Profile.ThisNum - 1].UmpId < 0)
            {
                Profile.ThisNum--;
            }
            for (int i = 0; i < Profile.ThisNcnu; i++)
            {
                Profile.cu[Profile.ThisNum++] = Profile.cnu[i];
            }
            // SortUmps reorders cx by the type order in cpt before the list is bound.
            SortUmps();
            var list = new List<Umpire>();
            for (int x = 0; x < Profile.ThisNcx; x++)
            {
                list.Add(Profile.cx[x]);
            }
            UmpList.ItemsSource = list;
            // Each row asks for 37 units of minimum height, so three people ask for at least 111.
            UmpList.MinimumHeightRequest = 37 * Profile.ThisNcx;
            lblTitle.Text = (Profile.ThisDate + " - " + Profile.ThisTime + " \n" + Profile.ThisGrade + " : " + Profile.ThisHome +
                            " V " + Profile.ThisAway + "\nat " + Profile.ThisGround);
            // ThisPeriod and ThisQRunning come from the saved file at this point, so this block
            // puts the screen back where the game was left.
            if (Profile.ThisPeriod != 0)
            {
                RefreshScoreOnScreen();
                // A period was running when the file was saved: elapsed time is measured from the
                // saved start instant, so time spent away from the page still counts.
                if (Profile.ThisQRunning == "Y")
                {
                    lblQtr.Text = Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString();
                    Profile.ThisPeriod2 = "Active";
                    Profile.ThisNewTime = DateTime.Now;
                    Profile.ThisTimeSpan = Profile.ThisNewTime - Profile.ThisOrigTime;
                    lblTime.Text = Profile.ThisTimeSpan.ToString(@"mm\:ss");
                    Profile.ThisRestart = "Y";
                    btnStart.Text = "Press to Restart";
                    if (Profile.ThisTimeOn)
                    {
                        slttt.IsVisible = true;
                        // The remaining countdown is the saved target minus now. The custom
                        // "mm:ss" format drops the sign of a negative span, so the "-" is added by
                        // hand.
                        TimeSpan timeSpace = Profile.ThisTOTime - DateTime.Now;
                        lblTimeon.Text = (timeSpace < TimeSpan.Zero ? "-" : "") + timeSpace.ToString(@"mm\:ss");
                        // A countdown saved as stopped gets the red "Time On" look that BtnTimeon
                        // uses for a stopped countdown.
                        if (Profile.ThisTimeStopped)
                        {
                            btnTimeon.Text = "Time On";
                            Profile.ThisTimeStopped = true;
                            btnTimeon.BackgroundColor = Color.Red;
                            btnTimeon.TextColor = Color.Black;
                            lblTimeon.BackgroundColor = Color.Red;
                            lblTimeon.TextColor = Color.Black;
                        }
                    }
                    else
                    {
                        slttt.IsVisible = false;
                    }
                }
                else
                {
                    // A period had ended: the countdown label shows the full period length, so a
                    // period time of 20 shows "20:00".
                    if (Profile.ThisTimeOn)
                    {
                        slttt.IsVisible = true;
                        lblTimeon.Text = Profile.ThisPeriodTime.ToString("00") + ":00";
                    }
                    else
                    {
                        slttt.IsVisible = false;
                    }
                    lblQtr.Text = Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString();
                    Profile.ThisPeriod2 = "Active";
                    Profile.ThisTimeSpan = Profile.ThisNewTime - Profile.ThisOrigTime;
                    lblTime.Text = Profile.ThisTimeSpan.ToString(@"mm\:ss");
                    Profile.ThisRestart = "N";
                    lblTime.Text = "00:00";
                    // A label with no period number, or period 0, is treated as before the first
                    // period; otherwise the period is shown as ended and the button offers the
                    // next one.
                    if (lblQtr.Text == Profile.ThisPeriodNameAbbrev + "0" | lblQtr.Text == Profile.ThisPeriodNameAbbrev | lblQtr.Text == "")
                    {
                        btnStart.Text = "To Start Game";
                        lblQtr.Text = Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString();
                        Profile.ThisPeriod2 = "";
                    }
                    else
                    {
                        btnStart.Text = "For Next " + Profile.ThisPeriodNameAbbrev;
                        lblQtr.Text = Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString() + " Ended";
                    }
                }
            }
            else
            {
                // No period played: the clock and period state go back to their starting values.
                lblQtr.Text = "";
                Profile.ThisPeriod2 = "";
                lblTime.Text = "00:00";
                Profile.ThisRestart = "N";
                Profile.ThisPeriod = 0;
                Profile.ThisQRunning = "N";
                // No countdown has run yet, whatever the file or the last game left.
                Profile.ThisTimeStopped = false;
            }
            // This text is set above only when a running period was reloaded. The restart state is
            // taken at once, and both tick loops start again without any press.
            if (btnStart.Text == "Press to Restart")
            {
                Profile.ThisRestart = "N";
                lblQtr.Text = (Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString());
                Profile.ThisPeriod2 = "Active";
                if (Profile.ThisPeriod == Profile.NumPeriodsPerGame)
                {
                    btnStart.Text = "to End Game";
                }
                else
                {
                    btnStart.Text = "to End " + Profile.ThisPeriodName;
                }
                // Ticks every 200 ms to redraw the elapsed clock from ThisOrigTime and stops
                // itself on the first tick after ThisQRunning leaves "Y".
                TimeSpan tsx = TimeSpan.FromMilliseconds(200);
                Device.StartTimer(tsx, () =>
                {
                    Profile.ThisNewTime = DateTime.Now;
                    Profile.ThisTimeSpan = Profile.ThisNewTime - Profile.ThisOrigTime;
                    lblTime.Text = Profile.ThisTimeSpan.ToString(@"mm\:ss");
                    if (Profile.ThisQRunning == "Y")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                });
                // The countdown loop. While stopped, the label is left as it is, and BtnTimeon
                // rebuilds the target from that label when time is restarted.
                if (Profile.ThisTimeOn)
                {
                    Device.StartTimer(tsx, () =>
                    {
                        // new times to compare currently and original start of hte period
                        Profile.ThisTOTimeSpan = Profile.ThisTOTime - DateTime.Now;
                        if (!Profile.ThisTimeStopped)
                        {
                            lblTimeon.Text = Profile.ThisTOTimeSpan.ToString(@"mm\:ss");
                            // The beep is keyed on the formatted text, so it sounds while the span
                            // is less than one second from zero in either direction.
                            if (Profile.ThisTOTimeSpan.ToString(@"mm\:ss") == "00:00")
                            {
                                PlayDoubleBeep();
                            }
                            // Past zero the span is negative, and the label gets a leading "-", as
                            // in "-01:20", which CountdownTarget can read back.
                            if (Profile.ThisTOTimeSpan < TimeSpan.FromMinutes(0))
                            {
                                lblTimeon.Text = "-" + Profile.ThisTOTimeSpan.ToString(@"mm\:ss");
                            }
                            else
                            {
                                lblTimeon.Text = Profile.ThisTOTimeSpan.ToString(@"mm\:ss");
                            }
                        }
                        else
                        {
                            Profile.ThisTOTime = DateTime.Now + Profile.ThisTOTimeSpan;
                        }
                        if (Profile.ThisQRunning == "Y")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }); 
                }
            }
            // This block repeats earlier settings.
            lblTitle.Text = (Profile.ThisDate + " - " + Profile.ThisTime + " \n" + Profile.ThisGrade + " : " + Profile.ThisHome + " V " + Profile.ThisAway + "\nat " + Profile.ThisGround);
            lblHome1.Text = Profile.ThisHome;
            lblAway1.Text = Profile.ThisAway;
            if (Profile.ThisScore)
            {
                btnScore.IsVisible = true;
                ShowScore1.IsVisible = true;
                if (Profile.ThisComm)
                {
                    ShowComment1.IsVisible = true;
                }
                else
                {
                    ShowComment1.IsVisible = false;
                }
                // Shows the totals replayed from the saved file.
                RefreshScoreOnScreen();
            }
            else
            {
                btnScore.IsVisible = false;
                ShowScore1.IsVisible = false;
                ShowComment1.IsVisible = true;
            }
        }
        private void PhoneB1_clicked(object sender, EventArgs e)
        {
            Profile.ThisPhoneContext = "GAME";
            Navigation.PushModalAsync(new UmpPhone());
        }
        /// <summary>
        /// Plays one tone on the alarm stream at volume 100 for one second, then releases the
        /// generator. SystemClock.Sleep blocks the caller for that second, so a timer loop that
        /// calls this does not tick meanwhile.
        /// </summary>
        public void PlayBeep()
        {
            Android.Media.ToneGenerator toneG = new Android.Media.ToneGenerator(Android.Media.Stream.Alarm, 100);
            toneG.StartTone(Android.Media.Tone.CdmaAlertCallGuard);
            Android.OS.SystemClock.Sleep(1000);
            toneG.Release();
        }
        /// <summary>
        /// Two one-second tones back to back, which blocks the caller for about two seconds.
        /// </summary>
        public void PlayDoubleBeep()
        {
            Android.Media.ToneGenerator toneG = new Android.Media.ToneGenerator(Android.Media.Stream.Alarm, 100);
            toneG.StartTone(Android.Media.Tone.CdmaAlertCallGuard);
            Android.OS.SystemClock.Sleep(1000);
            toneG.StartTone(Android.Media.Tone.CdmaAlertCallGuard);
            Android.OS.SystemClock.Sleep(1000);
            toneG.Release();
        }
        /// <summary>
        /// Selects the tapped person: copies their fields into Profile, lists their comments, opens
        /// GameComm and then waits for that page to report a change.
        /// </summary>
        public void UmpListtapped(object sender, ItemTappedEventArgs e)
        {
            var ystr = e.Item as Umpire;
            Profile.ThisUmp = ystr.UmpNo;
            Profile.ThisUmpName = ystr.UmpName;
            Profile.ThisUmpType = ystr.UmpType;
            Profile.ThisCTime = lblTime.Text;
            Profile.ThisUmpTypeAbbrev = ystr.UmpTypeabbrev;
            Profile.ThisGUmp12 = ystr.UmpQ12;
            Profile.ThisGUmp34 = ystr.UmpQ34;
            // An identification may start with a two-character direction marker, an arrow then a
            // space. "→ 12" gives ThisDirect "→ " and ThisIdent "12"; text without a marker goes
            // to ThisIdent whole.
            if (ystr.UmpIdent.Length > 0)
            {
                string dirDisp = ystr.UmpIdent.Length > 1 ? ystr.UmpIdent.Substring(0, 2) : ystr.UmpIdent;
                if (dirDisp == "↓ " || dirDisp == "→ " || dirDisp == "↑ " || dirDisp == "← ")
                {
                    if (ystr.UmpIdent.Length > 1)
                    {
                        Profile.ThisIdent = ystr.UmpIdent.Substring(2);
                        Profile.ThisDirect = dirDisp;
                    }
                    else
                    {
                        Profile.ThisIdent = "";
                        Profile.ThisDirect = dirDisp;
                    }
                }
                else
                {
                    Profile.ThisIdent = ystr.UmpIdent;
                    Profile.ThisDirect = "";
                }
            }
            else
            {
                Profile.ThisIdent = "";
                Profile.ThisDirect = "";
            }
            // Newest first: ca is walked from the last stored comment back to the first, keeping
            // only this person's.
            var uh = new List<Comments>();
            for (int i = Profile.ThisNca - 1; i > -1; i--)
            {
                if (Profile.ca[i].UmpId == Profile.ThisUmp)
                {
                    uh.Add(Profile.ca[i]);
                }
            }
            // Both are reset before GameComm opens so the poll below reacts only to what that page
            // sets.
            Profile.ThisCommCh = false;
            Profile.ThisInstruction = "";
            CommList.ItemsSource = uh;
            lblWho.Text = Profile.ThisUmpName + " Comments";
            Navigation.PushModalAsync(new GameComm());
            TimeSpan tsx = TimeSpan.FromMilliseconds(500);
            // Polls every 500 ms. Once ThisCommCh is set, it refreshes, reapplies the lock, acts
            // on any instruction and returns false to stop; while the flag stays false it keeps
            // polling.
            Device.StartTimer(tsx, () =>
            {
                if (Profile.ThisCommCh)
                {
                    RefreshComments1();
                    if (Profile.ThisLock && Profile.ThisQRunning == "Y")
                    {
                        btnLock.Text = "Unlock";
                        btnLock.BackgroundColor = Color.Red;
                        UmpList.IsVisible = false;
                        lblWho.IsVisible = false;
                        CommList.IsVisible = false;
                        ShowComment1.IsVisible = false;
                        ShowScore1.IsVisible = false;
                    }
                    // The instruction is "side kind", for example "away Behind": the first four
                    // characters give "away" and from the sixth on give "Behind", which leads to
                    // AddScore with "aab". A non-empty instruction needs at least five characters.
                    if (Profile.ThisInstruction != "")
                    {
                        string zw = Profile.ThisInstruction.Substring(0, 4);
                        string zx = Profile.ThisInstruction.Substring(5);
                        if (zw == "home" && zx == "Goal")
                        {
                            AddScore("ahg", "Add Home Goal", Profile.ThisHome + " Goal");
                            DependencyService.Get<IFiles>().ShortAlert("Goal Added to " + Profile.ThisHome);
                        }
                        else
                        if (zw == "home" && zx == "Behind")
                        {
                            AddScore("ahb", "Add Home Behind", Profile.ThisHome + " Behind");
                            DependencyService.Get<IFiles>().ShortAlert("Behind Added to " + Profile.ThisHome);
                        }
                        else
                        if (zw == "away" && zx == "Goal")
                        {
                            AddScore("aag", "Add Away Goal", Profile.ThisAway + " Goal");
                            DependencyService.Get<IFiles>().ShortAlert("Goal Added to " + Profile.ThisAway);
                        }
                        else
                        if (zw == "away" && zx == "Behind")
                        {
                            AddScore("aab", "Add Away Behind", Profile.ThisAway + " Behind");
                            DependencyService.Get<IFiles>().ShortAlert("Behind Added to " + Profile.ThisAway);
                        }
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            });
        }
        /// <summary>
        /// Re-sorts and rebinds both lists from Profile, then calls SaveComments, which writes only
        /// when ThisCommentsChanged is "Y". While a period runs, the clock loop calls this about
        /// once a second, so flagged changes reach the file soon after they are made.
        /// </summary>
        private void RefreshComments1()
        {
            SortUmps();
            var list = new List<Umpire>();
            for (int x = 0; x < Profile.ThisNcx; x++)
            {
                list.Add(Profile.cx[x]);
            }
            UmpList.ItemsSource = list;
            UmpList.MinimumHeightRequest = 37 * Profile.ThisNcx;
            var uh = new List<Comments>();
            for (int i = Profile.ThisNca - 1; i > -1; i--)
            {
                if (Profile.ca[i].UmpId == Profile.ThisUmp)
                {
                    uh.Add(Profile.ca[i]);
                }
            }
            CommList.ItemsSource = uh;
            lblWho.Text = Profile.ThisUmpName + " Comments";
            SaveComments();
        }
        private void Addumpclicked(object sender, EventArgs e)
        {
            // The flag is set before AddUmp opens so that the refresh run once ThisUmpCh is set
            // also writes the file.
            Profile.ThisUmpCh = false;
            Profile.ThisCommentsChanged = "Y";
            Navigation.PushModalAsync(new AddUmp());
            TimeSpan tsx = TimeSpan.FromMilliseconds(500);
            Device.StartTimer(tsx, () =>
            {
                // Polls every 500 ms until AddUmp sets ThisUmpCh, then refreshes and stops.
                if (Profile.ThisUmpCh)
                {
                    RefreshComments1();
                    return false;
                }
                else
                {
                    return true;
                }
            });
        }
        private void WhenObsclicked(object sender, EventArgs e)
        {
            // There is no poll here: the when-observed text is written by the next SaveComments,
            // which this flag allows.
            Profile.ThisCommentsChanged = "Y";
            Navigation.PushModalAsync(new WhenObs());
        }
        /// <summary>
        /// The target time of a countdown that shows "mm:ss" from now, or "-mm:ss" once past zero.
        /// </summary>
        private static DateTime CountdownTarget(string timeon)
        {
            // The text must contain ':' with an integer on each side, as the countdown label and
            // the saved stopped value do.
            int i = timeon.IndexOf(":");
            // A label such as "-01:20" is -1 minute and -20 seconds.
            string newtimemin = timeon.Substring(0, i);
            string newtimesec = timeon.Substring(i + 1);
            int newtimeminx = int.Parse(newtimemin);
            int newtimesecx = int.Parse(newtimesec);
            // The sign is taken from the text, not from the parsed minutes, because "-00:20"
            // parses its minutes to 0; that label gives a target 20 seconds in the past.
            if (newtimemin.StartsWith("-"))
            {
                newtimesecx = -newtimesecx;
            }
            DateTime nh1;
            nh1 = DateTime.Now;
            nh1 = nh1.AddMinutes(newtimeminx);
            nh1 = nh1.AddSeconds(newtimesecx);
            return nh1;
        }
        /// <summary>
        /// Toggles the countdown. Restarting rebuilds ThisTOTime from the frozen label, so stopped
        /// time is not counted. Stopping is allowed only while a period runs, and the tick loop
        /// then holds the label still.
        /// </summary>
        private void BtnTimeon(object sender, EventArgs e)
        {
            if (Profile.ThisTimeStopped)
            {
                btnTimeon.Text = "Time Off";
                Profile.ThisTOTime = CountdownTarget(lblTimeon.Text);
                Profile.ThisTimeStopped = false;
                btnTimeon.BackgroundColor = Color.LightGreen;
                btnTimeon.TextColor = Color.Navy;
                lblTimeon.BackgroundColor = Color.LightGreen;
                lblTimeon.TextColor = Color.Navy;
            }
            else
            {
                if (Profile.ThisQRunning == "Y")
                {
                    btnTimeon.Text = "Time On";
                    Profile.ThisTimeStopped = true;
                    btnTimeon.BackgroundColor = Color.Red;
                    btnTimeon.TextColor = Color.Black;
                    lblTimeon.BackgroundColor = Color.Red;
                    lblTimeon.TextColor = Color.Black;
                }
            }
            // SaveComments writes only if ThisCommentsChanged was set elsewhere; this handler does
            // not set it.
            SaveComments();
        }
        /// <summary>
        /// The button text holds the state: "Lock" means the lists are showing. Unlocking restores
        /// the panels by the same ThisScore and ThisComm rules the constructor uses.
        /// </summary>
        private void BtnLock(object sender, EventArgs e)
        {
            if (btnLock.Text == "Lock")
            {
                btnLock.Text = "Unlock";
                btnLock.BackgroundColor = Color.Red;
                UmpList.IsVisible = false;
                lblWho.IsVisible = false;
                CommList.IsVisible = false;
                ShowComment1.IsVisible = false;
                ShowScore1.IsVisible = false;
            }
            else
            {
                btnLock.Text = "Lock";
                btnLock.BackgroundColor = Color.DarkGreen;
                UmpList.IsVisible = true;
                lblWho.IsVisible = true;
                CommList.IsVisible = true;
                if (Profile.ThisScore)
                {
                    if (Profile.ThisComm)
                    {
                        ShowComment1.IsVisible = true;
                    }
                    else
                    {
                        ShowComment1.IsVisible = false;
                    }
                    ShowScore1.IsVisible = true;
                }
                else
                {
                    ShowComment1.IsVisible = true;
                }
            }
        }
        async void BtnCloseClicked(object sender, EventArgs e)
        {
            // The flag forces a save before the modal page is closed.
            Profile.ThisCommentsChanged = "Y";
            SaveComments();
            await Navigation.PopModalAsync();
        }
        protected override bool OnBackButtonPressed()
        {
            // Saves and closes the page itself; returning true stops the platform's default back
            // handling.
            Profile.ThisCommentsChanged = "Y";
            SaveComments();
            Navigation.PopModalAsync();
            return true;
        }
        /// <summary>
        /// One button drives the game by ThisQRunning. When "N", it starts the next period or,
        /// after the last one, resets to before the game. When "Y", it either resumes the clock
        /// after a reload (ThisRestart "Y") or ends the current period and saves its scores.
        /// </summary>
        private void BtnStartClicked(object sender, EventArgs e)
        {
            lblTime.BackgroundColor = Color.Blue;
            lblTime.TextColor = Color.Yellow;
            if (Profile.ThisQRunning == "N")
            {
                Profile.ThisQRunning = "Y";
                Profile.ThisPeriod = Profile.ThisPeriod + 1;
                // After the last period ThisPeriod is 99, so this press makes it 100, beyond
                // NumPeriodsPerGame, and the game returns to its not-started state with period 0.
                if (Profile.ThisPeriod > Profile.NumPeriodsPerGame)
                {
                    Profile.ThisPeriod = 0;
                    lblQtr.Text = "";
                    Profile.ThisPeriod2 = "Active";
                    Profile.ThisQRunning = "N";
                    btnStart.Text = "to Start Game";
                    Profile.ThisPeriod2 = "";
                    lblTime.Text = "00:00";
                    btnAddUmp.IsVisible = true;
                    PhoneB1.IsVisible = true;
                    btnWhenObs.IsVisible = true;
                    EarlyGridLine.IsVisible = true;
                    if (Profile.ThisTimeOn)
                    {
                        lblTimeon.Text = "";
                        btnTimeon.Text = "Time Off";
                        // The countdown button stays disabled until the next period start enables
                        // it.
                        btnTimeon.IsEnabled = false;
                        slttt.IsVisible = true;
                    }
                    else
                    {
                        slttt.IsVisible = false;
                    }
                    Profile.ThisCommentsChanged = "Y";
                    SaveComments();
                }
                else
                {
                    // Each period's countdown starts at the full period length and running.
                    if (Profile.ThisTimeOn)
                    {
                        btnTimeon.Text = "Time Off";
                        btnTimeon.IsEnabled = true;
                        lblTimeon.Text = Profile.ThisPeriodTime.ToString("00") + ":00";
                        Profile.ThisTimeStopped = false;
                        slttt.IsVisible = true;
                    }
                    else
                    {
                        slttt.IsVisible = false;
                    }
                    // Adding people, the phone page and the when-observed page are hidden while a
                    // period runs.
                    btnAddUmp.IsVisible = false;
                    PhoneB1.IsVisible = false;
                    btnWhenObs.IsVisible = false;
                    EarlyGridLine.IsVisible = false;
                    lblQtr.Text = (Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString());
                    lblTime.Text = "00:00";
                    Profile.ThisPeriod2 = "Active";
                    TimeSpan ts = TimeSpan.FromMilliseconds(200);
                    DateTime x = DateTime.Now;
                    Profile.ThisOrigTime = x;
                    // The countdown target is period length after the same start instant used
                    // for the elapsed clock; set before SaveComments writes it.
                    Profile.ThisTOTime = x + TimeSpan.FromMinutes(Profile.ThisPeriodTime);
                    // counter for active quarter
                    if (Profile.ThisPeriod == Profile.NumPeriodsPerGame)
                    {
                        btnStart.Text = "to End Game";
                    }
                    else
                    {
                        btnStart.Text = "to End " + Profile.ThisPeriodName;
                    }
                    // The new period's start instant and countdown target are saved at once, so
                    // reopening the page resumes them.
                    Profile.ThisCommentsChanged = "Y";
                    SaveComments();
                    if (Profile.ThisLock && Profile.ThisQRunning == "Y")
                    {
                        btnLock.Text = "Unlock";
                        btnLock.BackgroundColor = Color.Red;
                        UmpList.IsVisible = false;
                        lblWho.IsVisible = false;
                        CommList.IsVisible = false;
                        ShowComment1.IsVisible = false;
                        ShowScore1.IsVisible = false;
                    }
                    // Holds the seconds field, as two digits, that the loop compares with next.
                    // Starting at "00" means no refresh happens on the first second.
                    Profile.ThisNextRefresh = "00";
                    // The elapsed clock loop: every 200 ms it redraws the time, beeps and
                    // recolours at the period length, and refreshes lists and the file about once
                    // a second until the period ends.
                    Device.StartTimer(ts, () =>
                    {
                        Profile.ThisNewTime = DateTime.Now;
                        Profile.ThisTimeSpan = Profile.ThisNewTime - Profile.ThisOrigTime;
                        lblTime.Text = Profile.ThisTimeSpan.ToString(@"mm\:ss");
                        string bh;
                        string bb;
                        // B1 is the whole number of minutes shown; the one-digit branch covers a
                        // label whose second character is ':'.
                        bh = lblTime.Text.Substring(0, 2);
                        int B1;
                        if (bh.Substring(1, 1) == ":")
                        {
                            B1 = int.Parse(bh.Substring(0, 1));
                        }
                        else
                        {
                            B1 = int.Parse(bh);
                        }
                        // Turns the period length into an "mm:ss" label: padding and then the last
                        // five characters turn 20 into "20:00" and 5 into "05:00". The beep sounds
                        // while the elapsed label matches it.
                        bb = "00" + Profile.ThisPeriodTime.ToString() + ":00";
                        bb = bb.Substring(bb.Length - 5);
                        if (Profile.ThisTimeSpan.ToString(@"mm\:ss") == bb)
                        {
                            PlayBeep();
                        }
                        // From the full period length on, the clock turns purple, for example from
                        // 20:00 in a 20-minute period.
                        if (B1 >= Profile.ThisPeriodTime)
                        {
                            lblTime.BackgroundColor = Color.Purple;
                            lblTime.TextColor = Color.Yellow;
                        }
                        else
                        {
                            lblTime.BackgroundColor = Color.Blue;
                            lblTime.TextColor = Color.Yellow;
                        }
                        // Refreshes when the seconds field differs from ThisNextRefresh, then
                        // steps ThisNextRefresh by one and wraps 59 to "00". At "00:01" against
                        // "00" it refreshes and moves to "01". Since it steps by one, a skipped
                        // second is caught up on later ticks.
                        if (Profile.ThisNextRefresh != lblTime.Text.Substring(3, 2))
                        {
                            RefreshComments1();
                            int x1;
                            x1 = int.Parse(Profile.ThisNextRefresh) + 1;
                            if (x1 > 59)
                            {
                                x1 = 0;
                            }
                            Profile.ThisNextRefresh = x1.ToString();
                            if (Profile.ThisNextRefresh.Length == 1)
                            {
                                Profile.ThisNextRefresh = "0" + Profile.ThisNextRefresh;
                            }
                        }
                        // Returning false ends this loop once BtnStartClicked ends the period.
                        if (Profile.ThisQRunning == "Y")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });
                    // separate timer if time also used
                    if (Profile.ThisTimeOn)
                    {
                        // The countdown loop. While running, the label shows target minus now.
                        // While stopped, the target is moved to now plus the last remaining span,
                        // so the remaining time holds still and the label keeps its last value.
                        Device.StartTimer(ts, () =>
                        {
                            // new times to compare currently and original start of hte period
                            if (!Profile.ThisTimeStopped)
                            {
                                Profile.ThisTOTimeSpan = Profile.ThisTOTime - DateTime.Now;
                                lblTimeon.Text = Profile.ThisTOTimeSpan.ToString(@"mm\:ss");
                                if (Profile.ThisTOTimeSpan.ToString(@"mm\:ss") == "00:00")
                                {
                                    PlayDoubleBeep();
                                }
                                if(Profile.ThisTOTimeSpan < TimeSpan.FromMinutes(0))
                                {
                                    lblTimeon.Text = "-" + Profile.ThisTOTimeSpan.ToString(@"mm\:ss");
                                }
                                else
                                {
                                    lblTimeon.Text = Profile.ThisTOTimeSpan.ToString(@"mm\:ss");
                                }
                            }
                            else
                            {
                                Profile.ThisTOTime = DateTime.Now + Profile.ThisTOTimeSpan;
                            }
                            if (Profile.ThisQRunning == "Y")
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        });
                    }
                }
            }
            else
            {
                // Resumes the elapsed clock from the saved ThisOrigTime after a reload. Only the
                // elapsed loop is started, and the countdown row is hidden.
                if (Profile.ThisRestart == "Y")
                {
                    Profile.ThisRestart = "N";
                    lblQtr.Text = (Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString());
                    Profile.ThisPeriod2 = "Active";
                    if (Profile.ThisPeriod == Profile.NumPeriodsPerGame)
                    {
                        btnStart.Text = "to End Game";
                    }
                    else
                    {
                        btnStart.Text = "to End " + Profile.ThisPeriodName;
                    }
                    slttt.IsVisible = false;
                    Profile.ThisTimeStopped = false;
                    TimeSpan ts = TimeSpan.FromMilliseconds(200);
                    Device.StartTimer(ts, () =>
                    {
                        Profile.ThisNewTime = DateTime.Now;
                        Profile.ThisTimeSpan = Profile.ThisNewTime - Profile.ThisOrigTime;
                        lblTime.Text = Profile.ThisTimeSpan.ToString(@"mm\:ss");
                        if (Profile.ThisQRunning == "Y")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    });
                }
                else
                {
                    // Ends the period. Setting ThisQRunning to "N" lets both tick loops stop on
                    // their next tick, and SaveQScores records the scores and end time before the
                    // button text moves on.
                    Profile.ThisQRunning = "N";
                    Profile.ThisTimeStopped = true;
                    lblQtr.Text = (Profile.ThisPeriodNameAbbrev + Profile.ThisPeriod.ToString() + " Ended");
                    Profile.ThisPeriod2 = "Active";
                    SaveQScores();
                    // With NumPeriodsPerGame at 4, ending period 3 offers the last period. Ending
                    // period 4 offers a recycle and parks ThisPeriod at 99 for the next press.
                    if (Profile.ThisPeriod + 1 == Profile.NumPeriodsPerGame)
                    {
                        btnStart.Text = "for Last " + Profile.ThisPeriodNameAbbrev;
                    }
                    else
                    {
                        if (Profile.ThisPeriod == Profile.NumPeriodsPerGame)
                        {
                            btnStart.Text = "to Recycle Game";
                            EarlyGridLine.IsVisible = true;
                            Profile.ThisPeriod = 99;
                            Profile.ThisPeriod2 = "";
                            lblTime.Text = "00:00";
                        }
                        else
                        {
                            btnStart.Text = "for Next " + Profile.ThisPeriodNameAbbrev;
                        }
                    }
                    Profile.ThisTimeStopped = true;
                    Profile.ThisCommentsChanged = "Y";
                    SaveComments();
                }
            }
        }
        /// <summary>
        /// Appends three records with UmpId 0, so they fall in no person's list: the home score and
        /// the away score as goals-behinds-points, and the period end time. ExtractGameComments2
        /// and ConvertScore read them back on reload. Each CommentId is the record's position plus
        /// one.
        /// </summary>
        private void SaveQScores()
        {
            Profile.ca[Profile.ThisNca] = new Comments
            {
                CommentId = Profile.ThisNca + 1,
                GameId = Profile.ThisGame,
                UmpId = 0,
                Period = Profile.ThisPeriod,
                CTime = lblTime.Text,
                CommentType = "Qtr Home Score",
                CommentTypeAbbrev = "qh",
                GroupId = 0,
                GroupName = "",
                Comment = (Profile.CScore[0].G).ToString() + "-" + (Profile.CScore[0].B).ToString() + "-" + (Profile.CScore[0].P).ToString()
            };
            Profile.ThisNca = Profile.ThisNca + 1;
            Profile.ca[Profile.ThisNca] = new Comments
            {
                CommentId = Profile.ThisNca + 1,
                GameId = Profile.ThisGame,
                UmpId = 0,
                Period = Profile.ThisPeriod,
                CTime = lblTime.Text,
                CommentType = "Qtr Away Score",
                CommentTypeAbbrev = "qa",
                GroupId = 0,
                GroupName = "",
                Comment = (Profile.CScore[1].G).ToString() + "-" + (Profile.CScore[1].B).ToString() + "-" + (Profile.CScore[1].P).ToString()
            };
            Profile.ThisNca = Profile.ThisNca + 1;
            Profile.ca[Profile.ThisNca] = new Comments
            {
                CommentId = Profile.ThisNca + 1,
                GameId = Profile.ThisGame,
                UmpId = 0,
                Period = Profile.ThisPeriod,
                CTime = lblTime.Text,
                CommentType = "Qtr End Time",
                CommentTypeAbbrev = "qe",
                GroupId = 0,
                GroupName = "",
                Comment = lblTime.Text
            };
            // Only periods 1 to 4 have an end-time field.
            if (Profile.ThisPeriod == 1)
            {
                Profile.QTime1 = lblTime.Text;
            }
            if (Profile.ThisPeriod == 2)
            {
                Profile.QTime2 = lblTime.Text;
            }
            if (Profile.ThisPeriod == 3)
            {
                Profile.QTime3 = lblTime.Text;
            }
            if (Profile.ThisPeriod == 4)
            {
                Profile.QTime4 = lblTime.Text;
            }
            Profile.ThisNca = Profile.ThisNca + 1;
            Profile.ThisCommentsChanged = "Y";
            // qtrscore has four period slots, so ThisPeriod must be 1 to 4 here. New AScores
            // objects are stored, holding the totals as they are at this moment.
            Profile.qtrscore[0, Profile.ThisPeriod - 1] = new AScores { G = Profile.CScore[0].G, B = Profile.CScore[0].B, P = Profile.CScore[0].P };
            Profile.qtrscore[1, Profile.ThisPeriod - 1] = new AScores { G = Profile.CScore[1].G, B = Profile.CScore[1].B, P = Profile.CScore[1].P };
        }
        /// <summary>
        /// Sets the elapsed clock to a typed time, as "mm.ss", "mm:ss" or minutes alone. The start
        /// instant is moved back by that amount, so "12.30" puts ThisOrigTime 12 minutes 30 seconds
        /// before now and the running loop then shows "12:30"; "12.5" means 5 seconds, not 50.
        /// </summary>
        private void BtnAdjClicked(object sender, EventArgs e)
        {
            int xi;
            string newtime = Adj.Text;
            xi = newtime.IndexOf(":");
            string newmin, newsec;
            if (xi < 0)
            {
                xi = newtime.IndexOf(".");
                if (xi < 0)
                {
                    newmin = newtime;
                    newsec = "00";
                }
                else
                {
                    newmin = newtime.Substring(0, xi);
                    newsec = newtime.Substring(xi + 1);
                }
            }
            else
            {
                newmin = newtime.Substring(0, xi);
                newsec = newtime.Substring(xi + 1);
            }
            int xxx = 0;
            int yyy = 0;
            // If either part fails to parse, an alert is shown and the clock is left unchanged.
            if (int.TryParse(newmin, out xxx))
            {
                xxx = -xxx;
            }
            else
            {
                DisplayAlert("Alert", "Invalid time given 'mm.ss'", "OK");
                return;
            }
            if (int.TryParse(newsec, out yyy))
            {
                yyy = -yyy;
            }
            else
            {
                DisplayAlert("Alert", "Invalid time given 'mm.ss'", "OK");
                return;
            }
            xxx = -int.Parse(newmin);
            yyy = -int.Parse(newsec);
            DateTime x = DateTime.Now;
            Profile.ThisOrigTime = x.AddMinutes(xxx).AddSeconds(yyy);
            Adj.Text = "";
            Profile.ThisCommentsChanged = "Y";
            SaveComments();
            slttt.IsVisible = false;
        }
        /// <summary>
        /// Opens Scores with the current clock text, then polls every 500 ms for ThisCommCh, as
        /// UmpListtapped does, before refreshing, saving and reapplying the lock.
        /// </summary>
        private void BtnScoreclicked(object sender, EventArgs e)
        {
            Profile.ThisCTime = lblTime.Text;
            Profile.ThisCommCh = false;
            Navigation.PushModalAsync(new Scores());
            TimeSpan tsx = TimeSpan.FromMilliseconds(500);
            Device.StartTimer(tsx, () =>
            {
                if (Profile.ThisCommCh)
                {
                    RefreshComments1();
                    if (Profile.ThisLock && Profile.ThisQRunning == "Y")
                    {
                        btnLock.Text = "Unlock";
                        btnLock.BackgroundColor = Color.Red;
                        UmpList.IsVisible = false;
                        lblWho.IsVisible = false;
                        CommList.IsVisible = false;
                        ShowComment1.IsVisible = false;
                        ShowScore1.IsVisible = false;
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            });
        }
        /// <summary>
        /// Parses the saved comments file written by SaveComments. Its CRLF-separated lines are the
        /// items: a title, then a count, then that many records per section, in this fixed order:
        /// new umpires, removed, added, identification, comments, then the scalar state.
        /// </summary>
        private void ExtractGameComments()
        {
            string[] ar;
            ar = new string[400];
            int nb = 0;
            // An empty text means no saved file, and nothing is replayed.
            if (Profile.ThisFileCont == "")
            {
                return;
            }
            string replacement = "\r\n";
            int j;
            int i;
            int js;
            string more;
            // Split on CRLF alone, so a ';' or a line break typed in a comment stays in its record.
            string[] split = Regex.Split(Profile.ThisFileCont, replacement);
            // js always points at a section's count line: the title is at js - 1, the records
            // follow, and the next count is at js + j + 2. With two new people, the count is item
            // 1, the records are items 2 and 3, and the next title and count are items 4 and 5.
            js = 1;
            j = int.Parse(split[js]);
            for (i = (js + 1); i <= (js + j); i++)
            {
                more = split[i];
                ExtractNewUmpList(more);
            }
            js = js + j + 2;
            j = int.Parse(split[js]);
            for (i = (js + 1); i <= (js + j); i++)
            {
                more = split[i];
                ExtractDelUmp(more);
            }
            // Removals are applied before additions, so they act on people loaded from the export
            // file. Identification comes after both, so it reaches added people as well.
            js = js + j + 2;
            j = int.Parse(split[js]);
            for (i = (js + 1); i <= (js + j); i++)
            {
                more = split[i];
                ExtractNewUmp(more);
            }
            js = js + j + 2;
            j = int.Parse(split[js]);
            for (i = (js + 1); i <= (js + j); i++)
            {
                more = split[i];
                ExtractIdentify(more);
            }
            js = js + j + 2;
            // Replaying the comments also rebuilds the scores, period snapshots and end times
            // through ExtractGameComments2.
            j = int.Parse(split[js]);
            for (i = (js + 1); i <= (js + j); i++)
            {
                more = split[i];
                ExtractGameComments2(more);
            }
            // After the comments' count and records, js + j + 2 lands on the When Observed value;
            // each later value is two items further on.
            js = js + j + 2;
            more = split[js];
            // The same ar is reused for each line, and only ar[0] and, for the countdown, ar[1]
            // are read.
            Convertstringtoarray(more, ar, nb);
            Profile.ThisWhenObserved = ar[0];
            js = js + 2;
            more = split[js];
            Convertstringtoarray(more, ar, nb);
            Profile.ThisQRunning = ar[0];
            js = js + 2;
            more = split[js];
            Convertstringtoarray(more, ar, nb);
            Profile.ThisPeriod = int.Parse(ar[0]);
            // A period above ThisMaxPeriod, such as the 99 left after the last period when
            // ThisMaxPeriod is below it, is reset to 0. ThisMaxPeriod must parse as a short.
            if (Profile.ThisPeriod > short.Parse(Profile.ThisMaxPeriod))
                Profile.ThisPeriod = 0;
            js = js + 2;
            more = split[js];
            Convertstringtoarray(more, ar, nb);
            Profile.ThisOrigTime = DateTime.Parse(ar[0]);
            js = js + 2;
            // This second step skips the Current Timestamp title and value; that saved value is
            // not read.
            js = js + 2;
            more = split[js];
            Convertstringtoarray(more, ar, nb);
            // A stopped countdown saved its label, such as "-01:20", and is rebuilt relative to
            // now. A running one saved its absolute target, so time spent away keeps counting
            // down.
            if (ar[0] == "STOPPED")
            {
                Profile.ThisTOTime = CountdownTarget(ar[1]);
                Profile.ThisTimeStopped = true;
            }
            else
            {
                Profile.ThisTimeStopped = false;
                Profile.ThisTOTime = DateTime.Parse(ar[1]);
            }
        }
        /// <summary>
        /// Reads one ten-field comment record into ca and replays it. Score codes move the running
        /// totals, "qh" and "qa" restore a period's score snapshot, and "qe" restores its end time.
        /// </summary>
        private void ExtractGameComments2(string more)
        {
            string[] ar;
            ar = new string[20];
            int nb = 0;
            Convertstringtoarray(more, ar, nb);
            Profile.ca[Profile.ThisNca] = new Comments
            {
                CommentId = int.Parse(ar[0]),
                GameId = int.Parse(ar[1]),
                UmpId = int.Parse(ar[2]),
                Period = int.Parse(ar[3]),
                CTime = ar[4],
                CommentType = ar[5],
                CommentTypeAbbrev = ar[6],
                GroupId = int.Parse(ar[7]),
                GroupName = ar[8],
                Comment = ar[9]
            };
            Profile.ThisNca = Profile.ThisNca + 1;
            switch (Profile.ca[Profile.ThisNca - 1].CommentTypeAbbrev)
            {
                // The codes read as add or remove, home or away, goal or behind: "ahg" adds a home
                // goal and "rab" removes an away behind. An add followed by its removal nets to
                // zero.
                case "ahg":
                    Profile.CScore[0].G++;
                    break;
                case "rhg":
                    Profile.CScore[0].G--;
                    break;
                case "ahb":
                    Profile.CScore[0].B++;
                    break;
                case "rhb":
                    Profile.CScore[0].B--;
                    break;
                case "aag":
                    Profile.CScore[1].G++;
                    break;
                case "rag":
                    Profile.CScore[1].G--;
                    break;
                case "aab":
                    Profile.CScore[1].B++;
                    break;
                case "rab":
                    Profile.CScore[1].B--;
                    break;
                case "qh":
                    int j, b, p;
                    // The record's period picks the slot, so it must be 1 to 4 to fit qtrscore.
                    int fn = Profile.ca[Profile.ThisNca - 1].Period;
                    ConvertScore(Profile.ca[Profile.ThisNca - 1].Comment, out j, out b, out p);
                    Profile.qtrscore[0, fn - 1].G = j;
                    Profile.qtrscore[0, fn - 1].B = b;
                    Profile.qtrscore[0, fn - 1].P = p;
                    break;
                case "qa":
                    int bj, bb, bp;
                    int fd = Profile.ca[Profile.ThisNca - 1].Period;
                    ConvertScore(Profile.ca[Profile.ThisNca - 1].Comment, out bj, out bb, out bp);
                    Profile.qtrscore[1, fd - 1].G = bj;
                    Profile.qtrscore[1, fd - 1].B = bb;
                    Profile.qtrscore[1, fd - 1].P = bp;
                    break;
                case "qe":
                    int fr = Profile.ca[Profile.ThisNca - 1].Period;
                    if (fr == 1)
                    {
                        Profile.QTime1 = Profile.ca[Profile.ThisNca - 1].Comment;
                    }
                    if (fr == 2)
                    {
                        Profile.QTime2 = Profile.ca[Profile.ThisNca - 1].Comment;
                    }
                    if (fr == 3)
                    {
                        Profile.QTime3 = Profile.ca[Profile.ThisNca - 1].Comment;
                    }
                    if (fr == 4)
                    {
                        Profile.QTime4 = Profile.ca[Profile.ThisNca - 1].Comment;
                    }
                    break;
            }
            // Points follow the replayed goals and behinds, as AddScore computes them.
            Profile.CScore[0].P = Profile.CScore[0].G * 6 + Profile.CScore[0].B;
            Profile.CScore[1].P = Profile.CScore[1].G * 6 + Profile.CScore[1].B;
        }
        /// <summary>
        /// Parses "goals-behinds-points", for example "3-4-22" gives 3, 4 and 22; values are parsed
        /// as short, so each must fit in 16 bits. A removal can leave a value negative, as in
        /// "-1-0--6", so each separator is looked for after the value's first character.
        /// </summary>
        private void ConvertScore(string s, out int g, out int b, out int p)
        {
            // "0-0-0"
            string yotype = s;
            int zpd = yotype.IndexOf("-", 1);
            g = short.Parse(yotype.Substring(0, zpd));
            yotype = yotype.Substring(zpd + 1);
            zpd = yotype.IndexOf("-", 1);
            b = short.Parse(yotype.Substring(0, zpd));
            p = short.Parse(yotype.Substring(zpd + 1));
        }
        /// <summary>
        /// Reads one new person, with id, name, two phones and email, into cnu. ThisNewUmpI only
        /// moves down: it takes this id when the id is below it.
        /// </summary>
        private void ExtractNewUmpList(string more)
        {
            String[] arX;
            arX = new string[20];
            int nb = 0;
            Convertstringtoarray(more, arX, nb);
            Profile.cnu[Profile.ThisNcnu] = new UmpList
            {
                UmpId = int.Parse(arX[0]),
                UmpName = arX[1],
                UmpPhone1 = arX[2],
                UmpPhone2 = arX[3],
                UmpEmail = arX[4]
            };
            if (Profile.cnu[Profile.ThisNcnu].UmpId < Profile.ThisNewUmpI)
            {
                Profile.ThisNewUmpI = Profile.cnu[Profile.ThisNcnu].UmpId;
            }
            Profile.ThisNcnu++;
        }
        /// <summary>
        /// Adds one removed id to cdu, then takes every removed id out of cx by shifting later
        /// entries down one place and reducing ThisNcx, so the first ThisNcx entries stay filled.
        /// Ids from earlier calls are checked again.
        /// </summary>
        private void ExtractDelUmp(string more)
        {
            String[] arX;
            arX = new string[20];
            int nb = 0;
            Convertstringtoarray(more, arX, nb);
            Profile.cdu[Profile.ThisNcdu] = new NewDelUmp
            {
                UmpId = int.Parse(arX[0])
            };
            Profile.ThisNcdu++;
            for (int x1 = 0; x1 < Profile.ThisNcdu; x1++)
            {
                for (int x2 = 0; x2 < Profile.ThisNcx; x2++)
                {
                    if (Profile.cdu[x1].UmpId == Profile.cx[x2].UmpNo)
                    {
                        for (int x3 = (x2 + 1); x3 < Profile.ThisNcx; x3++)
                        {
                            Profile.cx[x3 - 1] = Profile.cx[x3];
                        }
                        Profile.ThisNcx--;
                    }
                }
            }
        }
        /// <summary>
        /// Reads a person added to this game into cau and also appends them to cx with no
        /// identification, so they are listed like the exported people. SaveComments writes six
        /// fields for these lines, so arX[6] keeps its preset "" and UmpLink is empty.
        /// </summary>
        private void ExtractNewUmp(string more)
        {
            String[] arX;
            arX = new string[20];
            int nb = 0;
            arX[6] = "";
            Convertstringtoarray(more, arX, nb);
            Profile.cau[Profile.ThisNcau] = new NewAddUmp
            {
                GamId = int.Parse(arX[0]),
                UmpId = int.Parse(arX[1]),
                UmpName = arX[2],
                UmpType = arX[3],
                UmpTypeAbbrev = arX[4],
                RepType = arX[5],
                UmpLink = arX[6]
            };
            Profile.ThisNcau++;
            int i = Profile.ThisNcau - 1;
            Profile.cx[Profile.ThisNcx] = new Umpire
            {
                UmpNo = Profile.cau[i].UmpId,
                UmpName = Profile.cau[i].UmpName,
                UmpType = Profile.cau[i].UmpType,
                UmpTypeabbrev = Profile.cau[i].UmpTypeAbbrev,
                UmpIdent = "",
                RepType = Profile.cau[i].RepType,
                UmpQ12 = "",
                UmpQ34 = "",
                But1c = "Predet"
            };
            Profile.ThisNcx++;

        }
        /// <summary>
        /// Fields are the game, the person id, the identification and two period notes; the notes
        /// are preset to "" for lines that stop early. Only the first cx entry with the id is
        /// updated, and an id not in cx changes nothing.
        /// </summary>
        private void ExtractIdentify(string more)
        {
            String[] arX;
            arX = new string[20];
            int nb = 0;
            arX[3] = "";
            arX[4] = "";
            Convertstringtoarray(more, arX, nb);
            for (int x1 = 0; x1 < Profile.ThisNcx; x1++)
            {
                if (Profile.cx[x1].UmpNo == int.Parse(arX[1]))
                {
                    Profile.cx[x1].UmpIdent = arX[2];
                    Profile.cx[x1].UmpQ12 = arX[3];
                    Profile.cx[x1].UmpQ34 = arX[4];
                    break;
                }
            }
        }
        /// <summary>
        /// Reads the export file by turning each CRLF into ';' and splitting on ';', so lines and
        /// ';'-separated items form one sequence, and a record can't hold a ';' of its own. Item 4
        /// is the count of people, the records follow, and the next item is the when-observed text,
        /// which is replaced when the saved comments file is read.
        /// </summary>
        private void ExtractUmpGame()
        {
            string replacement = "\r\n";
            int j;
            int i;
            int js;
            string more;
            string[] split = Regex.Split(Profile.ThisFileCont.Replace(replacement, ";"), ";");
            js = 4;
            j = int.Parse(split[js]);
            for (i = (js + 1); i <= (js + j); i++)
            {
                more = split[i];
                ExtractGameUmp2(more);
            }
            i = js + j + 1;
            more = split[i];
            Profile.ThisWhenObserved = more;
        }
        /// <summary>
        /// Takes the id from field 0, the type abbreviation from field 2, the type from field 3 and
        /// the name from field 4. The person is added to cx for display and their id to cxz.
        /// </summary>
        private void ExtractGameUmp2(string more)
        {
            string[] ar;
            ar = new string[20];
            int nb = 0;
            Convertstringtoarray(more, ar, nb);
            Profile.cx[Profile.ThisNcx] = new Umpire
            {
                UmpNo = int.Parse(ar[0]),
                UmpName = ar[4],
                UmpType = ar[3],
                UmpTypeabbrev = ar[2],
                UmpIdent = "",
                RepType = "",
                But1c = "Predet",
                UmpQ12 = "",
                UmpQ34 = ""
            };
            Profile.ThisNcx++;
            Profile.cxz[Profile.ThisNcxz] = new NewDelUmp
            {
                UmpId = int.Parse(ar[0])
            };
            Profile.ThisNcxz++;
        }
        /// <summary>
        /// Splits a line of quoted fields into ar from index 0. Outside quotes a comma is skipped
        /// and any other character opens a field; inside, a doubled quote adds one quote and a
        /// single quote closes the field. So 'Smith, J','it''s' gives "Smith, J" and "it's". na is
        /// a copy, so the caller's count is not changed, and slots past the last field keep what
        /// they held.
        /// </summary>
        public void Convertstringtoarray(string t, string[] ar, int na)
        {
            int j;
            string s;
            string q = "N";
            // Starts at -1 so the first opening quote moves it to 0.
            na = -1;
            s = t;
            for (j = 0; j < s.Length; j++)
            {
                if (q == "Y")
                {
                    string xa;
                    // xa is the next two characters, or fewer at the end of the line, so a final
                    // closing quote is read alone.
                    xa = s.Substring(j);
                    if (xa.Length > 2)
                    {
                        xa = xa.Substring(0, 2);
                    }
                    if (xa == "''")
                    {
                        // A doubled quote adds one quote, and the extra step skips its partner.
                        ar[na] = ar[na] + s.Substring(j, 1);
                        j = j + 1;
                    }
                    else
                    {
                        if (s.Substring(j, 1) == "'")
                        {
                            q = "N";
                        }
                        else
                        {
                            ar[na] = ar[na] + s.Substring(j, 1);
                        }
                    }
                }
                else
                {
                    if (s.Substring(j, 1) != ",")
                    {
                        na = na + 1;
                        ar[na] = "";
                        q = "Y";
                    }
                }
            }
        }
        /// <summary>
        /// The list is refreshed when the edit page closes, so it shows the edit.
        /// </summary>
        public void ProcessComment(object sender, SelectedItemChangedEventArgs e)
        {
            var y2 = e.SelectedItem as Comments;
            // Clearing the selection below calls back here with none.
            if (y2 == null)
            {
                return;
            }
            // The chosen comment's fields are copied into Profile for UpdateComment to edit.
            Profile.ThisCommentId = y2.CommentId;
            Profile.ThisPeriod1 = y2.Period.ToString();
            Profile.ThisCTime1 = y2.CTime;
            Profile.ThisCommType = y2.CommentType;
            Profile.ThisComment = y2.Comment;
            Profile.ThisCommTypeAbbrev = y2.CommentTypeAbbrev;
            Profile.ThisGroupId = y2.GroupId;
            Profile.ThisGroup = y2.GroupName;
            var page = new UpdateComment();
            page.Disappearing += (s, a) => RefreshComments();
            Navigation.PushModalAsync(page);
            // Cleared so the same comment can be picked again on return.
            CommList.SelectedItem = null;
        }
        /// <summary>
        /// Rebinds the selected person's comments, oldest first, and does not save.
        /// </summary>
        private void RefreshComments()
        {
            var uh = new List<Comments>();
            for (int i = 0; i < Profile.ThisNca; i++)
            {
                if (Profile.ca[i].UmpId == Profile.ThisUmp)
                {
                    uh.Add(Profile.ca[i]);
                }
            }
            CommList.ItemsSource = uh;
            lblWho.Text = Profile.ThisUmpName + " Comments";
        }
        /// <summary>
        /// Writes the whole game state as one text, in the layout ExtractGameComments reads: five
        /// sections of title, count and quoted records, then six title-and-value pairs. It does
        /// nothing unless ThisCommentsChanged is "Y", and clears the flag after the write attempt,
        /// whether or not the write succeeded.
        /// </summary>
        public void SaveComments()
        {
            if (Profile.ThisCommentsChanged == "Y")
            {
                // new umpires
                string replacement = "\r\n";
                string xl;
                string[] yy;
                // One slot per item: each of the five sections takes a title, a count and its
                // records, and the six scalar pairs take twelve more, so with every count at zero
                // the array has 22 items.
                yy = new string[Profile.ThisNca + 2 + Profile.ThisNcnu + 2 + Profile.ThisNcdu + 2 + Profile.ThisNcau + 2 + Profile.ThisNcx + 2 + 8 + 2 + 2];
                yy[0] = "New Umpires" + replacement;
                yy[1] = (Profile.ThisNcnu).ToString() + replacement;
                for (int i = 0; i < Profile.ThisNcnu; i++)
                {
                    xl = "'" + Profile.cnu[i].UmpId.ToString();
                    // Only names, comment text and the when-observed text go through FixQuotes; a
                    // quote in any other field would break the parse on reload.
                    xl = xl + "','" + (FixQuotes(Profile.cnu[i].UmpName)) + "','" + Profile.cnu[i].UmpPhone1 + "','" + Profile.cnu[i].UmpPhone2;
                    xl = xl + "','" + Profile.cnu[i].UmpEmail + "'" + replacement;
                    yy[i + 2] = xl;
                }
                int ao;
                // ao is the index of the next section's title: the previous title's index plus its
                // record count plus two.
                ao = Profile.ThisNcnu + 2;
                yy[ao] = "Umpires Removed" + replacement;
                yy[ao + 1] = (Profile.ThisNcdu).ToString() + replacement;
                for (int i = 0; i < Profile.ThisNcdu; i++)
                {
                    xl = "'" + Profile.cdu[i].UmpId.ToString() + "'" + replacement;
                    yy[ao + i + 2] = xl;
                }
                ao = ao + Profile.ThisNcdu + 2;
                yy[ao] = "Umpires Added" + replacement;
                yy[ao + 1] = (Profile.ThisNcau).ToString() + replacement;
                for (int i = 0; i < Profile.ThisNcau; i++)
                {
                    xl = "'" + Profile.cau[i].GamId.ToString() + "','" + Profile.cau[i].UmpId.ToString() + "','" + FixQuotes(Profile.cau[i].UmpName);
                    xl = xl + "','" + Profile.cau[i].UmpType + "','" + Profile.cau[i].UmpTypeAbbrev + "','" + Profile.cau[i].RepType + "'" + replacement;
                    yy[ao + i + 2] = xl;
                }
                ao = ao + Profile.ThisNcau + 2;
                yy[ao] = "Umpire Identification" + replacement;
                yy[ao + 1] = (Profile.ThisNcx).ToString() + replacement;
                for (int i = 0; i < Profile.ThisNcx; i++)
                {
                    // Every identification line carries the current game id; ExtractIdentify
                    // matches on the second field only.
                    xl = "'" + Profile.ThisGame.ToString() + "','" + Profile.cx[i].UmpNo.ToString() + "','" + Profile.cx[i].UmpIdent + "','" + Profile.cx[i].UmpQ12 + "','" + Profile.cx[i].UmpQ34 + "'" + replacement;
                    yy[ao + i + 2] = xl;
                }
                ao = ao + Profile.ThisNcx + 2;
                yy[ao] = "Game Comments" + replacement;
                yy[ao + 1] = (Profile.ThisNca).ToString() + replacement;
                for (int i = 0; i < Profile.ThisNca; i++)
                {
                    xl = "'" + Profile.ca[i].CommentId.ToString() + "','";
                    xl = xl + Profile.ca[i].GameId.ToString() + "','" + Profile.ca[i].UmpId.ToString() + "','" + Profile.ca[i].Period.ToString();
                    xl = xl + "','" + Profile.ca[i].CTime + "','" + Profile.ca[i].CommentType + "','" + Profile.ca[i].CommentTypeAbbrev;
                    xl = xl + "','" + Profile.ca[i].GroupId.ToString() + "','" + Profile.ca[i].GroupName + "','" + FixQuotes(Profile.ca[i].Comment) + "'" + replacement;
                    yy[ao + i + 2] = xl;
                }
                ao = ao + Profile.ThisNca + 2;
                yy[ao] = "When Observed" + replacement;
                ao++;
                yy[ao] = "'" + FixQuotes(Profile.ThisWhenObserved) + "'" + replacement;
                ao++;
                yy[ao] = "Quarter Running" + replacement;
                ao++;
                yy[ao] = "'" + (Profile.ThisQRunning) + "'" + replacement;
                ao++;
                yy[ao] = "Current Quarter" + replacement;
                ao++;
                yy[ao] = "'" + Profile.ThisPeriod.ToString() + "'" + replacement;
                ao++;
                yy[ao] = "Quarter Started At" + replacement;
                ao++;
                // Saved in a year-first 24-hour form that DateTime.Parse reads back on reload.
                yy[ao] = "'" + Profile.ThisOrigTime.ToString("yyyy-MM-dd HH:mm:ss") + "'" + replacement;
                ao++;
                yy[ao] = "Current Timestamp" + replacement;
                ao++;
                yy[ao] = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'" + replacement;
                ao++;
                // clock time
                yy[ao] = "Time On Information" + replacement;
                ao++;
                string xlx;
                // An empty countdown label is saved as "00:00" so CountdownTarget can parse it.
                if (lblTimeon.Text == "")
                {
                    xlx = "00:00";
                }
                else
                {
                    xlx = lblTimeon.Text;
                }
                // The button text decides the state. "Time On" means the countdown is stopped, so
                // its label is saved; otherwise the absolute target time is saved.
                if (btnTimeon.Text == "Time On")
                {
                    yy[ao] = "'STOPPED','" + xlx + "'" + replacement;
                }
                else
                {
                    yy[ao] = "'RUNNING','" + (Profile.ThisTOTime).ToString("yyyy-MM-dd HH:mm:ss") + "'" + replacement;
                }
                // Each item already ends in CRLF, so they are joined with no separator; the last
                // CRLF leaves an empty final item when the text is split.
                Profile.ThisFileCont = string.Concat(yy);
                try
                {
                    DependencyService.Get<IFiles>().WriteTextFile(Profile.ThisDirectoryImport, Profile.ThisGameFileOut, Profile.ThisFileCont);
                }
                catch (Exception ex)
                {
                    Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Ok");
                }
                Profile.ThisCommentsChanged = "N";
            }
        }
        /// <summary>
        /// Doubles each single quote, so "it's" becomes "it''s", which Convertstringtoarray turns
        /// back into one quote inside a quoted field.
        /// </summary>
        public string FixQuotes(string ee)
        {
            string nf = "";
            for (int i = 0; i < ee.Length; i++)
            {
                if (ee.Substring(i, 1) == "'")
                {
                    nf = nf + "''";
                }
                else
                {
                    nf = nf + ee.Substring(i, 1);
                }
            }
            return nf;
        }
        /// <summary>
        /// Groups cx by the order of types in cpt. A snapshot in cxps is scanned once per type, and
        /// each match is written to the next slot of cx, keeping the earlier order within a type.
        /// For types listed as A then C, [c1, a1, c2] becomes [a1, c1, c2].
        /// </summary>
        public void SortUmps()
        {
            int ik;
            ik = 0;
            for (int i = 0; i < Profile.ThisNcx; i++)
            {
                Profile.cxps[i] = Profile.cx[i];
            }
            for (int i = 0; i < Profile.ThisNcpt; i++)
            {
                for (int d = 0; d < Profile.ThisNcx; d++)
                {
                    if (Profile.cxps[d].UmpTypeabbrev == Profile.cpt[i].ThisUmpType)
                    {
                        Profile.cx[ik] = Profile.cxps[d];
                        ik++;
                    }
                }
            }
        }
        /// <summary>
        /// The mode label names the mode a tap switches to: "For Removal" means the four score
        /// buttons currently add, and the score handlers test this text to choose.
        /// </summary>
        private void XXX_clicked(object sender, EventArgs e)
        {
            if (lblXXX.Text == "For Removal")
            {
                lblXXX.Text = "For Addition";
                lblHAG.Text = "- Goal";
                lblHAB.Text = "- Behind";
                lblAAG.Text = "- Goal";
                lblAAB.Text = "- Behind";
                lblXXX.BackgroundColor = Color.DarkGreen;
                lblHAG.BackgroundColor = Color.Red;
                lblHAB.BackgroundColor = Color.Red;
                lblAAG.BackgroundColor = Color.Red;
                lblAAB.BackgroundColor = Color.Red;
                lblXXX.TextColor = Color.LightYellow;
                lblHAG.TextColor = Color.White;
                lblHAB.TextColor = Color.White;
                lblAAG.TextColor = Color.White;
                lblAAB.TextColor = Color.White;
            }
            else
            {
                lblXXX.Text = "For Removal";
                lblHAG.Text = "+ Goal";
                lblHAB.Text = "+ Behind";
                lblAAG.Text = "+ Goal";
                lblAAB.Text = "+ Behind";
                lblXXX.BackgroundColor = Color.Red;
                lblHAG.BackgroundColor = Color.DarkGreen;
                lblHAB.BackgroundColor = Color.DarkGreen;
                lblAAG.BackgroundColor = Color.DarkGreen;
                lblAAB.BackgroundColor = Color.DarkGreen;
                lblXXX.TextColor = Color.White;
                lblHAG.TextColor = Color.LightYellow;
                lblHAB.TextColor = Color.LightYellow;
                lblAAG.TextColor = Color.LightYellow;
                lblAAB.TextColor = Color.LightYellow;
            }
        }
        /// <summary>
        /// Records one score change as a comment with UmpId 0 and the current clock text, then
        /// updates the totals. Points are goals times six plus behinds, so 3 goals and 4 behinds
        /// give 22. Only the add codes show an alert. It marks the state changed but does not save;
        /// the next RefreshComments1 or close writes it.
        /// </summary>
        private void AddScore(string ct1, string ct2, string ct3)
        {
            Profile.ca[Profile.ThisNca] = new Comments
            {
                CommentId = Profile.ThisNca + 1,
                GameId = Profile.ThisGame,
                UmpId = 0,
                Period = Profile.ThisPeriod,
                CTime = lblTime.Text,
                CommentType = ct2,
                CommentTypeAbbrev = ct1,
                GroupId = 0,
                GroupName = "",
                Comment = ct3
            };
            Profile.ThisNca = Profile.ThisNca + 1;
            Profile.ThisCommentsChanged = "Y";
            switch (ct1)
            {
                case "ahg":
                    Profile.CScore[0].G++;
                    DependencyService.Get<IFiles>().ShortAlert("Goal Added to " + Profile.ThisHome);
                    break;
                case "rhg":
                    Profile.CScore[0].G--;
                    break;
                case "ahb":
                    Profile.CScore[0].B++;
                    DependencyService.Get<IFiles>().ShortAlert("Behind Added to " + Profile.ThisHome);
                    break;
                case "rhb":
                    Profile.CScore[0].B--;
                    break;
                case "aag":
                    Profile.CScore[1].G++;
                    DependencyService.Get<IFiles>().ShortAlert("Goal Added to " + Profile.ThisAway);
                    break;
                case "rag":
                    Profile.CScore[1].G--;
                    break;
                case "aab":
                    Profile.CScore[1].B++;
                    DependencyService.Get<IFiles>().ShortAlert("Behind Added to " + Profile.ThisAway);
                    break;
                case "rab":
                    Profile.CScore[1].B--;
                    break;
            }
            Profile.CScore[0].P = Profile.CScore[0].G * 6 + Profile.CScore[0].B;
            Profile.CScore[1].P = Profile.CScore[1].G * 6 + Profile.CScore[1].B;
            RefreshScoreOnScreen();
        }
        private void RefreshScoreOnScreen()
        {
            lblHG.Text = Profile.CScore[0].G.ToString();
            lblHB.Text = Profile.CScore[0].B.ToString();
            lblHP.Text = Profile.CScore[0].P.ToString();
            lblAG.Text = Profile.CScore[1].G.ToString();
            lblAB.Text = Profile.CScore[1].B.ToString();
            lblAP.Text = Profile.CScore[1].P.ToString();
        }
        /// <summary>
        /// Hides the lists and panels when locking is on and a period runs, matching the "Unlock"
        /// state that BtnLock sets.
        /// </summary>
        private void CheckForLock()
        {
            if (Profile.ThisLock && Profile.ThisQRunning == "Y")
            {
                btnLock.Text = "Unlock";
                btnLock.BackgroundColor = Color.Red;
                UmpList.IsVisible = false;
                lblWho.IsVisible = false;
                CommList.IsVisible = false;
                ShowComment1.IsVisible = false;
                ShowScore1.IsVisible = false;
            }
        }
        /// <summary>
        /// The four score handlers differ only in side and kind: each picks add or remove from
        /// lblXXX and then reapplies the lock.
        /// </summary>
        private void HAG_clicked(object sender, EventArgs e)
        {
            if (lblXXX.Text == "For Removal")
            {
                AddScore("ahg", "Add Home Goal", Profile.ThisHome + " Goal");
            }
            else
            {
                AddScore("rhg", "Remove Home Goal", Profile.ThisHome + " Goal REMOVED!");
            }
            CheckForLock();
        }
        private void HAB_clicked(object sender, EventArgs e)
        {
            if (lblXXX.Text == "For Removal")
            {
                AddScore("ahb", "Add Home Behind", Profile.ThisHome + " Behind");
            }
            else
            {
                AddScore("rhb", "Remove Home Behind", Profile.ThisHome + " Behind REMOVED!");
            }
            CheckForLock();
        }
        private void AAG_clicked(object sender, EventArgs e)
        {
            if (lblXXX.Text == "For Removal")
            {
                AddScore("aag", "Add Away Goal", Profile.ThisAway + " Goal");
            }
            else
            {
                AddScore("rag", "Remove Away Goal", Profile.ThisAway + " Goal REMOVED!");
            }
            CheckForLock();
        }
        private void AAB_clicked(object sender, EventArgs e)
        {
            if (lblXXX.Text == "For Removal")
            {
                AddScore("aab", "Add Away Behind", Profile.ThisAway + " Behind");
            }
            else
            {
                AddScore("rab", "Remove Away Behind", Profile.ThisAway + " Behind REMOVED!");
            }
            CheckForLock();
        }
    }
}
