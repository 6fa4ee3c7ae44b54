/*
 * Drives the start screen of an umpire-observation app, keeping all shared state in the static
 * Profile class and doing all file and platform work through the IFiles service from
 * DependencyService. LoadMainPage first checks that the Observations folder can be written. It
 * then parses the metadata text into Profile's arrays and restores each settings switch from its
 * one-word text file. Next it reads the umpire list and builds the game list from file names in
 * the export and import folders. The switch handlers write those settings files straight back. The
 * buttons push modal pages and poll, with Device.StartTimer, a background marker or finished flag
 * until the work ends, then refresh the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System.IO;
using System.Security;
using ObservAsst.Interfaces;

namespace ObservAsst
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Builds the XAML controls first, because LoadMainPage sets their visibility and toggles
        /// straight away.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            // Only the constructor clears this flag on this page, so a later Restart or Refresh
            // that reruns LoadMainPage still sees "FIRST" if an earlier run set it, and still
            // skips the umpire list.
            Profile.ThisFirstTime = "";
            LoadMainPage();
          
        }

        /// <summary>
        /// Rebuilds the whole page from disk. The steps are a write test, metadata, settings files,
        /// umpire list, game list, then the stored OneDrive id. It is rerun by the Restart and
        /// Refresh buttons and by the Settings poll.
        /// </summary>
        void LoadMainPage() {
            RestartB1.IsVisible = false;

            // Fallback period and league values shown when no metadata is found; ExtractDefaults
            // overwrites all of them when the metadata file has content.
            Profile.ThisLeague = "Import Metadata for League Name";
            Profile.ThisPeriodName = "Quarter";
            Profile.ThisPeriodNameAbbrev = "Q";
            Profile.ThisPeriodTime = 20;
            Profile.NumPeriodsPerGame = 4;
            Profile.ThisMaxPeriod = "4";

            Profile.ThisFileCont = "";
            Profile.ThisUmpTitle = "";

            // The file system is checked before the three root folders are fetched below.
            DependencyService.Get<IFiles>().VerifyFileSystem();

            // Three roots are used. Main holds the Observations settings files, Export holds the
            // "ToDroid" metadata and umpire files and the "ToPh Game" files, and Import holds the
            // "FrPh NewG" files.
            Profile.ThisDirectoryMain = DependencyService.Get<IFiles>().RootDirectoryR();
            Profile.ThisDirectoryExport = DependencyService.Get<IFiles>().RootDirectory();
            Profile.ThisDirectoryImport = DependencyService.Get<IFiles>().RootDirectoryI();
            Profile.ThisLock = true;
            Profile.ThisLockS = "";
            Profile.ThisTimeOn = true;
            Profile.ThisTimeOnC = "";
            Profile.ThisScore = true;
            Profile.ThisScoreC = "";
            Profile.ThisLink = true;
            Profile.ThisLinkC = "";
            Profile.ThisComm = true;
            Profile.ThisCommC = "";
                        
            swTimeon.IsEnabled = true;
            swScore.IsEnabled = true;
            swLink.IsEnabled = true;
            swLock.IsEnabled = true;
            swComm.IsEnabled = true;

            int k = 0;
            int i = 0;
            string s = Profile.ThisDirectoryMain;
            // Writes a throwaway file as a permission probe; if it fails for lack of access,
            // nothing else may be read or written in this pass.
            try
            {
                
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "LitmusTest.txt", "Execution");
            }
            catch (Exception ex)
            {

                // Only messages containing "is denied" or "not find a part of the path" count as
                // missing permission; any other exception is ignored and loading carries on.
                string m = ex.Message;
                k = m.IndexOf("is denied");
                i = m.IndexOf("not find a part of the path");
                if ((k >= 0) | (i >= 0))
                {
                    DisplayAlert("Alert", "First Accept Permissions - Then Restart", "Ok");
                    // The hide list that follows overrides this call's choice for the
                    // import/export and phone buttons, leaving only Restart usable.
                    ApplyStandaloneMode(s);
                    RestartB1.IsVisible = true;
                    btnImpExp.IsVisible = false;
                    RefreshB2.IsVisible = false;
                    PhoneB1.IsVisible = false;
                    AddGameB1.IsVisible = false;
                    SettingsB1.IsVisible = false;
                    return;
                }

            }

            // Restores the normal buttons, since an earlier pass that failed the probe may have
            // hidden them.
            RestartB1.IsVisible = false;
            btnImpExp.IsVisible = true;
            RefreshB2.IsVisible = true;
            PhoneB1.IsVisible = true;
            AddGameB1.IsVisible = true;
            SettingsB1.IsVisible = true;

            try
            {
                
                // A missing metadata file is swallowed here, so ThisFileCont stays empty and the
                // first-run branch below runs.
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Metadata.txt");
            }
            catch (Exception)
            {
                // none metadata
            }

            // First run: writes the default settings files so the reads below find them.
            // TimeOnDefault.txt is not written here; the empty check further down creates it.
            if (Profile.ThisFileCont == "")
            {

                Profile.ThisFirstTime = "FIRST";

                DisplayAlert("Alert", "Metadata.txt is empty - Please import Metadata or confirm Settings for Score Only use", "Ok");
                Profile.ThisLockS = "Lock";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "LockDefault.txt", Profile.ThisLockS);
                Profile.ThisLock = true;
                swLock.IsToggled = true;

                Profile.ThisLinkC = "Link";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "LinkDefault.txt", Profile.ThisLinkC);
                Profile.ThisLink = true;
                swLink.IsToggled = true;

                Profile.ThisScoreC = "Score";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "ScoreDefault.txt", Profile.ThisScoreC);
                Profile.ThisScore = true;
                swScore.IsToggled = true;
                swLink.IsEnabled = true;


                // Standalone mode starts off and is stored as "NoSAlone", whose first four letters
                // never match "SAlo".
                Profile.ThisSAloneC = "NoSAlone";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "SAloneDefault.txt", Profile.ThisSAloneC);
                Profile.ThisSAlone = false;

                Profile.ThisCommC = "Comments";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "CommentDefault.txt", Profile.ThisCommC);
                Profile.ThisComm = true;
                swTimeon.IsToggled = true;

                Profile.ThisMaxPeriod = "4";

                Profile.ThisEmail = "";


                
            }
            else
            {
                ExtractMetaData();
            }

            lblLeague.Text = Profile.ThisLeague;

            // If one read throws, the reads after it are skipped and those values keep their
            // earlier contents; an empty value then gets its default file rewritten by the checks
            // below.
            try
            {
               
                Profile.ThisLockS = DependencyService.Get<IFiles>().ReadTextFile(s + "/Observations", "LockDefault.txt");
                Profile.ThisTimeOnC = DependencyService.Get<IFiles>().ReadTextFile(s + "/Observations", "TimeOnDefault.txt");
                Profile.ThisLinkC = DependencyService.Get<IFiles>().ReadTextFile(s + "/Observations", "LinkDefault.txt");
                Profile.ThisScoreC = DependencyService.Get<IFiles>().ReadTextFile(s + "/Observations", "ScoreDefault.txt");
                Profile.ThisCommC = DependencyService.Get<IFiles>().ReadTextFile(s + "/Observations", "CommentDefault.txt");
                Profile.ThisSAloneC = DependencyService.Get<IFiles>().ReadTextFile(s + "/Observations", "SAloneDefault.txt");
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "Ok");
            }


            // Each setting is decided by a prefix of the stored text, not the whole string. For
            // example, "UnLock" gives "UnLo", which does not match "Lock", so the lock is off. An
            // empty value restores the default and rewrites its file.
            if (Profile.ThisSAloneC == "")
            {
                Profile.ThisSAlone = false;
                Profile.ThisSAloneC = "NoSAlone";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "SAloneDefault.txt", Profile.ThisSAloneC);
            }
            else
            {
                // Standalone is the one setting that defaults to off when its file is empty.
                if (Profile.ThisSAloneC.Substring(0, 4) == "SAlo") {
                    Profile.ThisSAlone = true;
                }
                else
                {
                    Profile.ThisSAlone = false;
                }
            }
            if (Profile.ThisLockS == "")
            {
                Profile.ThisLockS = "Lock";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "LockDefault.txt", Profile.ThisLockS);
                Profile.ThisLock = true;
                swLock.IsToggled = true;
            }
            else
            {
                // The toggle handlers below store "Lock" or "UnLock", so only the locked text
                // passes this four-letter test.
                if (Profile.ThisLockS.Substring(0, 4) == "Lock")
                {
                    Profile.ThisLock = true;
                    swLock.IsToggled = true;
                }
                else
                {
                    Profile.ThisLock = false;
                    swLock.IsToggled = false;
                }
            }

            if (Profile.ThisTimeOnC == "")
            {
                Profile.ThisTimeOnC = "TimeOn";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "TimeOnDefault.txt", Profile.ThisTimeOnC);
                Profile.ThisTimeOn = true;
                swTimeon.IsToggled = true;
            }
            else
            {
                // The handler stores "TimeOn" or "No TimeOn"; only the first starts with "Time".
                if (Profile.ThisTimeOnC.Substring(0, 4) == "Time") {
                    Profile.ThisTimeOn = true;
                    swTimeon.IsToggled = true;
                }
                else
                {
                    Profile.ThisTimeOn = false;
                    swTimeon.IsToggled = false;
                }
            }
            if (Profile.ThisCommC == "")
            {
                Profile.ThisCommC = "Comments";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "CommentDefault.txt", Profile.ThisCommC);
                Profile.ThisComm = true;
                swComm.IsToggled = true;
            }
            else
            {
                if (Profile.ThisCommC.Substring(0, 4) == "Comm") {
                    Profile.ThisComm = true;
                    swComm.IsToggled = true;
                }
                else
                {
                    Profile.ThisComm = false;
                    swComm.IsToggled = false;
                }
            }

            if (Profile.ThisLinkC == "")
            {
                Profile.ThisLinkC = "Link";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "LinkDefault.txt", Profile.ThisLinkC);
                Profile.ThisLink = true;
                swLink.IsToggled = true;
            }
            else
            {
                if (Profile.ThisLinkC.Substring(0, 4) == "Link")
                {
                    Profile.ThisLink = true;
                    swLink.IsToggled = true;
                }
                else
                {
                    Profile.ThisLink = false;
                    swLink.IsToggled = false;
                }
            }
            if (Profile.ThisScoreC == "")
            {
                Profile.ThisScoreC = "Score";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "ScoreDefault.txt", Profile.ThisScoreC);
                Profile.ThisScore = true;
                swScore.IsToggled = true;
                swLink.IsEnabled = true;
            }
            else
            {
                // Five letters are compared here. "Scores", written by swSCtoggled, and "Score",
                // written by the defaults, both pass, while "No Scores" gives "No Sc" and fails.
                if (Profile.ThisScoreC.Substring(0, 5) == "Score")
                {
                    Profile.ThisScore = true;
                    swScore.IsToggled = true;
                    swLink.IsEnabled = true;
                }
                else
                {
                    Profile.ThisScore = false;
                    swScore.IsToggled = false;
                    // Link and Comments can only be changed while scoring is on.
                    swLink.IsEnabled = false;
                    swComm.IsEnabled = false;
                }
            }
            // After a first-run pass the umpire file is not read at all.
            if (Profile.ThisFirstTime != "FIRST") {

                Profile.ThisFileCont = "";
                try
                {
              
                    Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Umpires.txt");
                }
                catch (Exception ex)
                {
                    DisplayAlert("Error", ex.Message, "Ok");
                }

                if (Profile.ThisFileCont != "")
                {
                    ExtractUmpireList();
                }
            }

            // Marks the umpire selection as not yet loaded for the game screens.
            Profile.ThisUmpsLoaded = "N";

            // ThisNcgx is reset here, while ExtractGameListToPh resets ThisNcg itself. The order
            // matters: the "ToPh" games fill cg from index 0 and the phoned-in games are appended
            // after them.
            Profile.ThisNcgx = 0;
            ExtractGameListToPh();
            ExtractGameListFrPh();
            List<Games> l = new List<Games>();

            // Copies only the first ThisNcg entries of the shared cg array, so slots left over
            // from a longer earlier list are not shown.
            for (int j = 0; j < Profile.ThisNcg; ++j)
            {
                l.Add(Profile.cg[j]);
            }

            GameList1.ItemsSource = l;

            // Clears the per-game period, running flag and count, so no game is treated as in
            // progress.
            Profile.ThisPeriod = 0;
            Profile.ThisQRunning = "N";
            Profile.ThisNca = 0;

            Profile.ThisFileCont = "";
            // If Profile.txt cannot be read, a new one is written holding an empty OneDrivId
            // entry, so later loads find the file.
            try
            {

                string lf = "\r\n";
                Profile.ThisFileCont = "OneDrivId='" + "" + "'" + lf;
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(s + "/Observations", "Profile.txt");
            }
            catch (Exception ex)
            {
                Profile.OneDriveId = "";
                string m = ex.Message;
                string lf = "\r\n";
                Profile.ThisFileCont = "OneDrivId='" + "" + "'" + lf;
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "Profile.txt", Profile.ThisFileCont);
            }

            if (Profile.ThisFileCont == "")
            {
                Profile.OneDriveId = "";
            }
            else
            {
                // Skips the 11-character prefix "OneDrivId='". With content "OneDrivId='abc'" plus
                // a line end, dfName is "abc'" plus the line end. The loop stores the text before
                // each quote it finds, so the last quote wins, giving "abc". With no quote,
                // OneDriveId keeps its previous value.
                string dfName = Profile.ThisFileCont.Substring(11);
                int xi = 0;
                for (xi = 0; xi < dfName.Length; xi++)
                {
                    if (dfName.Substring(xi, 1) == "'")
                    {
                        Profile.OneDriveId = dfName.Substring(0, xi);
                    }
                }
            }

            // Runs last, so the standalone setting read above decides the final button visibility.
            ApplyStandaloneMode(s);
         
        }

        /// <summary>
        /// Standalone mode hides import/export, the phone list, and the score and link rows. It
        /// forces scoring on and saves "Score" so the next load agrees. s is the main directory
        /// holding the Observations folder.
        /// </summary>
        void ApplyStandaloneMode(string s)
        {
            if (Profile.ThisSAlone)
            {
                btnImpExp.IsVisible = false;
                PhoneB1.IsVisible = false;
                ShowScore.IsVisible = false;
                ShowLink.IsVisible = false;
                Profile.ThisScoreC = "Score";
                DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "ScoreDefault.txt", Profile.ThisScoreC);
                Profile.ThisScore = true;
                swScore.IsToggled = true;
            }
            else
            {
                btnImpExp.IsVisible = true;
                PhoneB1.IsVisible = true;
                ShowScore.IsVisible = true;
                ShowLink.IsVisible = true;
            }
        }
        
        /// <summary>
        /// Re-parses metadata, umpires and games from disk without touching the settings switches,
        /// then shows a short toast.
        /// </summary>
        public void RefreshB2_clickedsimulated()
        {

            RefreshStuff();
            DependencyService.Get<IFiles>().ShortAlert("Metadata Refreshed");
         
        }

        /// <summary>
        /// Each switch handler saves its state immediately as a one-word file, which LoadMainPage
        /// later reads back by prefix.
        /// </summary>
        void swTOtoggled(object sender, EventArgs e)
        {
            if (swTimeon.IsToggled) {
                Profile.ThisTimeOn = true;
                Profile.ThisTimeOnC = "TimeOn";
            }
            else
            {
                Profile.ThisTimeOn = false;
                Profile.ThisTimeOnC = "No TimeOn";
            }
            
            string s = Profile.ThisDirectoryMain;
            DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "TimeOnDefault.txt", Profile.ThisTimeOnC);


        }
        void swLKtoggled(object sender, EventArgs e)
        {
            if (swLink.IsToggled)
            {
                Profile.ThisLink = true;
                Profile.ThisLinkC = "Link";
            }
            else
            {
                Profile.ThisLink = false;
                Profile.ThisLinkC = "No Link";
            }

            string s = Profile.ThisDirectoryMain;
            DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "LinkDefault.txt", Profile.ThisLinkC);


        }
        /// <summary>
        /// Link and Comments follow scoring: turning scores off disables both switches, matching
        /// the rule LoadMainPage applies on load.
        /// </summary>
        void swSCtoggled(object sender, EventArgs e)
        {
            if (swScore.IsToggled)
            {
                Profile.ThisScore = true;
                Profile.ThisScoreC = "Scores";
                swLink.IsEnabled = true;
                swComm.IsEnabled = true;
            }
            else
            {
                Profile.ThisScore = false;
                Profile.ThisScoreC = "No Scores";
                swLink.IsEnabled = false;
                swComm.IsEnabled = false;
            }

            string s = Profile.ThisDirectoryMain;
            DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "ScoreDefault.txt", Profile.ThisScoreC);


        }
        void swCOtoggled(object sender, EventArgs e)
        {
            if (swComm.IsToggled) {
                Profile.ThisComm = true;
                Profile.ThisCommC = "Comments";
            }
            else
            {
                Profile.ThisComm = false;
                Profile.ThisCommC = "No Comments";
            }

            string s = Profile.ThisDirectoryMain;
            DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "CommentDefault.txt", Profile.ThisCommC);


        }
        /// <summary>
        /// The lock value is stored as "Lock" or "UnLock"; only the first passes LoadMainPage's
        /// four-letter check.
        /// </summary>
        void swtoggled(object sender, EventArgs e)
        {
            if (swLock.IsToggled)
            {
                Profile.ThisLock = true;
                Profile.ThisLockS = "Lock";
            }
            else
            {
                Profile.ThisLock = false;
                Profile.ThisLockS = "UnLock";

            }

            string s = Profile.ThisDirectoryMain;
            DependencyService.Get<IFiles>().WriteTextFile(s + "/Observations", "LockDefault.txt", Profile.ThisLockS);
        }
        /// <summary>
        /// The refresh parses the data, then LoadMainPage rereads everything again, including
        /// settings and the OneDrive id.
        /// </summary>
        void RefreshB2_clicked(object sender, EventArgs e)
        {
            RefreshB2_clickedsimulated();
            LoadMainPage();
        }
        /// <summary>
        /// "LIST" tells the phone page which mode it was opened from.
        /// </summary>
        void PhoneB1_clicked(object sender, EventArgs e)
        {

            Profile.ThisPhoneContext = "LIST";
            Navigation.PushModalAsync(new UmpPhone());

        }
        /// <summary>
        /// The "Settings" background marker and the "Normal" context are set before the page opens,
        /// so the poll below can detect both completion and a change.
        /// </summary>
        void SettingsB1_clicked(object sender, EventArgs e)
        {
            DependencyService.Get<IFiles>().SetBackground("Settings");
            Profile.ThisPhoneContext = "Normal";
            Profile.ThisNumChecks = 0;
            Navigation.PushModalAsync(new Settings());

            // Polls once a second. Returning false stops the timer, returning true keeps it
            // running.
            Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
            {
                
                // An empty marker means the settings work has ended. The page is reloaded only if
                // ThisPhoneContext is no longer "Normal" by then.
                if (DependencyService.Get<IFiles>().GetBackground() == "")
                {
                    if (Profile.ThisPhoneContext != "Normal")
                    {
                        LoadMainPage();
                    }
                    return false;
                }
                else
                {
                    // ThisNumChecks is shared with the other polls and reset when each starts.
                    // Past 120 checks, about two minutes, the poll gives up with a toast.
                    Profile.ThisNumChecks = Profile.ThisNumChecks + 1;
                    if (Profile.ThisNumChecks > 120)
                    {
                        string msg1 = DependencyService.Get<IFiles>().ShortAlert("Settings Timed Out.  Start again");
                        return false;
                    }

                }
                return true;


            });

        }
        /// <summary>
        /// Unlike the other polls, this one has no check limit. It keeps polling every half second
        /// until ThisImpExpFinished becomes true, then refreshes once.
        /// </summary>
        void BtnImpExpclicked(object sender, EventArgs e)
        {

            Profile.ThisImpExpFinished = false;
            Navigation.PushModalAsync(new ImpExp());

            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {

                if (Profile.ThisImpExpFinished)
                {
                    RefreshStuff();
                    return false;
                }

                return true;

            });

        }
        /// <summary>
        /// Re-parses the two ToDroid files and rebuilds the game list. Unlike LoadMainPage, it
        /// reports missing files as errors and leaves the settings switches and OneDrive id alone.
        /// </summary>
        void RefreshStuff()
        {
            Profile.ThisFileCont = "";
            try
            {
               
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Metadata.txt");
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "Ok");
            }

            if (Profile.ThisFileCont == "")
            {
                DisplayAlert("Alert", "Metadata.txt is empty - about to crash", "Ok");
            }
            else
            {
                ExtractMetaData();
            }

            Profile.ThisFileCont = "";
            try
            {
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Umpires.txt");
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "Ok");
            }

            if (Profile.ThisFileCont != "")
            {
                ExtractUmpireList();
            }
            // Both counts are reset before rebuilding, so repeated refreshes overwrite cg and cgx
            // from index 0 rather than appending.
            Profile.ThisNcg = 0;
            Profile.ThisNcgx = 0;
            ExtractGameListToPh();
            ExtractGameListFrPh();
            List<Games> l = new List<Games>();

            for (int j = 0; j < Profile.ThisNcg; ++j)
            {
                l.Add(Profile.cg[j]);
            }

            GameList1.ItemsSource = l;

            lblLeague.Text = Profile.ThisLeague;
            string msg = DependencyService.Get<IFiles>().ShortAlert("Metadata Refreshed");


        }
        /// <summary>
        /// Copies the tapped game's fields into the shared Profile before the Game page is pushed.
        /// </summary>
        async void GameListTapped(object sender, ItemTappedEventArgs e)
        {

            var item = e.Item;

            Games o = item as Games;


            Profile.ThisGame = o.GameId;
            Profile.ThisDate = o.GameDate;
            Profile.ThisTime = o.GameTime;
            Profile.ThisGrade = o.GameGrade;
            Profile.ThisHome = o.GameHomeTeam;
            Profile.ThisAway = o.GameAwayTeam;
            Profile.ThisGround = o.GameGround;
            Profile.ThisGameFile = o.GameFile;
            Profile.ThisGameFileOut = o.GameFileOut;

            await Navigation.PushModalAsync(new Game());


        }
        void RestartB1_clicked(object sender, EventArgs e)
        {
            LoadMainPage();
        }
        /// <summary>
        /// An empty ThisPhoneContext is the starting state; "CANCEL" at completion means no game
        /// was added, so no refresh or toast follows.
        /// </summary>
        void AddGameB1_clicked(object sender, EventArgs e)
        {

            DependencyService.Get<IFiles>().SetBackground("AddGame");
            Profile.ThisNumChecks = 0;
            Profile.ThisPhoneContext = "";
            Navigation.PushModalAsync(new AddGame());

            Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
            {

                // Once the marker clears, any context other than "CANCEL" is treated as a new
                // game, and the list is rebuilt. It times out after 120 checks, as the Settings
                // poll does.
                if (DependencyService.Get<IFiles>().GetBackground() == "")
                {
                    if (Profile.ThisPhoneContext == "CANCEL")
                    {
                        return false;
                    }
                    RefreshStuff();
                    string msg1 = DependencyService.Get<IFiles>().ShortAlert("Game Added");
                    return false; 
                }
                else
                {
                    Profile.ThisNumChecks = Profile.ThisNumChecks + 1;
                    if (Profile.ThisNumChecks > 120)
                    {
                        string msg1 = DependencyService.Get<IFiles>().ShortAlert("Adding Game Timed Out");
                        return false;
                    }
                }
                return true;
            });

        }
        void ProfileB1_ed(object sender, EventArgs e)
        {

            Navigation.PushModalAsync(new UpdProfile());
        }
        /// <summary>
        /// Appends phoned-in new games from the import folder after the ToPh games already in cg.
        /// It must run after ExtractGameListToPh, which resets ThisNcg.
        /// </summary>
        void ExtractGameListFrPh()
        {
            string[] fa = new string[9];
            int nfa;

            string[] cf = DependencyService.Get<IFiles>().ExtractGameFiles(Profile.ThisDirectoryImport);

            for (int i = 0; i < cf.Length; i++)
            {
                // Only names starting with the nine characters "FrPh NewG" are taken; every other
                // file is skipped.
                if (cf[i].Substring(0, 9) == "FrPh NewG")
                {
                    nfa = 8;

                    SplitFileNameIntoParts(cf[i], fa, ref nfa);
                    // GameFile swaps the five-character "FrPh " prefix for "ToPh ", so "FrPh
                    // NewG..." becomes "ToPh NewG...". GameFileOut keeps the found name.
                    Profile.cg[Profile.ThisNcg] = new Games()
                    {
                        GameId = int.Parse(fa[7]),
                        GameDate = fa[1],
                        GameTime = fa[2].Substring(0, 2) + ":" + fa[2].Substring(3, 2),
                        GameGrade = fa[3],
                        GameHomeTeam = fa[4],
                        GameAwayTeam = fa[5],
                        GameGround = fa[6],
                        WhenObserved = "tba",
                        GameFile = "ToPh " + fa[8].Substring(5),

                        GameRecord = fa[1] + " " + fa[2] + " - " + fa[4] + " V " + fa[5] + " - " + fa[3] + " at " + fa[6],
                        GameFileOut = fa[8],
                        GameColour = "Navy"
                    };
                    // Colours alternate by overall list position: even indexes stay Navy and odd
                    // ones become Red, counting on from the ToPh games.
                    if (Profile.ThisNcg % 2 == 1)
                    {
                        Profile.cg[Profile.ThisNcg].GameColour = "Red";
                    }
                    string msg = "FrPh Game" + fa[8].Substring(9);
                    
                    if (Profile.ThisNcg % 2 == 1)
                    {
                        Profile.cg[Profile.ThisNcg].GameColour = "Red";
                    }

                    // Each phoned game is also recorded in cgx.
                    Profile.cgx[Profile.ThisNcgx] = Profile.cg[Profile.ThisNcg];
                    // The cgx entry gets id -(ThisNcgx + 1): -1 for the first phoned game, -2 for
                    // the second. Negative ids mark the entry as phoned.
                    Profile.cgx[Profile.ThisNcgx].GameId = (-Profile.ThisNcgx) - 1; //so we know this is a Phoned file
                    Profile.ThisNcgx++;


                    Profile.ThisNcg++;

                }

            }

        }
        /// <summary>
        /// Rebuilds cg from index 0 using export-folder names starting "ToPh Game". Each name is
        /// split into its date, time, id and teams by SplitFileNameIntoParts.
        /// </summary>
        void ExtractGameListToPh()
        {
            string[] fa = new string[9];
            int nfa;

            string[] cf = DependencyService.Get<IFiles>().ExtractGameFiles(Profile.ThisDirectoryExport);

            // Resetting here makes this the method that starts a fresh list; ExtractGameListFrPh
            // only appends.
            Profile.ThisNcg = 0;
            for (int i = 0; i < cf.Length; i++)
            {
                if (cf[i].Substring(0, 9) == "ToPh Game")
                {
                    nfa = 8;

                    SplitFileNameIntoParts(cf[i], fa, ref nfa);
                    // GameTime joins characters 0–1 and 3–4 of the time field with a colon, so
                    // "19-30" becomes "19:30". GameFileOut replaces the nine-character "ToPh Game"
                    // prefix with "FrPh Game" and keeps the rest of the name.
                    Profile.cg[Profile.ThisNcg] = new Games()
                    {
                        GameId = int.Parse(fa[7]),
                        GameDate = fa[1],
                        GameTime = fa[2].Substring(0, 2) + ":" + fa[2].Substring(3, 2),
                        GameGrade = fa[3],
                        GameHomeTeam = fa[4],
                        GameAwayTeam = fa[5],
                        GameGround = fa[6],
                        WhenObserved = "tba",
                        GameFile = fa[8],

                        GameRecord = fa[1] + " " + fa[2] + " - " + fa[4] + " V " + fa[5] + " - " + fa[3] + " at " + fa[6],
                        GameFileOut = "FrPh Game" + fa[8].Substring(9),
                        GameColour = "Navy"
                    };
                    string msg = "FrPh Game" + fa[8].Substring(9);

                    if (Profile.ThisNcg % 2 == 1)
                    {
                        Profile.cg[Profile.ThisNcg].GameColour = "Red";
                    }
                    Profile.ThisNcg++;

                }

            }

        }
        /// <summary>
        /// Splits a game file name by fixed positions and then by '#' separators. The caller's
        /// array needs at least nine slots, and nar is always set to 8.
        /// </summary>
        public void SplitFileNameIntoParts(string f, string[] ar, ref int nar)
        {





            nar = 8;


            // Fixed fields, each followed by one skipped character: prefix 0–8, date 10–19, time
            // 21–25, and the eight-character id 27–34, which callers parse as an int. Characters
            // 35–36 are skipped.
            ar[0] = f.Substring(0, 9);
            ar[1] = f.Substring(10, 10);
            ar[2] = f.Substring(21, 5);

            ar[7] = f.Substring(27, 8);
            ar[8] = f; // entire file name
            // The rest holds grade, home, away and ground, each ended by '#'. After each '#' a
            // fixed number of extra characters is skipped: two, then four, then five. For example,
            // "G1#abH1#abcdA1#abcdeP1#" gives G1, H1, A1 and P1.
            string st1 = f.Substring(37);

            int i1 = st1.IndexOf("#");

            if (i1 >= 0)
            {
                ar[3] = st1.Substring(0, i1);
                st1 = st1.Substring(i1 + 3);
                i1 = st1.IndexOf("#");
                if (i1 >= 0)
                {
                    ar[4] = st1.Substring(0, i1);
                    st1 = st1.Substring(i1 + 5);
                    i1 = st1.IndexOf("#");
                    if (i1 >= 0)
                    {
                        ar[5] = st1.Substring(0, i1);
                        st1 = st1.Substring(i1 + 6);
                        i1 = st1.IndexOf("#");
                        if (i1 >= 0)
                        {
                            ar[6] = st1.Substring(0, i1);
                        }
                        else
                        {
                            // A missing '#' blanks that field and every later one, so callers
                            // always get strings rather than nulls in slots 3–6.
                            ar[6] = "";

                        }
                    }
                    else
                    {

                        ar[5] = "";
                        ar[6] = "";
                    }
                }
                else
                {
                    ar[4] = "";
                    ar[5] = "";
                    ar[6] = "";
                }
            }
            else
            {
                ar[3] = "";
                ar[4] = "";
                ar[5] = "";
                ar[6] = "";
            }

        }
        /// <summary>
        /// Parses ThisFileCont into three sections: predefined groups, predefined comments, and a
        /// defaults row followed by umpire types. Counters are reset first, so a reparse overwrites
        /// the arrays from index 0.
        /// </summary>
        private void ExtractMetaData()
        {
            Profile.ThisNcpg = 0;
            Profile.ThisNcpc = 0;
            Profile.ThisNcpt = 0;

            string xcrlf = "\r\n";

            int nNumRows;
            string str;



            // Line ends are turned into ';', so both line breaks and semicolons separate entries.
            string[] xstr = Regex.Split(Profile.ThisFileCont.Replace(xcrlf, ";"), ";");
            var xcol = xstr.Count();


            int r = 1;
            
            // Entry 0 is skipped; entry 1 holds the group count N1, and the groups follow at 2 to
            // N1+1.
            nNumRows = int.Parse(xstr[r]);


            for (int xr = r + 1; xr <= r + nNumRows; ++xr)
            {
                str = xstr[xr];
                ExtractPredGroup(str);
            }


            // One entry after the groups is skipped before the next count. With N1 = 2, the groups
            // are at 2–3, entry 4 is skipped, and the comment count is at 5.
            r = r + nNumRows + 2;
            nNumRows = int.Parse(xstr[r]);


            for (int xr = r + 1; xr <= r + nNumRows; ++xr)
            {
                str = xstr[xr];
                ExtractPredComment(str);
            }
            // The third count N3 covers the defaults row at r+1 plus N3−1 umpire-type rows at r+2
            // to r+N3.
            r = r + nNumRows + 2;
            nNumRows = int.Parse(xstr[r]);

            // The first row of the last section is the league defaults, not a type.
            str = xstr[r + 1];
            ExtractDefaults(str);
            for (int xr = r + 2; xr <= r + nNumRows; ++xr)
            {
                str = xstr[xr];
                ExtractDefaultTypes(str);
            }
        }
        /// <summary>
        /// Reads the defaults row in order: period name, abbreviation, maximum period, umpire
        /// title, league, observer, contact and period minutes. The maximum period and the period
        /// minutes must be integers.
        /// </summary>
        private void ExtractDefaults(string xs)
        {
            string[] xa = new string[20];
            int xn;

            // Pre-filling with "" gives fields missing from the row empty text instead of null.
            for (int xr = 0; xr < 20; ++xr)
            {
                xa[xr] = "";

            }

            xn = 0;
            Convertstringtoarray(xs, xa, xn);
            Profile.ThisPeriodName = xa[0];
            Profile.ThisPeriodNameAbbrev = xa[1];
            Profile.ThisMaxPeriod = xa[2];
            Profile.NumPeriodsPerGame = int.Parse(Profile.ThisMaxPeriod);
            Profile.ThisUmpTitle = xa[3];
            Profile.ThisLeague = xa[4];
            Profile.ThisObserver = xa[5];
            Profile.ThisContact = xa[6];
            Profile.ThisPeriodTime = int.Parse(xa[7]);

            // In the standalone form of the metadata, the observer field is reused as the e-mail
            // address; otherwise the e-mail is cleared.
            if (Profile.ThisContact == "Standalone Version")
            {
                Profile.ThisEmail = Profile.ThisObserver;
            }
            else
            {
                Profile.ThisEmail = "";
            }
        }
        /// <summary>
        /// Each type row supplies a short code and a longer label, stored at the next cpt index.
        /// </summary>
        private void ExtractDefaultTypes(string xs)
        {
            string[] xa = new string[10];
            int xn;

            xn = 0;
            Convertstringtoarray(xs, xa, xn);


            Profile.cpt[Profile.ThisNcpt] = new ProfType()
            {
                ThisUmpType = xa[0],
                ThisUmpTypeL = xa[1]
            };

            Profile.ThisNcpt++;



        }
        /// <summary>
        /// Same layout as each metadata section: entry 0 skipped, entry 1 the row count, and the
        /// umpire rows after it. ThisNum is reset so the list is rebuilt from index 0.
        /// </summary>
        private void ExtractUmpireList()
        {
            Profile.ThisNum = 0;


            string xcrlf = "\r\n";


            Profile.ThisNewUmpI = 0;

            int nNumRows;
            string str;



            // Line ends become ';' before splitting, so lines and semicolons both split entries.
            string[] xstr = Regex.Split(Profile.ThisFileCont.Replace(xcrlf, ";"), ";");
            var xcol = xstr.Count();
            int r = 1;

            nNumRows = int.Parse(xstr[r]);


            for (int xr = r + 1; xr <= r + nNumRows; ++xr)
            {
                str = xstr[xr];
                ExtractUmpList(str);
            }


        }
        /// <summary>
        /// Each row gives an integer id, a name, two phone numbers and an e-mail address.
        /// </summary>
        private void ExtractUmpList(string xs)
        {
            string[] xa = new string[20];
            int xn;



            xn = 0;
            Convertstringtoarray(xs, xa, xn);
            Profile.cu[Profile.ThisNum] = new UmpList()
            {
                UmpId = int.Parse(xa[0]),
                UmpName = xa[1],
                UmpPhone1 = xa[2],
                UmpPhone2 = xa[3],
                UmpEmail = xa[4]
            };



            Profile.ThisNum++;


        }

        /// <summary>
        /// Each row needs integer id, type sequence and report sequence fields.
        /// </summary>
        private void ExtractPredGroup(string xs)
        {
            string[] xa = new string[20];
            int xn;

            xn = 0;
            Convertstringtoarray(xs, xa, xn);
            Profile.cpg[Profile.ThisNcpg] = new PredefinedGroup()
            {
                GroupId = int.Parse(xa[0]),
                UmpireType = xa[1],
                UmpireTypeDescription = xa[2],
                UmpireTypeSeq = int.Parse(xa[3]),
                ReportCategory = xa[4],
                CommentGroup = xa[5],
                ReportSeq = int.Parse(xa[6]),
                QuickGroup = xa[7]

            };

            // GroupLine is the report category cut to at most ten characters, a dash, then the
            // comment group. For example, "ABCDEFGHIJKL" and "X" give "ABCDEFGHIJ-X".
            string sterm = xa[4];
            if (sterm.Length > 10)
            {
                sterm = sterm.Substring(0, 10);
            }
            Profile.cpg[Profile.ThisNcpg].GroupLine = sterm + "-" + xa[5];


            Profile.ThisNcpg++;

        }

        /// <summary>
        /// Same leading fields as a group row, then a disposition and the comment text in fields 7
        /// and 8.
        /// </summary>
        private void ExtractPredComment(string xs)
        {
            string[] xa = new string[20];
            int xn;

            xn = 0;
            Convertstringtoarray(xs, xa, xn);
            Profile.cpc[Profile.ThisNcpc] = new PredeterminedComment()
            {
                GroupId = int.Parse(xa[0]),
                UmpireType = xa[1],
                UmpireTypeDescription = xa[2],
                UmpireTypeSeq = int.Parse(xa[3]),
                ReportCategory = xa[4],
                CommentGroup = xa[5],
                ReportSeq = int.Parse(xa[6]),
                CommentDisposition = xa[7],
                PComment = xa[8]



            };


            Profile.ThisNcpc++;

        }
        /// <summary>
        /// Splits a row of single-quoted fields into xa. Outside quotes, commas are skipped and any
        /// other character opens the next field. Inside quotes, a doubled quote adds one quote and
        /// anything else is appended. For example, "'a','b''c'" gives "a" and "b'c". xn is reset to
        /// -1 here, so the value passed in is not used.
        /// </summary>
        public void Convertstringtoarray(string xs, string[] xa, int xn)
        {
            int xr;
            string fs;
            string px = "N";
            xn = -1;

            fs = xs;
            for (xr = 0; xr < fs.Length; xr++)
            {
                // Inside a field, a two-character lookahead distinguishes an escaped quote from
                // the closing one.
                if (px == "Y")
                {
                    string xst = fs.Substring(xr);
                    if (xst.Length > 2)
                    {
                        xst = xst.Substring(0, 2);
                    }
                    // Appends one quote and steps past the second, so '' yields a single '.
                    if (xst == "''")
                    {
                        xa[xn] = xa[xn] + fs.Substring(xr, 1);
                        xr = xr + 1;
                    }
                    else
                    {
                        if (fs.Substring(xr, 1) == "'")
                        {
                            px = "N";
                        }
                        else
                        {
                            xa[xn] = xa[xn] + fs.Substring(xr, 1);
                        }
                    }
                }
                else
                {
                    // Between fields only commas are expected; the character that opens a field,
                    // normally the quote, is not copied into it.
                    if (fs.Substring(xr, 1) == ",")
                    {

                    }
                    else
                    {
                        xn = xn + 1;
                        xa[xn] = "";
                        px = "Y";
                    }
                }
            }
        }
        /// <summary>
        /// Writes the text plus a line end, replacing any existing file rather than appending.
        /// </summary>
        public void XWriteTextFile(string path, string fileName, string stringToWrite)
        {
            using (var sw = new StreamWriter(Path.Combine(path, fileName), false))
            {
                sw.WriteLine(stringToWrite);
                sw.Close();
            }
        }
        /// <summary>
        /// Exports only after the user confirms. The poll allows 70 checks, about seventy seconds,
        /// and does not refresh the page afterwards.
        /// </summary>
        async void Export_clicked(object sender, EventArgs e)
        {
            Profile.ThisNumChecks = 0;
            // The chosen button's text is returned, so only the "Yes" button continues.
            string action = await DisplayActionSheet("Are you sure you Export Games and Comments from the Device?", "Yes", "No");

            if (action == "Yes")
            {
                // The OneDrive id read by LoadMainPage goes on the clipboard before the copy
                // starts.
                DependencyService.Get<IFiles>().CopyToClipBoard(Profile.OneDriveId);

                DependencyService.Get<IFiles>().SetBackground("Export");
                string msg = DependencyService.Get<IFiles>().ShortAlert("Export of Games Initiaited");
                DependencyService.Get<IFiles>().CopyImportToOneDrive();
                // The background marker was set before the copy, so the poll can tell when the
                // copy finishes.
                Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
            {

                if (DependencyService.Get<IFiles>().GetBackground() == "")
                {
                    msg = DependencyService.Get<IFiles>().ShortAlert("Games Exported From Device");
                    return false;
                }
                else
                {
                    Profile.ThisNumChecks = Profile.ThisNumChecks + 1;
                    // ThisNumChecks is shared with the other polls; once it passes 70 the poll
                    // stops with a timeout toast.
                    if (Profile.ThisNumChecks > 70)
                    {
                        msg = DependencyService.Get<IFiles>().ShortAlert("Error:  Exporting Games Appears To Have Timed Out");
                        return false;
                    }

                }
                return true;


            });
            
            }
          

        }
        /// <summary>
        /// Imports without asking. When the marker clears, RefreshStuff reparses the newly copied
        /// metadata, umpire and game files.
        /// </summary>
        void Import_clicked(object sender, EventArgs e)
        {
            Profile.ThisNumChecks = 0;
            DependencyService.Get<IFiles>().CopyToClipBoard(Profile.OneDriveId);

            DependencyService.Get<IFiles>().SetBackground("Import");
            string msg = DependencyService.Get<IFiles>().ShortAlert("Import of Games Initiaited");
            // Fills the export folder, which RefreshStuff reads the ToDroid and ToPh files from.
            DependencyService.Get<IFiles>().CopyOneDriveToExport();
            Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
           {

               // An empty marker means the import finished; then the page data is rebuilt from the
               // copied files.
               if (DependencyService.Get<IFiles>().GetBackground() == "")
               {
                   msg = DependencyService.Get<IFiles>().ShortAlert("Games, Umpires and Metadata Imported To Device");
                   RefreshStuff();

                   return false;
               }
               else
               {
                   Profile.ThisNumChecks = Profile.ThisNumChecks + 1;
                   if (Profile.ThisNumChecks > 70)
                   {
                       msg = DependencyService.Get<IFiles>().ShortAlert("Error:  Importing Games Appears To Have Timed Out");
                       return false;
                   }

               }
               return true;


           });

        }
        /// <summary>
        /// Splits f into a local nine-slot array as the game-list builders do; the parts are kept
        /// nowhere after return.
        /// </summary>
        private void Test2(string f)
        {
            string[] fa = new string[9];
            int ita = 0;
            SplitFileNameIntoParts(f, fa, ref ita);


        }
    }
}
