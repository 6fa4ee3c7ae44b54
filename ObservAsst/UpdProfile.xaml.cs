/*
 * Shows and edits a single id kept in Profile.txt in the Observations folder under
 * Profile.ThisDirectoryMain. The constructor reads the file, creating it with an empty id if
 * reading throws, then parses the id into the ODId field. Save writes the edited id back and
 * copies it into the static Profile.OneDriveId, and Cancel closes the page without writing.
 */
using System;


using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ObservAsst.Interfaces;


namespace ObservAsst
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdProfile : ContentPage
	{
        public UpdProfile()
        {
            InitializeComponent();

            // Check for and initialise the profile file
            Profile.ThisFileCont = "";
            String tt;
            try
            {
                tt = Profile.ThisDirectoryMain;
                Profile.ThisFileCont =
                    DependencyService.Get<IFiles>().ReadTextFile(tt + @"/" + "Observations", @"Profile.txt");
            }
            catch(Exception ex)
            {
                String s = ex.Message;
                String br = "\r\n";
                // The default line parses back to an empty id: after the prefix, t is "'\r\n" and
                // the quote sits at index 0.
                Profile.ThisFileCont = "OneDrivId=''" + br;
                tt = Profile.ThisDirectoryMain;
                DependencyService.Get<IFiles>().WriteTextFile(tt + @"/" + "Observations", @"Profile.txt", Profile.ThisFileCont);
            }


            if (Profile.ThisFileCont == "")
            {
                Profile.OneDriveId = "";
                ODId.Text = "";
                return;
            }

            String t;

            // Skips the 11-character prefix OneDrivId='. For "OneDrivId='abc'\r\n", t is
            // "abc'\r\n", and the quote at index 3 gives "abc".
            t = Profile.ThisFileCont.Substring(11);
            // The loop does not stop at the first quote, so the last quote in t ends the id.
            for (int i = 0; i < t.Length; i++)
            {
                if (t.Substring(i, 1) == "'")
                {
                    Profile.OneDriveId = t.Substring(0, i);
                    ODId.Text = Profile.OneDriveId;
                }
            }
        }

        async void BtnCancelclicked(Object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }


        // Save the selections and exit
        void BtnSaveclicked(Object sender, EventArgs e)
        {
            String s;
            String br = "\r\n";
            String tt;

            // Writes the same one-line format that the constructor parses.
            Profile.ThisFileCont = "OneDrivId='" + ODId.Text + "'" + br;


            try
            {
                s = Profile.ThisGameFileOut;
                tt = Profile.ThisDirectoryMain;
                DependencyService.Get<IFiles>().WriteTextFile(tt + @"/" + "Observations", @"Profile.txt", Profile.ThisFileCont);
                // Profile.OneDriveId changes only after the write returns without throwing.
                Profile.OneDriveId = ODId.Text;
            }
            catch(Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Ok");
            }
            // The page closes whether the save worked or not.
            Navigation.PopModalAsync();
        }
    }
}
