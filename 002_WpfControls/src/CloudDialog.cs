/*
 * Holds the progress context that the cloud operations show, and the event through which this
 * control reports results.
 */
using System;

namespace WpfControls
{
    public partial class CloudDialog
    {
        public WpfControls.ViewModel.ProgressContext _progressContext = new WpfControls.ViewModel.ProgressContext();

        #region 바인딩 속성
        public event EventHandler<WPFControlEventArgs> WPFControlEvent;

        public virtual void FireWPFControlEvent(WPFControlEventArgs args)
        {
            // The event is raised with this control as the sender.
            if (WPFControlEvent != null)
                WPFControlEvent(this, args);
        }
        #endregion
    }
}
