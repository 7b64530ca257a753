using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LidarReader.Tests
{
    /// <summary>A fresh folder for each test's files, removed afterwards.</summary>
    public abstract class TempFolderTest : IDisposable
    {
        protected readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lidartest" + Guid.NewGuid().ToString("N"))).FullName;

        public virtual void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        protected string PathOf(string name)
        {
            return Path.Combine(Dir, name);
        }
    }

    internal static class Dialogs
    {
        /// <summary>
        /// Once a form of type T is shown (as a modal dialog), a timer hands it to act, which fills
        /// it and closes it.
        /// </summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        public static void Accept(Form form)
        {
            ((IButtonControl)form.AcceptButton).PerformClick();
        }
    }
}
