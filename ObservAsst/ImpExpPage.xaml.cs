/*
 * Shows which games can be exported or imported, and drives export, import, delete and reload
 * through the platform IFiles service, sharing all state through static Profile fields. Reloads
 * set Profile.ThisIEReloaded to "N" and poll it every 500 ms. RefreshStatus then sets the buttons
 * and the list from each game's GameStatus text. Exports copy games into Profile.cxx and poll
 * Profile.ThisMasterReload. Imports poll IFiles.GetBackground once a second and then parse
 * "ToDroid Metadata.txt" and "ToDroid Umpires.txt" through Convertstringtoarray into the Profile
 * arrays.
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
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImpExp : ContentPage
    {

        /// <summary>
        /// Starts a background reload, then draws at once from the current Profile data. At that
        /// moment Label1 starts with "Stand", so with nothing ready for export or import every
        /// button is hidden until the reload poll finishes and redraws.
        /// </summary>
        public ImpExp()
        {
            // Must come first, because both following calls write to Label1, the buttons and
            // GameList1.
            InitializeComponent();
            
            ReLoadStatusData();
            RefreshStatus();
        }

        /// <summary>
        /// Asks the platform to rebuild the import/export status, then polls Profile.ThisIEReloaded
        /// every 500 ms. "Y" means success, any value other than "Y" or "N" means failure, and "N"
        /// keeps the timer running with no limit on the number of checks.
        /// </summary>
        private void ReLoadStatusData()
        {
            String msg;
            // The "Stand" prefix of this text is what RefreshStatus tests to hide every button
            // while a reload is pending.
            Label1.Text = "Stand by - Please wait until Import / Export Status has been reloaded and refreshed";
            // Cleared before the request so that a "Y" left over from an earlier reload cannot end
            // the new poll at its first tick.
            Profile.ThisIEReloaded = "N";
            DependencyService.Get<IFiles>().RefreshImportExportStatus();

            // Returning true from the callback schedules another tick and returning false stops
            // the timer.
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                if (Profile.ThisIEReloaded == "Y")
                {
                    msg = DependencyService.Get<IFiles>().ShortAlert("Import / Export Status Reloaded");
                    Label1.Text = "Import / Export Status Reloaded";
                    // The label is changed first, so this redraw no longer sees the "Stand by"
                    // text and shows the real buttons.
                    RefreshStatus();
                    return false;
                }
                if (Profile.ThisIEReloaded != "N")
                {
                    msg = DependencyService.Get<IFiles>().ShortAlert("Error Reloading Import/Export Status");
                    Label1.Text = "Error Reloading Import/Export Status";
                    RefreshStatus();
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Picks one of three layouts in priority order. If any game is waiting to be exported, it
        /// shows export mode. Otherwise, if any game is "Ready For Import", it shows import mode.
        /// Otherwise it shows either nothing (while a reload is pending) or metadata import plus
        /// delete-all. For example, statuses ["Imported", "Ready To Be Exported"] give export mode
        /// with only the second game listed.
        /// </summary>
        private void RefreshStatus()
        {
            bool ExportsAvailable = false;
            bool ImportsAvailable = false;
            var items = new List<Games>();


            // Setting the loop variable to ThisNie ends the scan at the first exportable game.
            for (int ie = 0; ie < Profile.ThisNie; ie++)
            {
                if (Profile.ie[ie].GameStatus == "Ready To Be Exported"
                        | Profile.ie[ie].GameStatus == "New Game Ready To Be Exported")
                {
                    ExportsAvailable = true;
                    ie = Profile.ThisNie;
                }
            }

            if (ExportsAvailable)
            {
                btnImportGM.IsVisible = false;
                btnImportM.IsVisible = true;
                btnDelete.IsVisible = true;
                btnDeleteO.IsVisible = true;
                // These "All" texts undo any "Selected" texts set by GameListTapped, so the delete
                // and export handlers fall back to their all-games branches.
                btnDelete.Text = "Delete All Games and Observations";
                btnDeleteO.Text = "Delete All Observations Only";
                btnExport.Text = "Export All Games and Observations";
                btnExport.IsVisible = true;
                btnRestore.IsVisible = false;
                // Clears the selected game id, matching the reset of the button texts to their
                // "All" versions.
                Profile.ThisGame = 0;
                for (int ie = 0; ie < Profile.ThisNie; ie++)
                {
                    // Export mode lists every game except incoming ones, so games in other states
                    // still appear alongside the exportable ones.
                    if(Profile.ie[ie].GameStatus != "Ready For Import" 
                        && Profile.ie[ie].GameStatus != "Imported")
                    {
                        items.Add(Profile.ie[ie]);
                    }
                }
            }
            else
            {
                
                // Reached only when nothing is waiting to be exported; the scan stops at the first
                // "Ready For Import" game in the same way.
                for (int ie = 0; ie < Profile.ThisNie; ie++)
                {
                    if (Profile.ie[ie].GameStatus == "Ready For Import")
                    {
                     

                        ImportsAvailable = true;
                        ie = Profile.ThisNie;
                    }
                }

                if (ImportsAvailable)
                {
                    btnImportGM.IsVisible = true;
                    btnImportM.IsVisible = true;
                    btnDelete.IsVisible = false;
                    btnDeleteO.IsVisible = false;
                    btnExport.IsVisible = false;
                    btnRestore.IsVisible = false;
                    for (int ie = 0; ie < Profile.ThisNie; ie++)
                    {
                        items.Add(Profile.ie[ie]);
                    }
                }
                else
                {
                    // Label1 starting with "Stand" means a reload or import is still running.
                    // Every text this page assigns to Label1 is longer than five characters, which
                    // Substring(0, 5) needs.
                    if (Label1.Text.Substring(0, 5) == "Stand")
                    {
                        btnImportGM.IsVisible = false;
                        btnImportM.IsVisible = false;
                        btnDelete.IsVisible = false;
                        btnDeleteO.IsVisible = false;
                        btnExport.IsVisible = false;
                        btnRestore.IsVisible = false;
                        items.Clear();
                    }
                    else
                    {
                        // Nothing to export or import and no pending work: only metadata import
                        // and deleting everything are offered.
                        btnImportGM.IsVisible = false;
                        btnImportM.IsVisible = true;
                        btnDelete.IsVisible = true;
                        btnDelete.Text = "Delete All Games and Observations";
                        btnDeleteO.IsVisible = false;
                        btnExport.IsVisible = false;
                        btnRestore.IsVisible = false;
                        for (int ie = 0; ie < Profile.ThisNie; ie++)
                        {
                            items.Add(Profile.ie[ie]);
                        }
                    }
                }
            }

            // A new list object is assigned each time, so the ListView always shows exactly the
            // games chosen above.
            GameList1.ItemsSource = items;
        }

        /// <summary>
        /// Redraws from the Profile data already in memory without asking the platform to reload.
        /// The label is set after the redraw, so a "Stand by" text still showing at the click makes
        /// this redraw hide every button.
        /// </summary>
        void BtnRefreshclicked(object sender, EventArgs e)
        {
            RefreshStatus();
            DependencyService.Get<IFiles>().ShortAlert("Import / Export Status Refreshed");
            Label1.Text = "Import / Export Status Refreshed";
        }

        void BtnReloadclicked(object sender, EventArgs e)
        {
            ReLoadStatusData();
        }

        async void BtnCancelclicked(object sender, EventArgs e)
        {
            // Set before the modal page is removed; the back-button path sets it the same way.
            Profile.ThisImpExpFinished = true;
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Returning true marks the back press as handled, so only this page's own modal pop runs.
        /// The pop is started but not awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Profile.ThisImpExpFinished = true;
            Navigation.PopModalAsync();
            return true;
        }

        /// <summary>
        /// Fills Profile.cxx with the games to export and sets Profile.ThisNcxx to their count. It
        /// then starts the export and waits for Profile.ThisMasterReload before reloading the
        /// status.
        /// </summary>
        async void ExportAll_clicked(object sender, EventArgs e)
        {
            // Both values are reset before the dialogs, so answering "No" leaves a count of 0 and
            // the final poll waits only for a fresh reload signal.
            Profile.ThisNcxx = 0;
            int j = 0;
            Profile.ThisMasterReload = false;
            // The button text selects the mode. GameListTapped sets "Export Selected …", while
            // RefreshStatus sets "Export All …". The first ten characters are enough to tell them
            // apart.
            if (btnExport.Text.Substring(0, 10) != "Export All")
            {
                // The selection is checked again, so a tapped game that is not exportable queues
                // nothing and ThisNcxx stays 0.
                if (Profile.ThisGameStatus == "New Game Ready To Be Exported"
                            | Profile.ThisGameStatus == "Ready To Be Exported"
                   )
                {
                    var action = await DisplayActionSheet("Are you sure you want to EXPORT the SELECTED game - "
                                          + Profile.ThisGameRecord + "?", "Yes", "No");
                    if (action == "Yes")
                    {
                        // With j still 0, the single selected game always goes into slot 0.
                        Profile.cxx[j] = new Games
                        {
                            GameId = Profile.ThisGame,
                            GameDate = Profile.ThisDate,
                            GameTime = Profile.ThisTime,
                            GameGrade = Profile.ThisGrade,
                            GameHomeTeam = Profile.ThisHome,
                            GameAwayTeam = Profile.ThisAway,
                            GameGround = Profile.ThisGround,
                            GameFile = Profile.ThisGameFile,
                            GameFileOut = Profile.ThisGameFileOut,
                            GameStatus = Profile.ThisGameStatus,
                            GameRecord = Profile.ThisGameRecord
                        };
                        Profile.ThisNcxx = 1;
                    }
                }
            }
            else
            {
                var Mactio = await DisplayActionSheet("Are you sure you EXPORT ALL GAMES?", "Yes", "No");
                if (Mactio == "Yes")
                {
                    // Copies the exportable games in list order into consecutive slots. For
                    // example, statuses [Ready, Imported, New Game Ready] fill cxx[0] and cxx[1],
                    // and j ends at 2.
                    for (int i = 0; i < Profile.ThisNie; i++)
                    {
                        if (Profile.ie[i].GameStatus == "New Game Ready To Be Exported"
                            | Profile.ie[i].GameStatus == "Ready To Be Exported")
                        {
                            Profile.cxx[j] = new Games
                            {
                                GameId = Profile.ie[i].GameId,
                                GameDate = Profile.ie[i].GameDate,
                                GameTime = Profile.ie[i].GameTime,
                                GameGrade = Profile.ie[i].GameGrade,
                                GameHomeTeam = Profile.ie[i].GameHomeTeam,
                                GameAwayTeam = Profile.ie[i].GameAwayTeam,
                                GameGround = Profile.ie[i].GameGround,
                                GameFile = Profile.ie[i].GameFile,
                                GameFileOut = Profile.ie[i].GameFileOut,
                                GameStatus = Profile.ie[i].GameStatus,
                                GameRecord = Profile.ie[i].GameRecord
                                
                            };
                            j++;
                        }
                    }
                    Profile.ThisNcxx = j;
                }
            }

            // This runs even if the user answered No. With ThisNcxx still 0, only the "No games to
            // export" alert is shown, and no export is waited for.
            ExportGame1();
            if (Profile.ThisNcxx == 0)
            {
                return;
            }
            // Polls every 500 ms until the platform sets ThisMasterReload. It then starts a status
            // reload and draws once straight away; that draw sees the "Stand by" label, and the
            // reload poll draws again when it finishes.
            Device.StartTimer(TimeSpan.FromMilliseconds(500), () =>
            {
                if (Profile.ThisMasterReload)
                {
                    ReLoadStatusData();
                    RefreshStatus();
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Imports games, metadata and the people list. It copies Profile.OneDriveId to the
        /// clipboard, marks the background state as "Import" and starts the copy. It then polls
        /// once a second until GetBackground returns an empty string.
        /// </summary>
        void BtnImportGMclicked(object sender, EventArgs e)
        {
            Label1.Text = "Stand by - Please wait until Import / Export Status has been reloaded and refreshed";
            Profile.ThisNumChecks = 0;
            DependencyService.Get<IFiles>().CopyToClipBoard(Profile.OneDriveId);
            DependencyService.Get<IFiles>().SetBackground("Import");
            // A blank title falls back to "Umpire" so that the alert texts read correctly.
            if (Profile.ThisUmpTitle == "") { Profile.ThisUmpTitle = "Umpire"; }
            String msg = DependencyService.Get<IFiles>().ShortAlert("Import of Games, Metadata and " + Profile.ThisUmpTitle + "s Initiaited");
            DependencyService.Get<IFiles>().CopyOneDriveToExport();

            Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
            {
                if (DependencyService.Get<IFiles>().GetBackground() == "")
                {
                    msg = DependencyService.Get<IFiles>().ShortAlert("Games, " + Profile.ThisUmpTitle + "s and Metadata Imported To Device");
                    // The metadata and people files are parsed before the game status is reloaded.
                    RefreshStuff();
                    ReLoadStatusData();
                    return false;
                }
                // ThisNumChecks is a shared Profile field. It is reset at each click, and the poll
                // gives up on the 71st unfinished check, about 71 seconds after the start.
                Profile.ThisNumChecks = Profile.ThisNumChecks + 1;
                if (Profile.ThisNumChecks > 70)
                {
                    msg = DependencyService.Get<IFiles>().ShortAlert("Error:  Exporting Games Appears To Have Timed Out");
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// Same copy and polling as the full import. When the background state clears, it parses
        /// only the metadata and people files and does not reload the game status.
        /// </summary>
        void BtnImportMclicked(object sender, EventArgs e)
        {
            Profile.ThisNumChecks = 0;
            DependencyService.Get<IFiles>().CopyToClipBoard(Profile.OneDriveId);
            if (Profile.ThisUmpTitle == "") { Profile.ThisUmpTitle = "Umpire"; }
            DependencyService.Get<IFiles>().SetBackground("Import");
            String msg = DependencyService.Get<IFiles>().ShortAlert("Import of Metadata and " + Profile.ThisUmpTitle + "s Only - Initiaited");
            DependencyService.Get<IFiles>().CopyOneDriveToExport();
            // Set after the copy starts. This "Stand" text also makes a refresh during the import
            // hide every button.
            Label1.Text = "Stand by - Importing Metadata Only.....";
            Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
            {  if (DependencyService.Get<IFiles>().GetBackground() == "")
                {
                    msg = DependencyService.Get<IFiles>().ShortAlert("Metadata and " + Profile.ThisUmpTitle + "s Imported To Device");
                    RefreshMetaStuffOnly();
                    Label1.Text = "Metadata imported";
                    return false;
                }
                Profile.ThisNumChecks = Profile.ThisNumChecks + 1;
                if (Profile.ThisNumChecks > 70)
                {
                    msg = DependencyService.Get<IFiles>().ShortAlert("Error:  Exporting Games Appears To Have Timed Out");
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// The delete button's text decides the mode. In "Delete Selected" mode, the tapped game's
        /// files are removed at once with no confirmation: GameFileOut from the import directory
        /// and GameFile from the export directory. Otherwise the user must confirm before the whole
        /// import directory is deleted and the export directory is cleared.
        /// </summary>
        async void BtnDeleteclicked(object sender, EventArgs e)
        {
            if (btnDelete.Text.Substring(0, 15) == "Delete Selected")
            {
                DependencyService.Get<IFiles>().DeleteFile(Profile.ThisDirectoryImport + "/" + Profile.ThisGameFileOut);
                DependencyService.Get<IFiles>().DeleteFile(Profile.ThisDirectoryExport + "/" + Profile.ThisGameFile);
                DependencyService.Get<IFiles>().ShortAlert("Game Deleted - About to Refresh Status");
                ReLoadStatusData();
            }
            else
            {
                var action = await DisplayActionSheet("Are you sure you PERMANENTLY delete ALL OBSERVATIONS and IMPORTED games?", "Yes", "No");
                if (action == "Yes")
                {
                    Label1.Text = "Stand by - Please wait until Import / Export Status has been reloaded and refreshed";
                    DependencyService.Get<IFiles>().DeleteImportDir();
                    DependencyService.Get<IFiles>().ClearExportDir();
                    ReLoadStatusData();
                }
            }         
        }

        /// <summary>
        /// btnDelete's text is tested here, not this button's own text; GameListTapped changes both
        /// texts together. For a selected game, it either deletes the observation file or, for
        /// "FrPh New" files, keeps the file and resets its comments. With no selection, it treats
        /// every exportable game the same way after a confirmation.
        /// </summary>
        async void BtnDeleteOclicked(object sender, EventArgs e)
        {
            if (btnDelete.Text.Substring(0, 15) == "Delete Selected")
            {
                // This branch rewrites the file through CleanseGameComments and shows no alert and
                // starts no reload, unlike the delete branch below.
                if (Profile.ThisGameFileOut.Substring(0, 8) =="FrPh New")
                {
                    CleanseGameComments();
                }
                else{
                    DependencyService.Get<IFiles>().DeleteFile(Profile.ThisDirectoryImport + "/" + Profile.ThisGameFileOut);
                    DependencyService.Get<IFiles>().ShortAlert("Game Observations Deleted - About to Refresh Status");
                    ReLoadStatusData();
                }
            }
            else
            {
                var action = await DisplayActionSheet("Are you sure you want to PERMANENTLY delete ALL OBSERVATIONS?", "Yes", "No");
                if (action == "Yes")
                {
                    Label1.Text = "Stand by - Please wait until Import / Export Status has been reloaded and refreshed";
                    for (int i = 0; i < Profile.ThisNie; i++)
                    {
                        // CleanseGameComments reads its file name from Profile.ThisGameFileOut, so
                        // the field is set for each game. After the loop it holds the last game's
                        // name.
                        Profile.ThisGameFileOut = Profile.ie[i].GameFileOut;
                        if (Profile.ie[i].GameStatus == "Ready To Be Exported")
                        {
                            DependencyService.Get<IFiles>().DeleteFile(Profile.ThisDirectoryImport + "/" + Profile.ThisGameFileOut);
                        }
                        else if (Profile.ie[i].GameStatus == "New Game Ready To Be Exported")
                        {
                            CleanseGameComments();
                        }

                    }
                    DependencyService.Get<IFiles>().ShortAlert("Game Observations Removed - About to Refresh Status");
                    ReLoadStatusData();
                }
            }
        }

        /// <summary>
        /// Rewrites Profile.ThisGameFileOut in the import directory. Lines are copied until a "Game
        /// Comments" block, which is kept with its count set to "0" and its entries dropped. At
        /// "Quarter Running" a fixed reset block is written and the rest of the file is discarded.
        /// For example, [A, Game Comments, 2, c1, c2, Quarter Running, …] becomes [A, Game
        /// Comments, 0, Quarter Running, 'N', Current Quarter, '0', …].
        /// </summary>
        void CleanseGameComments()//Only Called from Import Export Page
        {
            // Cleared first, so a failed read leaves it empty and the file is not rewritten.
            Profile.ThisFileCont = "";
            try
            {
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryImport, Profile.ThisGameFileOut);

            }
            catch (System.Exception c)
            {
                String ctr = c.Message;
            }
            // ThisNca is reset to 0 here and is not used again in this method.
            Profile.ThisNca = 0;
            if (Profile.ThisFileCont != "")
            {
                String crlf = "\r\n";
                Int64 i;
                Int64 j = -1;
                Int64 k;

                // CRLF is turned into ";" before splitting, so both line breaks and semicolons
                // separate entries. Every entry is written back followed by CRLF.
                string[] suites = Regex.Split(Profile.ThisFileCont.Replace(crlf, ";"), ";");
                int suitesLength = suites.Count();
                // Sized to the input. Slots that are never filled stay null, and String.Concat
                // treats a null element as an empty string.
                string[] arCt = new string[suitesLength];
                for (i = 0; i < suitesLength; i++)                {
                    // Padding to at least 16 characters lets Substring(0, 13) and Substring(0, 15)
                    // work on short or empty lines.
                    string testak1 = suites[i] + "                ";
                    if (testak1.Substring(0, 13) == "Game Comments")
                    {
                        j = j + 1;
                        arCt[j] = suites[i] + crlf;
                        i++;
                        // The line after the header holds the number of comment lines. Skipping k
                        // of them leaves the loop's own increment on the first line after the
                        // block; for example, with k = 2, i goes from the count line to 4 and then
                        // to 5.
                        k = short.Parse(suites[i]);
                        i = i + k;
                        j = j + 1;
                        arCt[j] = "0" + crlf;
                    }
                    else if (testak1.Substring(0, 15) == "Quarter Running")
                    {
                        j++; arCt[j] = suites[i] + crlf;//................Quarter Running...........
                        j++; arCt[j] = "'N'" + crlf;

                        j++; arCt[j] = "Current Quarter" + crlf;//................Current Quarter...........
                        j++; arCt[j] = "'0'" + crlf;

                        j++; arCt[j] = "Quarter Started At" + crlf;//................Quarter Started At...........
                        // Both timestamps are the current local time, quoted, in yyyy-MM-dd
                        // HH:mm:ss form.
                        j++; arCt[j] = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'" + crlf;

                        j++; arCt[j] = "Current Timestamp" + crlf;//................Current Timestamp...........
                        j++; arCt[j] = "'" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'" + crlf;

                        j++; arCt[j] = "Time On Information" + crlf;//................Time On Information...........
                        j++; arCt[j] = "'STOPPED','00:00'" + crlf;
                        // Stops copying, so every input line after "Quarter Running" is replaced
                        // by the five fixed name/value pairs above.
                        break;
                    }
                    else
                    {
                        j = j + 1;
                        arCt[j] = suites[i] + crlf;
                    }
                }
                Profile.ThisFileCont = String.Concat(arCt);
                try
                {
                    DependencyService.Get<IFiles>().WriteTextFile(Profile.ThisDirectoryImport, Profile.ThisGameFileOut, Profile.ThisFileCont); 
                }
                catch (System.Exception cg)
                {
                    String cth = cg.Message;
                    // The alert is started but not awaited.
                    var answerb = Application.Current.MainPage.DisplayAlert("Error", cg.Message, "Ok");
                }
            }
        }

        /// <summary>
        /// Announces how many games are queued and hands Profile.ThisGame to the platform export.
        /// With a count of 0 it only shows an alert and leaves the label and files untouched.
        /// </summary>
        void ExportGame1()
        {
            if (Profile.ThisNcxx == 0)
            {
                DependencyService.Get<IFiles>().ShortAlert("No games to export");
                return;
            }
            else if (Profile.ThisNcxx == 1)
            {
                DependencyService.Get<IFiles>().ShortAlert("Exporting 1 Game");
            }
            else
            {
                String Ncxx = Profile.ThisNcxx.ToString();
                DependencyService.Get<IFiles>().ShortAlert("Exporting " + Ncxx + " Games");
            }
            Label1.Text = "Stand by - Please wait until Export has completed and status has been refreshed";
            // Reached only when at least one game was placed in Profile.cxx.
            DependencyService.Get<IFiles>().ExportGame(Profile.ThisGame);
        }

        void BtnRestoreclicked(object sender, EventArgs e)
        {
            // No files are touched; the button shows only this alert.
            DependencyService.Get<IFiles>().ShortAlert("Warning:  Restoring old games not yet supported");

        }

        /// <summary>
        /// A tap on an exportable game copies its fields into Profile's current-game fields. It
        /// also switches the three button texts to their "Selected" forms, which moves the export
        /// and delete handlers into single-game mode.
        /// </summary>
        void GameListTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as Games;
            if (item.GameStatus == "New Game Ready To Be Exported"
                    | item.GameStatus == "Ready To Be Exported"
               )
            {
                Profile.ThisGame = item.GameId;
                Profile.ThisDate = item.GameDate;
                Profile.ThisTime = item.GameTime;
                Profile.ThisGrade = item.GameGrade;
                Profile.ThisHome = item.GameHomeTeam;
                Profile.ThisAway = item.GameAwayTeam;
                Profile.ThisGround = item.GameGround;
                Profile.ThisGameFile = item.GameFile;
                Profile.ThisGameFileOut = item.GameFileOut;
                Profile.ThisGameStatus = item.GameStatus;
                Profile.ThisGameRecord = item.GameRecord;
                btnDelete.Text = "Delete Selected Game and Observations";
                btnDeleteO.Text = "Delete Selected Game Observations Only";
                btnExport.Text = "Export Selected Game and Observations";
            }
            else
            {
                // Other games clear the id, file names, status and record, but the date, teams and
                // button texts keep their earlier values.
                Profile.ThisGame = 0;
                Profile.ThisGameFile = "";
                Profile.ThisGameFileOut = "";
                Profile.ThisGameStatus = "";
                Profile.ThisGameRecord = "";
            }
        }

        /// <summary>
        /// Reads metadata and then the people list from the export directory and parses each one
        /// only when it is non-empty. RefreshStuff does the same reads and differs only in its
        /// final alert.
        /// </summary>
        void RefreshMetaStuffOnly()
        {
            Profile.ThisFileCont = "";
            try
            {
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Metadata.txt");

            }
            catch (System.Exception ea)
            {
                string a = ea.Message;
                // The alert is not awaited, so parsing continues with whatever ThisFileCont holds.
                var answerb = DisplayAlert("Error", ea.Message, "Ok");
            }

            if (Profile.ThisFileCont == "")
            {
                // ExtractMetaData is skipped for an empty file, leaving the earlier metadata in
                // Profile unchanged.
                var answerb = DisplayAlert("Alert", "Metadata.txt is empty - about to crash", "Ok");
            }
            else
            {
                ExtractMetaData();
            };

            Profile.ThisFileCont = "";
            try
            {
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Umpires.txt");

            }
            catch (System.Exception ea)
            {
                var answerb = DisplayAlert("Error", ea.Message, "Ok");
            }

            if (Profile.ThisFileCont != "")
            {
                ExtractUmpireList();
            };

            // ExtractDefaults may have replaced the title from the file; a blank value falls back
            // to "Umpire".
            if (Profile.ThisUmpTitle == "") { Profile.ThisUmpTitle = "Umpire"; }
            DependencyService.Get<IFiles>().ShortAlert("Metadata and " + Profile.ThisUmpTitle + "s Refreshed");
        }

        /// <summary>
        /// Same reads and parsing as RefreshMetaStuffOnly, called after a full import and finished
        /// with a long alert.
        /// </summary>
        void RefreshStuff()
        {
            Profile.ThisFileCont = "";
            try
            {
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Metadata.txt");
       
            }
            catch (System.Exception ea)
            {
                string a = ea.Message;
                var answerb = DisplayAlert("Error", ea.Message, "Ok");
            }

            if (Profile.ThisFileCont == "")
            {
                var answerb = DisplayAlert("Alert", "Metadata.txt is empty - about to crash", "Ok");
            }
            else
            {
                ExtractMetaData();
            };

            Profile.ThisFileCont = "";
            try
            {
                Profile.ThisFileCont = DependencyService.Get<IFiles>().ReadTextFile(Profile.ThisDirectoryExport, "ToDroid Umpires.txt");
     
            }
            catch (System.Exception ea)
            {
                var answerb = DisplayAlert("Error", ea.Message, "Ok");
            }

            if (Profile.ThisFileCont != "")
            {
                ExtractUmpireList();
            };

            if (Profile.ThisUmpTitle == "") {Profile.ThisUmpTitle = "Umpire";}
            DependencyService.Get<IFiles>().LongAlert("Games, " + Profile.ThisUmpTitle + "s and Metadata Refreshed.");
        }

        /// <summary>
        /// Entry 1 holds the group count G, and entries 2..G+1 are the groups. After one skipped
        /// entry comes the comment count C and C comments. After another skipped entry comes a
        /// count D, then one defaults line and D−1 type lines. For example, G=2, C=1, D=3 puts
        /// groups at 2–3, comments at 6, defaults at 9 and types at 10–11.
        /// </summary>
        void ExtractMetaData()
        {
            // The counters restart at 0, so new entries overwrite the Profile arrays from slot 0.
            Profile.ThisNcpg = 0;
            Profile.ThisNcpc = 0;
            Profile.ThisNcpt = 0;
            String crlf = "\r\n";
            string[] suites = Regex.Split(Profile.ThisFileCont.Replace(crlf, ";"), ";");
            int suitesLength = suites.Count();

            Int32 k = 1;
            Int32 lfeed = int.Parse(suites[k]);
            Int32 m = k + 1;
            String n;
            for (; m <= k + lfeed; m++) {
                n = suites[m];
                ExtractPredGroup(n);
            }
            k = k + lfeed + 2;
            lfeed = int.Parse(suites[k]);
            m = k + 1;
            for (; m <= k + lfeed; m++) {
                n = suites[m];
                ExtractPredComment(n);
            }
            k = k + lfeed + 2;
            lfeed = int.Parse(suites[k]);
            n = suites[k + 1];
            ExtractDefaults(n);
            m = k + 2;
            for (; m <= k + lfeed; m++)
            {
                n = suites[m];
                ExtractDefaultTypes(n);
            }

        }

        /// <summary>
        /// Fields are taken by position 0–7. The maximum period and period time are parsed as
        /// integers, and the observer doubles as the email only when the contact field is exactly
        /// "Standalone Version".
        /// </summary>
        void ExtractDefaults(string j)
        {
            int i;
            // Holds up to 20 fields; a line with more would make Convertstringtoarray index past
            // the end and throw.
            var ar = new string[20];
            i = 0;
            Convertstringtoarray(j, ar, i);
            Profile.ThisPeriodName = ar[0];
            Profile.ThisPeriodNameAbbrev = ar[1];
            Profile.ThisMaxPeriod = ar[2];
            Profile.NumPeriodsPerGame = int.Parse(Profile.ThisMaxPeriod);
            Profile.ThisUmpTitle = ar[3];
            Profile.ThisLeague = ar[4];
            Profile.ThisObserver = ar[5];
            Profile.ThisContact = ar[6];
            Profile.ThisPeriodTime = int.Parse(ar[7]);
            if (Profile.ThisContact == "Standalone Version")
            {
                Profile.ThisEmail = Profile.ThisObserver;
            }
            else
            { Profile.ThisEmail = ""; };
        }

        /// <summary>
        /// Each line adds one entry of two fields at the current count, then advances the count.
        /// </summary>
        void ExtractDefaultTypes(string j)
        {
            int i;
            var ar = new string[10];
            i = 0;
            Convertstringtoarray(j, ar, i);
            Profile.cpt[Profile.ThisNcpt] = new ProfType { ThisUmpType = ar[0], ThisUmpTypeL = ar[1] };
            Profile.ThisNcpt++;
        }

        /// <summary>
        /// Entry 1 holds the count N, and entries 2..N+1 each hold one person. ThisNum restarts at
        /// 0, so the Profile.cu slots are overwritten from the start.
        /// </summary>
        void ExtractUmpireList()
        {
            Profile.ThisNum = 0;
            String crlf = "\r\n";
            string[] suites = Regex.Split(Profile.ThisFileCont.Replace(crlf, ";"), ";");
            int suitesLength = suites.Count();

            Int32 l;
            Profile.ThisNewUmpI = 0;
            Int32 k = 1;
            Int32 lfeed = int.Parse(suites[k]);
            for (l = k + 1; l <= k + lfeed; l++)
            {
                String labc = suites[l];
                ExtractUmpList(labc);
            }

        }

        /// <summary>
        /// Five positional fields; the first must parse as an integer id.
        /// </summary>
        void ExtractUmpList(string j)
        {
            int i;
            var ar = new string[20];
            i = 0;
            Convertstringtoarray(j, ar, i);
            Profile.cu[Profile.ThisNum] = new UmpList
            { UmpId = int.Parse(ar[0]), UmpName = ar[1], UmpPhone1 = ar[2], UmpPhone2 = ar[3], UmpEmail = ar[4] };
            Profile.ThisNum++;
        }

        /// <summary>
        /// Eight positional fields. GroupLine joins the first ten characters of the report
        /// category, "-" and the comment group; for example, "Decision Making" and "Bounce" give
        /// "Decision M-Bounce".
        /// </summary>
        void ExtractPredGroup(string j)
        {
            int i;
            var ar = new string[20];
 
            i = 0;
            Convertstringtoarray(j, ar, i);
            Profile.cpg[Profile.ThisNcpg]
                 = new PredefinedGroup
                 {
                     GroupId = int.Parse(ar[0]),
                     UmpireType = ar[1],
                     UmpireTypeDescription = ar[2],
                     UmpireTypeSeq = int.Parse(ar[3]),
                     ReportCategory = ar[4],
                     CommentGroup = ar[5],
                     ReportSeq = int.Parse(ar[6]),
                     QuickGroup = ar[7]
                 };

            String c2 = ar[4];
            if (c2.Length > 10) { c2 = c2.Substring(0, 10); }
            Profile.cpg[Profile.ThisNcpg].GroupLine = c2 + "-" + ar[5];
            Profile.ThisNcpg++;
        }

        /// <summary>
        /// Nine positional fields stored at the current count, which then advances.
        /// </summary>
        void ExtractPredComment(string j)
        {
            int i;
            var ar = new string[20];
            i = 0;
            Convertstringtoarray(j, ar, i);
            Profile.cpc[Profile.ThisNcpc]
                 = new PredeterminedComment
                 {
                     GroupId = int.Parse(ar[0]),
                     UmpireType = ar[1],
                     UmpireTypeDescription = ar[2],
                     UmpireTypeSeq = int.Parse(ar[3]),
                     ReportCategory = ar[4],
                     CommentGroup = ar[5],
                     ReportSeq = int.Parse(ar[6]),
                     CommentDisposition = ar[7],
                     PComment = ar[8]
                 };

            Profile.ThisNcpc++;
        }

        /// <summary>
        /// Parses a line of single-quoted, comma-separated fields into ar starting at index 0.
        /// Inside quotes, '' stores one quote and a single ' ends the field. Outside quotes, any
        /// character other than a comma starts the next field and is not stored. The j argument is
        /// overwritten, so results come back only through ar. For example, 'O''Neil','' gives
        /// ar[0]="O'Neil" and ar[1]="".
        /// </summary>
        public void Convertstringtoarray(string Convertt, String[] ar, int j)
        {
            int k;
            string strin = Convertt;
            string quoteyes = "N";
            j = -1;
            for (k = 0; k < strin.Length; k++)
            {
                if (quoteyes == "Y")
                {
                    string x = strin.Substring(k);
                    // Looks at up to two characters so that a doubled quote can be told apart from
                    // a closing one at the end of the line.
                    if (x.Length > 2) { x = x.Substring(0, 2); }
                    if (x == "''") { ar[j] = ar[j] + strin.Substring(k, 1); k++; }
                    else if (strin.Substring(k, 1) == "'") { quoteyes = "N"; }
                    else
                    {
                        ar[j] = ar[j] + strin.Substring(k, 1);
                    }
                }
                else if (strin.Substring(k, 1) != ",")
                {
                    j++;
                    if (j == 4) { j = 4; }
                    // Each field starts as an empty string, so a field written as '' is stored as
                    // "" rather than null.
                    ar[j] = "";
                    quoteyes = "Y";
                }
            }
        }
    }
}
