using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Xunit;

namespace evdaNor.Tests
{
    public class ControllerTests
    {
        /// <summary>
        /// The controller stand-in, started as the README starts it, and played with keys that xdotool sends to
        /// its window as a player would type them: the won level is in the save file.
        /// </summary>
        [Fact]
        public void KeysTakeAPlayerThroughTheMenusAndWinLevelOne()
        {
            // The launcher is built beside this project, in the same configuration.
            string folder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "evdaNor.Tests"), Path.Combine("stubs", "Controller"));
            string saves = Directory.CreateTempSubdirectory("evdaNor").FullName;
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(folder, "Controller.dll")) { WorkingDirectory = folder };
            info.Environment["XDG_DATA_HOME"] = saves;

            // Start screen, main menu (Levels), level select (level 1), the four tutorial slides; then right two,
            // down two: open the cannon's asteroid and place the cannon; right five: open the enemy's asteroid.
            StringBuilder keys = new StringBuilder("search --sync --onlyvisible --name \"Nova Remnant\" windowfocus --sync %1 sleep 4");
            foreach (string key in "space:3 space:4 space:5 space space space space:3 d d s s space space d d d d d space".Split(' '))
            {
                string[] parts = (key + ":0.5").Split(':');
                keys.Append(" keydown " + parts[0] + " sleep 0.15 keyup " + parts[0] + " sleep " + parts[1]);
            }

            using (Process game = Process.Start(info))
            {
                try
                {
                    using (Process xdotool = Process.Start("xdotool", keys.ToString()))
                        Assert.True(xdotool.WaitForExit(120000) && xdotool.ExitCode == 0, "xdotool did not send the keys");

                    // The cannon shoots the enemy down, and the won level is saved.
                    string file = Path.Combine(saves, "evdaNor", "MainSave.xml");
                    for (int i = 0; i < 120 && !File.Exists(file); i++)
                        Thread.Sleep(1000);
                    Thread.Sleep(1000);
                    SaveData save;
                    using (FileStream stream = File.OpenRead(file))
                        save = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
                    Assert.Equal(1, save.STATS_LevelsWon);
                    Assert.Equal(1, save.STATS_turretsPlaced);
                    Assert.True(save.levels[0] > 0);
                }
                finally
                {
                    game.Kill(true);
                }
            }
        }
    }
}
