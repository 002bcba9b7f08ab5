namespace WpfControls.ViewModel;

/// <summary>
/// Empty placeholder type with no members.
/// </summary>
internal class SideToolbarViewModel
{
    public SideToolbarViewModel()
    {
    }
}
