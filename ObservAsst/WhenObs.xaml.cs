/*
 * Modal page for editing the shared Profile.ThisWhenObserved text: Save copies the box back and
 * flags ThisCommentsChanged, while Cancel closes without touching Profile.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WhenObs : ContentPage
    {
        public WhenObs()
        {
            InitializeComponent();

            // Prefilling with the stored value means saving unedited text keeps it unchanged.
            ODId.Text = Profile.ThisWhenObserved;
        }

        async void BtnCancelclicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        void BtnSaveclicked(System.Object sender, System.EventArgs e)
        {
            Profile.ThisWhenObserved = ODId.Text;
            // Only Save sets this "Y" flag.
            Profile.ThisCommentsChanged = "Y";

            Navigation.PopModalAsync();
        }
    }
}
