/*
 * Declares an internal view-model class that has no members.
 */
namespace WpfControls.ViewModel
{
    internal class FullscreenToolViewModel
    {
    }
}
