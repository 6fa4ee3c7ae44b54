/*
 * A settings page that copies values from the shared static Profile into its input fields, writes
 * edited values back to Profile, and exports them in two text files. Saving, factory reset and
 * cancel each call SetBackground("") and then close the modal page. Edits reach Profile only
 * through the save handler. The standalone switch is the exception: it writes its own setting to a
 * file as soon as it is toggled. ReInit fills the fields, both when the page opens and again after
 * each toggle.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObservAsst.Interfaces;

namespace ObservAsst
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Settings : ContentPage
	{
		public Settings()
		{
			InitializeComponent ();
            // The named controls exist only after InitializeComponent has run, so the fields must
            // be filled after it.
            ReInit();
		}

        private void ReInit()
        {
            XLeague.Text = Profile.ThisLeague;
            XPeriod.Text = Profile.ThisPeriodName;
            XAbbrev.Text = Profile.ThisPeriodNameAbbrev;
            XLength.Text = Profile.ThisPeriodTime.ToString();
            XNumber.Text = Profile.NumPeriodsPerGame.ToString();
            XEmail.Text = Profile.ThisEmail;
            // When ThisNcpc is zero, the save button and the standalone switch are shown and the
            // warning label is hidden. Any other value reverses all three.
            if(Profile.ThisNcpc == 0)
            {
                SaveB1.IsVisible = true;
                WarnL1.IsVisible = false;
                slSAlone.IsVisible = true;
            }
            else
            {
                SaveB1.IsVisible = false;
                WarnL1.IsVisible = true;
                slSAlone.IsVisible = false;
            }
            if (Profile.ThisSAlone == true) swSAlone.IsToggled = true;
            else swSAlone.IsToggled = false;
        }

        async void SaveB1_clicked(object sender, System.EventArgs e)
        {
            // Both numbers are checked before anything changes, so a bad one leaves the profile
            // as it was.
            if (!int.TryParse(XLength.Text, out int periodTime) || !int.TryParse(XNumber.Text, out int numPeriods))
            {
                await DisplayAlert("Error", "Invalid number given", "Ok");
                return;
            }
            // Profile is changed only after both numbers have parsed, and only in this order.
            Profile.ThisLeague = XLeague.Text;
            Profile.ThisPeriodName = XPeriod.Text;
            Profile.ThisPeriodNameAbbrev = XAbbrev.Text;
            Profile.ThisPeriodTime = periodTime;
            Profile.NumPeriodsPerGame = numPeriods;
            Profile.ThisEmail = XEmail.Text;
            string crlf = "\r\n";
            // The text has sections, each a title followed by a count. Under the Constants section
            // come four lines: one quoted, comma-separated line of values and three letter/name
            // pairs. For example, the values Quarter, Q, 4 start that line with
            // 'Quarter','Q','4','Umpire',.
            Profile.ThisFileCont = 
                "Predefined Groups" + crlf + "0" + crlf + 
                "Predefined Comments" + crlf + "0" + crlf +
                "Constants" + crlf + "4" + crlf +
                "'" + Profile.ThisPeriodName + "','" + Profile.ThisPeriodNameAbbrev + "','" + Profile.NumPeriodsPerGame + "',"+
                "'Umpire','" + Profile.ThisLeague + "','" + Profile.ThisEmail + "','Standalone Version','" + Profile.ThisPeriodTime + "'" + crlf +
                "'f','Field'" + crlf +
                "'b','Boundary'" + crlf +
                "'g','Goal'" + crlf +
                crlf;
            // Each write catches its own exception and reports it. A failure in the first file
            // does not stop the second write, and it does not stop the page from closing.
            int iErr = 0;
            System.Exception eErr = null;
            try
            {
                DependencyService.Get<IFiles>().WriteTextFile(Profile.ThisDirectoryExport, "ToDroid Metadata.txt", Profile.ThisFileCont);
            }
            catch (System.Exception e2)
            {
                iErr = 1;
                eErr = e2;
            }
            if (iErr == 1)
            {
                await App.Current.MainPage.DisplayAlert("Error", eErr.Message, "Ok");
            }
            // ThisFileCont is reused here to hold an Umpires section with a count of zero.
            Profile.ThisFileCont = "Umpires" + crlf + "0" + crlf + crlf;
            iErr = 0;
            try
            {
                DependencyService.Get<IFiles>().WriteTextFile(Profile.ThisDirectoryExport, "ToDroid Umpires.txt", Profile.ThisFileCont);
            }
            catch (System.Exception e2)
            {
                iErr = 1;
                eErr = e2;
            }
            if (iErr == 1)
            {
                await App.Current.MainPage.DisplayAlert("Error", eErr.Message, "Ok");
            }
            DependencyService.Get<IFiles>().SetBackground("");
            DependencyService.Get<IFiles>().ShortAlert("Settings Saved");
            await Navigation.PopModalAsync();
        }

        async void Reset1_clicked(object sender, System.EventArgs e)
        {
            // The reset needs two "Yes" answers in a row. A "No" at either prompt leaves
            // everything unchanged.
            bool answer = await DisplayAlert("Are you sure you want reset to factory settings?", "All Observations data, defaults and initialisation will be deleted. Are you sure you want to reset to factory settings?", "Yes", "No");
            if (answer == true)
            {
                answer = await DisplayAlert("Are you sure you want reset to factory settings?", "ARE YOU ABSOLUTELY SURE!!!  Again, all Observations data, defaults and initialisation will be deleted. Is this what you want?", "Yes", "No");
                if (answer == true)
                {
                    // This deletes the Observations folder under the main directory.
                    // SAloneDefault.txt is written to that same folder.
                    DependencyService.Get<IFiles>().deletedirectory(Profile.ThisDirectoryMain + @"/Observations");
                    Profile.ThisPhoneContext = "Reset to Factory";
                    DependencyService.Get<IFiles>().SetBackground("");
                    DependencyService.Get<IFiles>().ShortAlert("Factory Settings Restored!");
                    await Navigation.PopModalAsync();
                }
            }
        }

        async void CancelB1_clicked(object sender, System.EventArgs e)
        {
            // Leaving here discards any edits, because the fields were never copied into Profile.
            DependencyService.Get<IFiles>().SetBackground("");
            await Navigation.PopModalAsync();
        }

        void swSAlonetoggled(object sender, System.EventArgs e)
        {
            // The flag is stored both as a bool and as a string. The string form is written to
            // SAloneDefault.txt right away, without waiting for save.
            if (swSAlone.IsToggled == true)
            {
                Profile.ThisSAlone = true;
                Profile.ThisSAloneC = "SAlone";
            }
            else
            {
                Profile.ThisSAlone = false;
                Profile.ThisSAloneC = "NoSAlone";
            }
            DependencyService.Get<IFiles>().WriteTextFile(Profile.ThisDirectoryMain + @"/Observations", "SAloneDefault.txt", Profile.ThisSAloneC);
            // ReInit reloads every field from Profile, so any unsaved edits typed in the fields
            // are replaced by the stored values.
            ReInit();
        }
    }
}
