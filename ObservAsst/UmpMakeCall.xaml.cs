/*
 * Shows a modal page for phoning the person whose name and numbers were put in Profile before it
 * opened, with one button per number. A number button runs its text through ExtractNumber, asks
 * for confirmation in MakeCall, passes the number to the platform IFiles service on Yes, and
 * closes the page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ObservAsst.Interfaces;

namespace ObservAsst
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UmpMakeCall : ContentPage
    {
    public UmpMakeCall()
    {
        InitializeComponent();
        BtnPhone1.Text = Profile.ThisUmpPhone1;
        BtnPhone2.Text = Profile.ThisUmpPhone2;
        Name1.Text = "Phone "+ Profile.ThisUmpName;
        // Only an exact empty string hides the second button; any other value, including null,
        // leaves it shown.
        if (Profile.ThisUmpPhone2 == "")
        {
            BtnPhone2.IsVisible = false;

        }
        else
        {
            BtnPhone2.IsVisible = true;
        }
    }
        async void BtnCancelclicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        //Call path
        void BtnCall1_clicked(object sender, EventArgs e)
        {
            MakeCall(ExtractNumber(BtnPhone1.Text));
            Navigation.PopModalAsync();
        }
        void BtnCall2_clicked(object sender, EventArgs e)
        {
            MakeCall(ExtractNumber(BtnPhone2.Text));
            Navigation.PopModalAsync();
        }

        private string ExtractNumber(string a)
        {
            string Num1 = a;
            // The loop does not stop at the first match, so the text after the last ')' is kept:
            // '(02) 9876 5432' becomes '9876 5432'.
            if (a.StartsWith("(", StringComparison.Ordinal)) //phone 1 
            {
                for (int k = 0; k < a.Length; k++)
                {
                    if (a.Substring(k, 1) == ")")
                    {
                        Num1 = a.Substring(k + 1);
                        Num1 = Num1.TrimStart();
                    }
                }
            }
           
            // '412 345 678' becomes '0412 345 678'.
            if (Num1.StartsWith("4", StringComparison.Ordinal)) //if it's a mobile number, used to start here, but mobiles were included in the list.
            {
                Num1 = "0" + Num1;
            }
            // A leading zero is dropped here, so '0912 345' becomes '912 345'.
            if (Num1.StartsWith("09", StringComparison.Ordinal))
            {
                Num1 = Num1.Substring(1);
            }

            return Num1;
        }

        async void MakeCall(string pnumber)
        {
            var action = await DisplayActionSheet("Phone " + Profile.ThisUmpName + " on " + pnumber + " ?", "Yes", "No");
            if (action == "Yes")
            {
                DependencyService.Get<IFiles>().CallPhone(Profile.ThisUmpName, pnumber);
            }
        }

    }
}
