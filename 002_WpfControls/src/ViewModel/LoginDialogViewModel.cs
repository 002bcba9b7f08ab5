/*
 * Declares an internal view-model class that has no members.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using WpfControls.Helpers;

namespace WpfControls.ViewModel
{
    internal class LoginDialogViewModel
    {
    }
}
