// A plain stand-in for the desktop GIS host program that loads the plug-in: a main window with a
// toolbar, a status bar with a progress bar, and a list of the layers added by file path.
using System;
using System.Windows.Forms;
using MapWindow.Interfaces;

namespace Host
{
    public class MainWindow : Form, IMapWin, IStatusBar, IToolbar, ILayers
    {
        private class StatusPanel : ToolStripStatusLabel, IStatusBarItem
        {
        }

        private readonly IPlugin _plugin;
        private readonly ToolStrip _toolbar = new ToolStrip();
        private readonly StatusStrip _statusStrip = new StatusStrip();
        private readonly StatusPanel[] _panels = { new StatusPanel(), new StatusPanel { Spring = true } };
        private readonly ToolStripProgressBar _progress = new ToolStripProgressBar { Available = false };
        private readonly ListBox _layers = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public MainWindow(IPlugin plugin)
        {
            _plugin = plugin;
            Text = "GIS host stand-in";
            ClientSize = new System.Drawing.Size(640, 400);
            _statusStrip.Items.AddRange(_panels);
            _statusStrip.Items.Add(_progress);
            Controls.Add(_layers);
            Controls.Add(_toolbar);
            Controls.Add(_statusStrip);
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            // As a Windows Forms host does, an error in a click handler is shown, and the host goes on.
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message);
            IPlugin plugin = new LidarReader.LidarPlugin();
            MainWindow window = new MainWindow(plugin);
            plugin.Initialize(window, window.Handle.ToInt32());
            Application.Run(window);
        }

        public IStatusBar StatusBar
        {
            get { return this; }
        }

        public IToolbar Toolbar
        {
            get { return this; }
        }

        public ILayers Layers
        {
            get { return this; }
        }

        public IStatusBarItem this[int Index]
        {
            get { return _panels[Index]; }
        }

        public bool ShowProgressBar
        {
            get { return _progress.Available; }
            set { _progress.Available = value; }
        }

        public int ProgressBarValue
        {
            get { return _progress.Value; }
            set { _progress.Value = value; }
        }

        public void AddButton(string Name)
        {
            ToolStripButton button = new ToolStripButton(Name) { Name = Name };
            button.Click += delegate
            {
                bool handled = false;
                _plugin.ItemClicked(Name, ref handled);
            };
            _toolbar.Items.Add(button);
        }

        public void Add(string Filename)
        {
            _layers.Items.Add(Filename);
        }
    }
}
