// Stand-in for the interfaces of the desktop GIS host program that loads the plug-in. Only the
// members that the plug-in or the host stand-in calls.
namespace MapWindow.Interfaces
{
    public interface IMapWin
    {
        IStatusBar StatusBar { get; }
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
}
