/*
 * A progress window that accepts a ProgressContext as its data context once it has loaded. It can
 * close itself after a delay through a DispatcherTimer and exposes a cancellation source for
 * callers.
 */
namespace WpfControls;

using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using WpfControls.ViewModel;

public partial class WindowProgress : Window
{
    private DispatcherTimer _timer = new();

    public CancellationTokenSource _cts = new CancellationTokenSource();

    public WindowProgress()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// If the window has not loaded yet, this returns false and leaves DataContext unchanged.
    /// Callers then need to set it again after loading.
    /// </summary>
    public bool SetDataContext(ProgressContext context)
    {
        if (this.IsLoaded)
        {
            this.DataContext = context;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void CloseInterval()
    {
        this.CloseInterval(100);
    }

    public void CloseInterval(int milliSec)
    {
        // A delay below 1 ms is ignored and the window stays open. Each accepted call adds another
        // Tick handler to the same timer.
        if (milliSec < 1) return;

        this._timer.Tick += this.Timer_Tick;
        this._timer.Interval = TimeSpan.FromMilliseconds(milliSec);
        this._timer.Start();
    }

    /// <summary>
    /// The timer is stopped on the first tick, so it lets the closed window go.
    /// </summary>
    private void Timer_Tick(object sender, EventArgs e)
    {
        this._timer.Stop();
        this.Close();
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
    }
}
