/*
 * Starts the app. The launcher activity initialises Xamarin.Forms and stores itself and a
 * CloudRail OneDrive client in DroidProfile, where the file helpers read them. It then asks for
 * storage and phone permissions before loading the shared App. RequestPermissions returns at once,
 * so the App loads while the permission prompt is still open.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Com.Cloudrail.SI;
using Com.Cloudrail.SI.Services;
using System.Threading.Tasks;
using ObservAsst.Interfaces;
using Xamarin.Forms;
using System;
using ObservAsst;
using ObservAsst.Droid;
using Android.Content;
using Android;
using Android.Runtime;
using Android.Media;
using Android.Provider;
using Android.Widget;
using Android.Views;

namespace ObservAsst.Droid
{
	[Activity(Label = "ObservComp", Icon = "@drawable/icon", Theme = "@style/MainTheme",
			  MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
	public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{
        /// <summary>
        /// These are requested together. CallPhone is needed because FilesImplementation dials with
        /// Intent.ActionCall.
        /// </summary>
        readonly string[] PermissionsGroupLocation =
			{   Android.Manifest.Permission.ReadExternalStorage,
				Android.Manifest.Permission.WriteExternalStorage,
                Android.Manifest.Permission.CallPhone
			};
		const int RequestLocationId = 0;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			global::Xamarin.Forms.Forms.Init(this, bundle);

            // FilesImplementation uses ThisThis to start intents and get system services, and
            // ThisActivity to capture the screen.
            DroidProfile.ThisThis = this;
            DroidProfile.ThisActivity = this;
            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().Build());
			CloudRail.AppKey = "YOUR_CLOUDRAIL_APP_KEY";
            DroidProfile.ThisOneDrive = new OneDrive(this, "YOUR_ONEDRIVE_CLIENT_ID", "YOUR_ONEDRIVE_CLIENT_SECRET");

			PermissionsStuff();



			LoadApplication(new App());

		}

        private async void PermissionsStuff()
        {
			await TryToGetPermissions();
		}


		async Task TryToGetPermissions()
		{
			// Runtime permissions exist only from API 23; earlier versions grant them at install.
			if ((int)Build.VERSION.SdkInt >= 23)
			{
				GetPermissions();
			}
				}

		void GetPermissions()
		{
			int howMany = 0;
			if (CheckSelfPermission(Android.Manifest.Permission.CallPhone) == Android.Content.PM.Permission.Granted)
				howMany += 1;

			if (CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) == Android.Content.PM.Permission.Granted)
				howMany += 1;

			if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) == Android.Content.PM.Permission.Granted)
				howMany += 1;

			if (howMany != 3)
			{ 
				RequestPermissions(PermissionsGroupLocation, RequestLocationId);	}

		}



		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
			if (requestCode == RequestLocationId && grantResults.Length > 0)
			{
				// Only grantResults[0], which is ReadExternalStorage in request order, is checked,
				// so a refusal of only the other two shows no toast.
				if ((grantResults[0] == Android.Content.PM.Permission.Granted))
				{
				}
				else
				{
					Toast.MakeText(this, "Special permissions denied", ToastLength.Short).Show();
				}
			}
		}
	}
}
