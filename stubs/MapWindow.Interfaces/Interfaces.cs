// Stand-in for the interfaces of the desktop GIS host program that loads the plug-in. Only the
// members that the plug-in or the host stand-in calls.
namespace MapWindow.Interfaces
{
    public interface IPlugin
    {
        void Initialize(IMapWin MapWin, int ParentHandle);
        void ItemClicked(string ItemName, ref bool Handled);
    }

    public interface IMapWin
    {
        IStatusBar StatusBar { get; }
        IToolbar Toolbar { get; }
        ILayers Layers { get; }
    }

    public interface IStatusBar
    {
        IStatusBarItem this[int Index] { get; }
        bool ShowProgressBar { get; set; }
        int ProgressBarValue { get; set; }
    }

    public interface IStatusBarItem
    {
        string Text { get; set; }
    }

    public interface IToolbar
    {
        void AddButton(string Name);
    }

    public interface ILayers
    {
        void Add(string Filename);
    }
}
