using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
        /// Once a form of type T (and of the type named, if one is) is shown, a timer hands it to
        /// act, which fills it and closes it.
        /// </summary>
        public static Timer WhenShown<T>(Action<T> act, string typeName = null) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName == null || f.GetType().Name == typeName));
                if (form != null)
                {
                    timer.Stop();
                    act(form);
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Runs act and returns the text of the message box that it shows, closing the box, or null
        /// when none is shown. The text is read from the private field of Mono's message box.
        /// </summary>
        public static string MessageOf(Action act)
        {
            string text = null;
            using (WhenShown<Form>(box =>
            {
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            }, "MessageBoxForm"))
            {
                act();
            }
            return text;
        }

        public static void Accept(Form form)
        {
            ((IButtonControl)form.AcceptButton).PerformClick();
        }
    }
}
