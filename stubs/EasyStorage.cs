// Stand-in for the EasyStorage library (an XNA save-device helper that no package registry
// serves), written from the game's calls. It does the real work on this computer's disk: the one
// device is a folder under the user's local application data folder, named after the program; a
// container is a folder in it and each file is a real file.
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public enum Language
    {
        English
    }

    public static class EasyStorageSettings
    {
        /// <summary>
        /// The languages the device prompts may use; this device shows no prompt text.
        /// </summary>
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    public enum SaveDeviceEventResponse
    {
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }

        bool FileExists(string containerName, string fileName);

        void Load(string containerName, string fileName, Action<Stream> loadAction);

        /// <summary>
        /// Writes the file; here the write is done before the call returns.
        /// </summary>
        void SaveAsync(string containerName, string fileName, Action<Stream> saveAction);
    }

    /// <summary>
    /// A device the player chooses through PromptForDevice; a game component so the choice is
    /// made in its Update.
    /// </summary>
    public abstract class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        string folder;
        bool promptPending;

        protected SaveDevice()
            : base(null)
        {
        }

        public event EventHandler DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;

        public bool IsReady
        {
            get { return folder != null; }
        }

        /// <summary>
        /// Asks for a device; the choice completes in the next Update, never inside this call.
        /// </summary>
        public void PromptForDevice()
        {
            promptPending = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (promptPending)
            {
                // This computer has one disk to offer, so the selector can't be cancelled.
                promptPending = false;
                string program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), program);
                Directory.CreateDirectory(folder);
                DeviceSelected?.Invoke(this, EventArgs.Empty);
            }
        }

        string PathOf(string containerName, string fileName)
        {
            return Path.Combine(folder, containerName, fileName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, Action<Stream> loadAction)
        {
            using (Stream stream = File.OpenRead(PathOf(containerName, fileName)))
            {
                loadAction(stream);
            }
        }

        public void SaveAsync(string containerName, string fileName, Action<Stream> saveAction)
        {
            Directory.CreateDirectory(Path.Combine(folder, containerName));
            using (Stream stream = File.Create(PathOf(containerName, fileName)))
            {
                saveAction(stream);
            }
        }
    }

    /// <summary>
    /// The device shared by every player of the game.
    /// </summary>
    public class SharedSaveDevice : SaveDevice
    {
    }
}
