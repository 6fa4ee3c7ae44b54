using System.IO;
using Xunit;

namespace ObservAsst.Tests
{
    public class MainPageTests
    {
        [Fact]
        public void StartAsksForMetadataThenImportListsTheSampleGames()
        {
            var phone = new PhoneSession();
            Assert.Contains("alert: Alert: Metadata.txt is empty", phone.Screen);
            Assert.True(Directory.Exists(Path.Combine(phone.Observations, "Import")));
            var screen = phone.Import();
            Assert.Contains("North Town V East Vale - U18 Boys at Town Park", screen);
            Assert.Contains("West Hill V South Bay - Seniors at Bay Oval", screen);
            Assert.Contains("lblLeague Label \"Northern Football League\"", screen);
            phone.Restart();
            Assert.Contains("North Town V East Vale", phone.Screen);
            Assert.DoesNotContain("alert:", phone.Screen);
        }
    }
}
