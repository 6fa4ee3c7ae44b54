/*
 * Defines record types for people and game entries, and a modal page listing people to phone. The
 * constructor fills the list from shared Profile arrays: in the LIST context everyone, otherwise
 * people with a first number plus those in the current game. Choosing an entry copies that
 * person's details into Profile and opens UmpMakeCall, which reads them.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObservAsst
{
    public class Umpire
    {
        public int UmpNo { get; set; }
        public string UmpName { get; set; }
        public string UmpType { get; set; }
        public string UmpTypeabbrev { get; set; }
        public string UmpIdent { get; set; }
        public string UmpQ12 { get; set; }
        public string UmpQ34 { get; set; }
        public string RepType { get; set; }
        public string But1c { get; set; }
    }

    public class UmpList  //anyone in database
    {
        public int UmpId { get; set; }
        public string UmpName { get; set; }
        public string UmpPhone1 { get; set; }
        public string UmpPhone2 { get; set; }
        public string UmpEmail { get; set; }
    }

    public class NewDelUmp
    { 
        public int UmpId { get; set; } 
    }

    public class NewAddUmp
    {
        public int GamId { get; set; }
        public int UmpId { get; set; }
        public string UmpName { get; set; }
        public string UmpType { get; set; }
        public string UmpTypeAbbrev { get; set; }
        public string RepType { get; set; }
        public string UmpLink { get; set; }
        
    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UmpPhone : ContentPage
    {
        public UmpPhone()
        {
            InitializeComponent();
            List<UmpList> cux = new List<UmpList>();
            // In the LIST context the first ThisNum entries of Profile.cu are shown unfiltered.
            if (Profile.ThisPhoneContext == "LIST")
            {
                for (int j = 0; j < Profile.ThisNum; j++)
                {
                    cux.Add(Profile.cu[j]);

                }
            }
            else  //cpt list, limt by those in game
            {
                // No de-duplication is done, so a person kept here who is also matched from cx
                // below appears twice.
                for (int j = 0; j < Profile.ThisNcpt; j++)
                {
                    if (Profile.cu[j].UmpPhone1 != "")  //only include people with numbers
                    cux.Add(Profile.cu[j]);

                }
                for (int j = 0; j < Profile.ThisNcx; j++) //cx list of who's in game, move all u to cux for who's in game
                {
                    // Each cx entry is matched by UmpNo against the UmpId of the first ThisNum cu
                    // entries; only the first match is added, and an unmatched entry adds nothing.
                    for (int i = 0; i < Profile.ThisNum; i++)
                    {
                        if (Profile.cx[j].UmpNo == Profile.cu[i].UmpId)
                        {
                            cux.Add(Profile.cu[i]);
                            break;
                        }
                    }
                }
            }
            // UmpList here is the page's list view field, which hides the type of the same name
            // inside this class.
            UmpList.ItemsSource = cux;
            // Clears any earlier pick; ListSelected sets it again from the chosen entry's UmpId.
            Profile.ThisUmp = 0;
        }
        async void BtnCancelclicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        void ListSelected(object sender, SelectedItemChangedEventArgs e)
        {
            UmpList ux = e.SelectedItem as UmpList;
            // Clearing the selection below calls back here with none.
            if (ux == null)
            {
                return;
            }
            // These fields must be set before the page is pushed, because UmpMakeCall reads them
            // in its constructor.
            Profile.ThisUmp = ux.UmpId;
            Profile.ThisUmpName =ux.UmpName;
            Profile.ThisUmpPhone1 = ux.UmpPhone1;
            Profile.ThisUmpPhone2 = ux.UmpPhone2;
            Navigation.PushModalAsync(new UmpMakeCall());
            // Cleared so the same person can be picked again on return.
            UmpList.SelectedItem = null;
        }
    }
}
