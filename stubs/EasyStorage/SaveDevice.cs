// Stand-in for the save-device library: a save device over real files. A container is a sub-folder, a file a file
// name, under the user's data folder (LocalApplicationData, on Linux $XDG_DATA_HOME or ~/.local/share).
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public interface IAsyncSaveDevice
    {
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, Action<Stream> loadAction);
        void Save(string containerName, string fileName, Action<Stream> saveAction);
        void Delete(string containerName, string fileName);
    }

    public enum SaveDeviceEventResponse { Nothing, Prompt }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public abstract class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        bool m_prompting;

        // No Game is needed: the device only uses Update.
        protected SaveDevice() : base(null) { }

        public event EventHandler<SaveDeviceEventArgs> DeviceSelected;
        // A folder is never cancelled or unplugged, so these are never raised.
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled { add { } remove { } }
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected { add { } remove { } }

        /// <summary>The device is selected, and DeviceSelected raised, on the next Update.</summary>
        public void PromptForDevice() { m_prompting = true; }

        public override void Update(GameTime gameTime)
        {
            if (!m_prompting)
                return;
            m_prompting = false;
            DeviceSelected?.Invoke(this, new SaveDeviceEventArgs());
        }

        static string getPath(string containerName, string fileName)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                Environment.SpecialFolderOption.DoNotVerify), containerName, fileName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(getPath(containerName, fileName));
        }

        /// <summary>Throws if the file is missing.</summary>
        public void Load(string containerName, string fileName, Action<Stream> loadAction)
        {
            using (Stream stream = File.OpenRead(getPath(containerName, fileName)))
                loadAction(stream);
        }

        public void Save(string containerName, string fileName, Action<Stream> saveAction)
        {
            string path = getPath(containerName, fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (Stream stream = File.Create(path))
                saveAction(stream);
        }

        public void Delete(string containerName, string fileName)
        {
            File.Delete(getPath(containerName, fileName));
        }
    }

    public class SharedSaveDevice : SaveDevice { }
}
