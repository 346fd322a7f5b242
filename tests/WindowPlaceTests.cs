/*
 * Saves window settings and one position to a fresh folder and checks that they load back
 * unchanged.
 */
using DalveTra.WpfCore.WindowPlace;
using System.IO;
using Xunit;

namespace DalveTra.Core.Tests
{
    public class WindowPlaceTests
    {
        [Fact]
        public void SavedPlaceLoadsAgain()
        {
            // The random folder does not exist yet, so Load gives the defaults and Save must
            // create the folder.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "WindowPlace.json");
            var place = WindowPlace.Load(path);
            Assert.False(place.WindowSettings.RestoreWindowPositions);

            place.WindowSettings.RestoreWindowPositions = true;
            place.Positions["FanWindow"] = new WindowPosition { Left = 10.5, Top = -20 };
            place.Save();

            var loaded = WindowPlace.Load(path);
            // The folder is removed before the asserts, so a failing assert leaves nothing behind.
            Directory.Delete(Path.GetDirectoryName(path), true);

            Assert.True(loaded.WindowSettings.RestoreWindowPositions);
            Assert.Equal(10.5, loaded.Positions["FanWindow"].Left);
            Assert.Equal(-20, loaded.Positions["FanWindow"].Top);
        }
    }
}
