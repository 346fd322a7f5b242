using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace DalveTra.WpfCore.WindowPlace
{
    /// <summary>
    /// The window settings and the stored window positions (key: the window's type name), kept in
    /// one JSON file.
    /// </summary>
    public class WindowPlace
    {
        private string filePath;

        public WindowSettings WindowSettings { get; set; } = new WindowSettings();

        public Dictionary<string, WindowPosition> Positions { get; set; } = new Dictionary<string, WindowPosition>();

        /// <summary>
        /// Reads the file; an absent file gives the defaults. Save writes back to the same file.
        /// </summary>
        public static WindowPlace Load(string filePath)
        {
            var place = File.Exists(filePath) ? JsonSerializer.Deserialize<WindowPlace>(File.ReadAllText(filePath)) : new WindowPlace();
            place.filePath = filePath;
            return place;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(this.filePath));
            File.WriteAllText(this.filePath, JsonSerializer.Serialize(this));
        }
    }

    public class WindowSettings
    {
        /// <summary>
        /// Whether the windows open where they were left.
        /// </summary>
        public bool RestoreWindowPositions { get; set; }
    }

    public class WindowPosition
    {
        public double Left { get; set; }

        public double Top { get; set; }
    }

    /// <summary>
    /// Holds the one WindowPlace of the program, loaded from the user's local application data.
    /// </summary>
    public class WindowPositionHandler
    {
        public static WindowPositionHandler Instance { get; } = new WindowPositionHandler();

        public WindowPlace WindowPlace { get; } = WindowPlace.Load(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "DalveTra", "CoSoG2", "WindowPlace.json"));
    }
}
