using Xamarin.Forms;

namespace ObservAsst
{
    /// <summary>
    /// The application that MainActivity loads; it opens on the main page.
    /// </summary>
    public class App : Application
    {
        public App()
        {
            MainPage = new MainPage();
        }
    }
}
