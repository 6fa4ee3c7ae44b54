using System;
using System.IO;
using System.Text;
using Android.OS;
using ObservAsst.Interfaces;
using Android.Content;
using ObservAsst;
using Com.Cloudrail.SI;
using Com.Cloudrail.SI.Services;
using Com.Cloudrail.SI.Interfaces;
using Com.Cloudrail.SI.Types;
using Android.App;
using System.Threading;
using Android.Views.InputMethods;
using Android.Views;
using static Android.Graphics.Bitmap;
using Android.Graphics;
using System.Collections.Generic;

[assembly: Xamarin.Forms.Dependency(typeof(ObservAsst.Droid.FilesImplementation))]
namespace ObservAsst.Droid
{
    public  class FilesImplementation : IFiles
    {

        IList<CloudMetaData> filesFolders;
        public int nie;

        /// <summary>
        /// Returns bare file names of dir1, stripping "dir1/" from each full path, so dir1 must be
        /// given without a trailing slash.
        /// </summary>
        public string[] ExtractGameFiles(string dir1)
		{
			string[] files = Directory.GetFiles(dir1);
			int z = 0;
			for(int i = 0; i<files.Length; i++)
			{
				files[i] = files[i].Substring(dir1.Length+1);	
				z++;
			}
			return files;
		}

		/// <summary>
		/// Lists the children of a OneDrive folder as names relative to dir1. The list is its own,
		/// as OneDriveGetChildren may be listing another folder on another thread.
		/// </summary>
		public string[] ExtractOneDriveFiles(string dir1)
		{
			OneDrive onedrive = DroidProfile.ThisOneDrive;

				IList<CloudMetaData> filesFolders = onedrive.GetChildren(dir1);
			int z = 0;
			foreach (CloudMetaData md in filesFolders)
			{
				z++;
			}
			string[] files = new string[z];
			z = 0;
			foreach (CloudMetaData md in filesFolders)
			{
				// Cuts dir1 plus the following "/" from the cloud path, e.g.
				// "/Documents/Observations/Export/ToPh Game..." gives "ToPh Game...".
				files[z] = md.Path.Substring(dir1.Length + 1);
				z++;
			}
			return files;
		}



		public FilesImplementation()
        {
		}

		// this version is fed with a string that is the file path
		public void DeleteFile(string f)
		{
			// Paths containing "*None*" are skipped. The match is case-sensitive, so the "*NONE*"
			// marker set in RefreshImportExportStatus does not match here.
			if(f.IndexOf("*None*")<0)
			{ 
				File.Delete(f);
			}
		}

		// This version deletes all of the files in the Phone Import directory
		public void DeleteImportDir()
		{ 
				string[] files = Directory.GetFiles(Profile.ThisDirectoryImport);
				foreach (string f in files)
				{
					File.Delete(f);
				}
		}

		// This version deletes all of the files in the Phone Export directory, apart from the "ToDriod3.txt"
		public void ClearExportDir()
		{
			string[] files = Directory.GetFiles(Profile.ThisDirectoryExport);
			for (int i = 0; i < files.Length; i++)
			{
				// Any file whose path contains "ToDroid" is kept; every other file in the export
				// folder is deleted.
				if (files[i].IndexOf("ToDroid") < 0)
				{ 
					File.Delete(files[i]);
				}
			}
		}

		public string ReadTextFile(string path, string fileName)
		{
			using (var streamReader = new StreamReader(System.IO.Path.Combine(path,fileName)))
			{
				string str = streamReader.ReadToEnd();
				streamReader.Close();
				return str;
			
			}
		}


		private string CreaFileName(string directory, string fileName)
		{

			// The directory argument is ignored; names always resolve under the Export root.
			return System.IO.Path.Combine(RootDirectory(), fileName);
		}


		public void WriteTextFile(string path, string fileName, string stringToWrite)
		{
			// The false argument truncates an existing file. WriteLine adds a line ending after
			// the content, so a read-write round trip grows the text by one newline.
			using (var streamWriter = new StreamWriter(System.IO.Path.Combine(path,fileName), false))
			{
				streamWriter.WriteLine(stringToWrite);
				streamWriter.Close();
			}
		}


		public string RootDirectory()
		{
			// Directory where the ToPhone files are
			return Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments + @"/Observations/Export/").AbsolutePath;

		}
		public string RootDirectoryI()
		{
			// Directory where the FrPhone files are
			return Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments + @"/Observations/Import/").AbsolutePath;

		}
		
		// RootDirectoryR returns the root Documents directory
		public string RootDirectoryR()
		{
			return Android.OS.Environment.GetExternalStoragePublicDirectory(
			Android.OS.Environment.DirectoryDocuments).AbsolutePath;

		}

		// VerifyFileSystem is used to create the required directory structure on the users phone
		public void VerifyFileSystem()
        {
            string rootDirectory = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDocuments).ToString();
					try
					{
						Directory.CreateDirectory(System.IO.Path.Combine(rootDirectory, "Observations"));
					}
					catch
					{

					}

					try
					{
						Directory.CreateDirectory(System.IO.Path.Combine(rootDirectory, "Observations/Import"));

					}
					catch { }

				try
					{
						Directory.CreateDirectory(System.IO.Path.Combine(rootDirectory, "Observations/Export"));

					}
					catch { }
		}

		// CallPhone calls the called team manager. Passed in are the manager and the phone number
		public void CallPhone(string name1, string phone1)
		{
			var uri = Android.Net.Uri.Parse(string.Format("tel: " + phone1));
			var intent = new Intent(Intent.ActionCall, uri);
			DroidProfile.ThisThis.StartActivity(intent);

		}


		// Copy text passed in to the Android clipboard
		public void CopyToClipBoard(string ct)
		{

			// Gets an instance of the android clipboard manager
			ClipboardManager clipboard = (ClipboardManager)DroidProfile.ThisThis.GetSystemService(Context.ClipboardService);

			// Creates a new text clip to put on the clipboard
			ClipData clip = ClipData.NewPlainText("OneDrive Id", ct);

			// Set the clipboard's primary clip.
			clipboard.PrimaryClip = clip;
			
		}


		public  string GetBackground()
		{
			return DroidProfile.ThisBackground;
		}
		public void SetBackground(string val)
		{
			DroidProfile.ThisBackground = val; ;
		}


		/// <summary>
		/// Copies the Imported Files in the Export Directory to Onedrive
		/// </summary>

		///this is called from the Import Export Page
		public string CopyImportToOneDrive()
        {
			// Returns at once; the upload runs on a background thread, so "Done" does not mean the
			// files are on OneDrive.
			OneDriveSendChildren("/Documents/Observations/Export", "/Documents/Observations/Import", "/Documents/Observations/Backup");
			return("Done");
		}

		////version called from the Buttons Page, doesn't need to do anything
		public string EmptyExportGamesList()
		{ 
			return "Done";
		}


		//// This is the version that copies all files in Import to Backup and Import on Onedrive
		public string OneDriveSendChildren(string pathE, string pathI, string pathB)
		{
			// Every import file is uploaded to Backup and then to Import, and only then are all
			// local import files deleted. An exception at any step skips the deletion, so nothing
			// is lost locally; a retry re-uploads with overwrite set to true.
			new Thread(new ThreadStart(delegate
			{
				try
				{
					string filei = "";
					string stringi = "";

					string pathx = "";
					OneDrive onedrive = DroidProfile.ThisOneDrive;

					foreach (string file in Directory.GetFiles(Profile.ThisDirectoryImport))
					{
						// ReadTextFile joins the bare name back onto the import directory.
						filei = DetermineFileName(file);
						stringi = ReadTextFile(Profile.ThisDirectoryImport, filei);

						System.IO.MemoryStream stream = new System.IO.MemoryStream(Encoding.Default.GetBytes(stringi));
						pathx = pathB + "/" + filei;
						onedrive.Upload(pathx, stream, Convert.ToInt64(stream.Length), true);
						stream.Close();

						// copies them to the Onedrive Import folder to be grabbed by the Windows computer
						stream = new System.IO.MemoryStream(Encoding.Default.GetBytes(stringi));
						pathx = pathI + "/" + filei;
						onedrive.Upload(pathx, stream, Convert.ToInt64(stream.Length), true);
						stream.Close();
					}

					foreach (string file in Directory.GetFiles(Profile.ThisDirectoryImport))
					{
						File.Delete(file);
					}

				}
				catch (Exception e)
				{
					Console.WriteLine(e);
					Console.WriteLine(e.Message);
				}
				// Clears the background marker whether or not the upload succeeded.
				DroidProfile.ThisBackground = "";


			})).Start();
			return ("Done");
		}

		// This updates(changes the status of) the game record in the ObservationsMaster
		public string UpdateStatus(string f)
		{
			int gid = 0;
			int x2020 = 0;
			// a file beginning FromDroid NewGame37762020_27_03_23.txt will be a New Game
			if (f.StartsWith("FromDroid NewGame"))
			{
				x2020 = f.IndexOf(".txt");
				if (x2020 < 0)
				{
					// if it is a new game file, but it is empty the return here instructing to delete the file
					return ("Empty New");
				}
				// The eight characters just before ".txt" are the game id. New games get a
				// negative id, so they cannot collide with existing ids.
				gid = -int.Parse(f.Substring(x2020 - 8, 8));
			}
			else
			{
				// The "FromDroid Game" prefix is 14 characters.
				if (f.StartsWith("FromDroid Game")) // it is a file beginning with FromDroid Game
				{
					x2020 = f.IndexOf(".txt");
					if (x2020 < 0)
					{
						// if it is an existing game file, but it is empty the return here instructing to delete the file
						return ("Empty Existing");
					}
					gid = int.Parse(f.Substring(x2020 - 8, 8));
				} else 
				{
					return ("Not A Game File");
				}
			}
		

			// Every entry with a matching id is marked, not only the first.
			for (var k = 0; k < Profile.ThisNie; k++)
			{
				if (Profile.ie[k].GameId == gid)
				{
					Profile.ie[k].GameStatus = "Exported, Ready for Windows";
					Profile.ie[k].GameColour = "Gray";

				}
			}
			return ("Done");
		}

		////This is called by the Buttons Page, after the Export Style Phone to Onedrive button is clicked, but before the Import
		public string CopyOneDriveToExport()
        {
			//replaces all the files in the Export dir with ones currently on Onedrive
			// does not write a new list to onedrive
			OneDriveGetChildren("/Documents/Observations/Export", "/Documents/Observations/Import", "/Documents/Observations/Backup");

			return ("Done");
		}


		// this routine just picks out the filename from the supplised constructed path 
		private string DetermineFileName(string a)
		{
			var s = a;
			for (var i = a.Length - 1; i >= 0; i--)
			{
				if (a.Substring(i, 1) == "/")
				{
					s = a.Substring(i + 1);
					return s;
				}
			}
			return s;
		}

		//This code constructs the list on a seperate thread
		public void RefreshImportExportStatus()
		{
			new Thread(new ThreadStart(delegate
			{
				// Nine slots, which SplitFileNameIntoParts fills at indexes 0 to 8.
				string[] ar = new string[9];
				int nar = 0;

				// Loads up arrays with the current contents of the Onedrive Import and Export folders
				string[] filesOE = ExtractOneDriveFiles("/Documents/Observations/Export");
				string[] filesOI = ExtractOneDriveFiles("/Documents/Observations/Import");

				string[] filesPE = ExtractGameFiles(Profile.ThisDirectoryExport);
				string[] filesPI = ExtractGameFiles(Profile.ThisDirectoryImport);

				// Build a List of Matches from games on Onedrive
				int i;

				// Marks the background task as the import/export refresh
				DroidProfile.ThisBackground = "ImportExport";
                // The count is reset before the list is filled, so readers see an empty list until
                // it is rebuilt.
                Profile.ThisNie = 0;
                nie = 0;


        // First those  from Onedrive's Export folder
        for (i = 0; i < filesOE.Length; i++)
				{
					// Each name needs at least 9 characters, or Substring throws and ends the
					// thread without setting the reload flag.
					if (filesOE[i].Substring(0, 9) == "ToPh Game")
					{
						SplitFileNameIntoParts(filesOE[i], ar, ref nar);
						Profile.ie[nie] = new Games
						{
							GameId = int.Parse(ar[7]),
							GameDate = ar[1],
							GameTime = ar[2].Substring(0, 2) + ":" + ar[2].Substring(3, 2),
							GameGrade = ar[3],
							GameHomeTeam = ar[4],
							GameAwayTeam = ar[5],
							GameGround = ar[6],
							WhenObserved = "tba",
							GameFile = ar[8],
							GameRecord = ar[1] + " " + ar[2] + " - " + ar[4] + " V " + ar[5] + " - " + ar[3] + " at " + ar[6],
							GameFileOut = "FrPh " + ar[8].Substring(5),
							GameColour = "Green",
							GameStatus = "Ready For Import"
						};
						nie += 1;
					}
				}

				// Then those from Onedrive's Import folder
				for (var iii = 0; iii < filesOI.Length; iii++)
				{
					if (filesOI[iii].Substring(0, 9) == "FrPh NewG")
					{
						// split the search string into pieces and put them into the ar, ignoring the first 10 pos
						SplitFileNameIntoParts(filesOI[iii], ar, ref nar);

						Profile.ie[nie] = new Games
						{
							GameId = int.Parse(ar[7]),
							GameDate = ar[1],
							GameTime = ar[2].Substring(0, 2) + ":" + ar[2].Substring(3, 2),
							GameGrade = ar[3],
							GameHomeTeam = ar[4],
							GameAwayTeam = ar[5],
							GameGround = ar[6],
							WhenObserved = "tba",
							GameFile = "*NONE*",
							GameRecord = ar[1] + " " + ar[2] + " - " + ar[4] + " V " + ar[5] + " - " + ar[3] + " at " + ar[6],
							GameFileOut = ar[8],
							GameColour = "Gray",
							GameStatus = "New Game Observations Exported Ready for Windows"
						};
						nie += 1;
					}
					else if (filesOI[iii].Substring(0, 9) == "FrPh Game")
					{
						// split the search string into pieces and put them into the ar, ignoring the first 10 pos
						SplitFileNameIntoParts(filesOI[iii], ar, ref nar);

						Profile.ie[nie] = new Games
						{
							GameId = int.Parse(ar[7]),
							GameDate = ar[1],
							GameTime = ar[2].Substring(0, 2) + ":" + ar[2].Substring(3, 2),
							GameGrade = ar[3],
							GameHomeTeam = ar[4],
							GameAwayTeam = ar[5],
							GameGround = ar[6],
							WhenObserved = "tba",
							GameFile = "ToPh " + ar[8].Substring(5),
							GameRecord = ar[1] + " " + ar[2] + " - " + ar[4] + " V " + ar[5] + " - " + ar[3] + " at " + ar[6],
							GameFileOut = "FrPh " + ar[8].Substring(5),
							GameColour = "Gray",
							GameStatus = "Observations Exported Ready for Windows"
						};
						nie += 1;
					}
				}


				// Then those  from Phones Export folder
				for (var ii = 0; ii < filesPE.Length; ii++)
				{ 
					// These entries add no rows; they recolour existing rows whose GameFile equals
					// this file name as already imported.
					if (filesPE[ii].Substring(0, 9) == "ToPh Game")
					{
						SplitFileNameIntoParts(filesPE[ii], ar, ref nar);
						for (var j = 0; j < nie; j++)
						{
							if (ar[8] == Profile.ie[j].GameFile)
							{
								Profile.ie[j].GameColour = "Red";
								Profile.ie[j].GameStatus = "Imported";
							}
						}
					}
				}

				// Then those  from Phones Import folder
				for (var ii = 0; ii < filesPI.Length; ii++)
				{
					if (filesPI[ii].Substring(0, 9) == "FrPh NewG")
					{
						// split the search string into pieces and put them into the ar, ignoring the first 10 pos
						SplitFileNameIntoParts(filesPI[ii], ar, ref nar);

						Profile.ie[nie] = new Games
						{
							GameId = int.Parse(ar[7]),
							GameDate = ar[1],
							GameTime = ar[2].Substring(0, 2) + ":" + ar[2].Substring(3, 2),
							GameGrade = ar[3],
							GameHomeTeam = ar[4],
							GameAwayTeam = ar[5],
							GameGround = ar[6],
							WhenObserved = "tba",
							GameFile = "*NONE*",
							GameRecord = ar[1] + " " + ar[2] + " - " + ar[4] + " V " + ar[5] + " - " + ar[3] + " at " + ar[6],
							GameFileOut = ar[8],
							GameColour = "Purple",
							GameStatus = "New Game Ready To Be Exported"
						};
						nie += 1;
					}
					else if (filesPI[ii].Substring(0, 9) == "FrPh Game")
					{
						// split the search string into pieces and put them into the ar, ignoring the first 10 pos
						SplitFileNameIntoParts(filesPI[ii], ar, ref nar);

						Profile.ie[nie] = new Games
						{
							GameId = int.Parse(ar[7]),
							GameDate = ar[1],
							GameTime = ar[2].Substring(0, 2) + ":" + ar[2].Substring(3, 2),
							GameGrade = ar[3],
							GameHomeTeam = ar[4],
							GameAwayTeam = ar[5],
							GameGround = ar[6],
							WhenObserved = "tba",
							GameFile = "ToPh " + ar[8].Substring(5),
							GameRecord = ar[1] + " " + ar[2] + " - " + ar[4] + " V " + ar[5] + " - " + ar[3] + " at " + ar[6],
							GameFileOut = ar[8],
							GameColour = "Blue",
							GameStatus = "Ready To Be Exported"
						};
						nie += 1;
					}
				}
				Profile.ThisNie = nie;
					Profile.ThisIEReloaded = "Y";

				// flags the reloaded list to the ObservationPage via Profile object
				return;


			})).Start();



		}
		/// <summary>
		/// Exports every game in Profile.cxx up to Profile.ThisNcxx. The fields gid and filei are
		/// shared with the thread. ThisMasterReload is set on success and on failure, so the caller
		/// always gets a signal.
		/// </summary>
		public void ExportGame(int gid)
        {
			string filei = "";
			string stringi = "";

			string pathE = "/Documents/Observations/Export";
			string pathI = "/Documents/Observations/Import";
			string pathB = "/Documents/Observations/Backup";

			string pathx = "";
			new Thread(new ThreadStart(delegate
			{
				try
				{
					OneDrive onedrive = DroidProfile.ThisOneDrive;
					for (var icx = 0; icx < Profile.ThisNcxx; icx++)
					{
						// Copy game off of the Phone to the Backup and Import Folders on the Onedrive
						filei = Profile.cxx[icx].GameFileOut;
						stringi = ReadTextFile(Profile.ThisDirectoryImport, filei);

						// copies them to the Onedrive Backup folder for backup (either to March folder or elsewhere later)
						System.IO.MemoryStream stream = new System.IO.MemoryStream(Encoding.Default.GetBytes(stringi));
						pathx = pathB + "/" + filei;
						onedrive.Upload(pathx, stream, Convert.ToInt64(stream.Length), true);
						stream.Close();

						// copies them to the Onedrive Import folder
						stream = new System.IO.MemoryStream(Encoding.Default.GetBytes(stringi));
						pathx = pathI + "/" + filei;
						// Unlike the backup upload, this stream is not closed.
						onedrive.Upload(pathx, stream, Convert.ToInt64(stream.Length), true);
						
						// delete from phone import
						File.Delete(Profile.ThisDirectoryImport + "/" + filei);

						// delete file from phone export
						filei = Profile.cxx[icx].GameFile;
						File.Delete(Profile.ThisDirectoryExport + "/" + filei);
						// New games have no OneDrive export file to remove.
						if (filei != "*NONE*")
						{	// then remove the file from onedrive export
							pathx = pathE + "/" + filei;
							onedrive.Delete(pathx);
						}

						// change status in current viewmodel of this game
						for (var i = 0; i < Profile.ThisNie; i++)
						{
							if (Profile.cxx[icx].GameId == Profile.ie[i].GameId)
							{
								Profile.ie[i].GameStatus = "Exported, Ready for Windows";
								Profile.ie[i].GameColour = "Gray";
							}
						}
					}

					Profile.ThisMasterReload = true;
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
					Profile.ThisMasterReload = true;
				}

			})).Start();
		}

		/// <summary>
		/// Appends line a plus CRLF to ObservationIndex.txt in the OneDrive Import folder. If the
		/// file does not exist yet, it starts fresh with just this line; any other failure to read
		/// it is thrown, so the index is not overwritten.
		/// </summary>
		public void AddObservationIndexRecordToOneDrive(string a, OneDrive onedrive)
		{
			string sCrLf = "\r\n";
			string pathx;
			// path1 is the path to the OneDrive import folder
			string path1 = "/Documents/Observations/Import";

			string b = "";
			try
			{
				using (var reader = new System.IO.StreamReader(
				onedrive.Download(path1 + "/ObservationIndex.txt"))) b = reader.ReadToEnd();
			}
			catch (Exception e)
			{
				if (onedrive.Exists(path1 + "/ObservationIndex.txt")) throw;
			}

			string newStatusContent = b + a + sCrLf;

			// write the new obs index to the file
			System.IO.MemoryStream stream = new System.IO.MemoryStream(Encoding.Default.GetBytes(newStatusContent));
			pathx = path1 + "/ObservationIndex.txt";
			onedrive.Upload(pathx, stream, Convert.ToInt64(stream.Length), true);
		}

		
		//// This version is called and copies all of the OneDrive export files to the phone
		public void OneDriveGetChildren(string pathE, string pathI, string pathB)
		{
			new Thread(new ThreadStart(delegate
			{
				try
				{
					OneDrive onedrive = DroidProfile.ThisOneDrive;

					// The local export folder is emptied before downloading, so a failed download
					// leaves it partly filled.
					foreach (string file in Directory.GetFiles(Profile.ThisDirectoryExport))
					{
						File.Delete(file);
					}

					// Get all the items from the exportfolder *** to Phone ***
					filesFolders = onedrive.GetChildren(pathE);
					foreach (CloudMetaData md in filesFolders)
					{
						string s;
						using (var reader = new System.IO.StreamReader(onedrive.Download(md.Path))) s = reader.ReadToEnd();
						WriteTextFile(Profile.ThisDirectoryExport, md.Name, s);
					}
					// Only reached on success; after an error the background marker stays set.
					DroidProfile.ThisBackground = "";

				}
				catch (Exception e)
				{
					Console.WriteLine(e.Message);
				}

			})).Start();
		}

        public void KillKeyboard()
        {
			Context context = DroidProfile.ThisThis;
			// Does nothing unless the shared context is an Activity.
			if (context.GetSystemService("input_method") is InputMethodManager imm && context is Activity activity)
			{
				IBinder windowToken = activity.CurrentFocus?.WindowToken;
				imm.HideSoftInputFromWindow(windowToken, 0);
				activity.Window.DecorView.ClearFocus();
			}
		}
		public string LongAlert(string message)
        {
			Android.Widget.Toast.MakeText(Android.App.Application.Context, message, Android.Widget.ToastLength.Long).Show();
			return ("Done");
		}
		public string ShortAlert(string message)
		{
			Android.Widget.Toast.MakeText(Android.App.Application.Context, message, Android.Widget.ToastLength.Short).Show();
			return ("Done");
		}

		/// <summary>
		/// Splits comma-separated single-quoted values into ar, where a doubled quote stands for
		/// one quote. na is passed by value, so the caller never gets the count. Any character
		/// other than a comma outside quotes starts a new field, including the opening quote
		/// itself.
		/// </summary>
		public void Convertstringtoarray(string a, string[] ar, int na)
		{
			int i;
			string b;
			string quoteyes = "N";
			na = -1;
			b = a;
			for (i = 0; i < b.Length; i++)
			{
				if (quoteyes == "Y")
				{ var d = b.Substring(i);
					if (d.Length > 2)
					{ 
						d = d.Substring(0, 2);
					}
					if (d == "''")
					{
						ar[na] = ar[na] + b.Substring(i, 1);
						i++;
					}
					else if (b.Substring(i, 1) == "'")
					{
						quoteyes = "N";
					}
					else
					{
						ar[na] = ar[na] + b.Substring(i, 1);
					}
				}
				else if (b.Substring(i, 1) != ",")
				{
					na++;
					if (na == 4)
					{
						na = 4;
					}
					ar[na] = "";
					quoteyes = "Y";
				}
			}
		}

		// This splits the string looks like "ToPh Game02/06/2020 14:00 U13B#North Town#East Vale#Town Park#20200206_SoPeHeA0"
		// into its constituent parts. These are put into array ar
		public void SplitFileNameIntoParts(string f, string[] ar, ref int nar)
		{
			nar = 8;
			ar[0] = f.Substring(0, 9);  // ToPh or FrPh (Iff from the players phone, use player)
			ar[1] = f.Substring(10, 10);//gameday
			ar[2] = f.Substring(21, 5);//game time 
			ar[7] = f.Substring(27, 8); // gid
			ar[8] = f;  // gamefile
			var sjp = f.Substring(37);
			var ix20 = sjp.IndexOf("#");
			if (ix20 >= 0)
			{
				ar[3] = sjp.Substring(0, ix20);//grade
				// Each Substring here skips the separator plus a fixed number of following
				// characters: 3 after the grade, 5 after the home team and 6 after the away team.
				// Names that do not follow this layout will be cut wrongly.
				sjp = sjp.Substring(ix20 + 3);
				ix20 = sjp.IndexOf("#");
				if (ix20 >= 0)
				{
					ar[4] = sjp.Substring(0, ix20);//ht
					sjp = sjp.Substring(ix20 + 5);
					ix20 = sjp.IndexOf("#");
					if (ix20 >= 0)
					{
						ar[5] = sjp.Substring(0, ix20);//at
						sjp = sjp.Substring(ix20 + 6);
						ix20 = sjp.IndexOf("#");
						if (ix20 >= 0)
						{
							ar[6] = sjp.Substring(0, ix20);//gnd
							return;
						}
						else
						{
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

			return;

		}

		public void SendMail(string mailTo, string mailTitle, string mailText)
		{
			var emailIntent = new Intent(Android.Content.Intent.ActionSend);
			emailIntent.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { mailTo });
			emailIntent.PutExtra(Android.Content.Intent.ExtraSubject, mailTitle);
			emailIntent.PutExtra(Android.Content.Intent.ExtraText, mailText);
			DroidProfile.ThisThis.StartActivity(Intent.CreateChooser(emailIntent, "Send Email Via"));
		}

		public void SendPic(string mailTo, string mailTitle, string mailText, string mailFile, string mailType)
		{
			var emailIntent = new Intent(Android.Content.Intent.ActionSend);
			
			emailIntent.PutExtra(Android.Content.Intent.ExtraSubject, mailTitle);
			emailIntent.PutExtra(Android.Content.Intent.ExtraText, mailText);
			emailIntent.PutExtra(Android.Content.Intent.ExtraEmail, new string[] { mailTo });

			emailIntent.SetType("image/jpeg");
			// A raw file URI passed to another app; OnCreate's empty StrictMode VM policy is what
			// lets this pass without an exposure error.
			var uri = Android.Net.Uri.Parse("file:///" + mailFile);
			
			emailIntent.PutExtra(Android.Content.Intent.ExtraStream, uri);
			DroidProfile.ThisThis.StartActivity(Intent.CreateChooser(emailIntent, "Send Score Via"));

			}


		public byte[] Capture()
		{
			View vi = DroidProfile.ThisActivity.Window.DecorView.RootView;
			using (Bitmap returnedBitmap = Bitmap.CreateBitmap(vi.Width, vi.Height, Bitmap.Config.Argb8888))
			{
				Canvas canvas = new Canvas(returnedBitmap);
				vi.Draw(canvas);

				//Convert returnedBitmap to byte[]
				using (MemoryStream stream = new MemoryStream())
				{
					// PNG is lossless, so the quality value 90 has no effect.
					returnedBitmap.Compress(CompressFormat.Png, 90, stream);
					return stream.ToArray();
				}
			}
		}



		public void deletedirectory(string a)
        {
			try
			{
				// Recursive delete; failures are only logged.
				System.IO.Directory.Delete(a, true);
			}
			catch (Exception e)
			{
				Console.WriteLine("The process failed: {0}", e.Message);
			}

		}
	}

	}
