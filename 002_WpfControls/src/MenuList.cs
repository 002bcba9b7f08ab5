using WpfControls.Helpers;
using WpfControls.ViewModel;

namespace WpfControls
{
    /// <summary>
    /// The host's popup menu list: FullscreenTool_List's list over MenuListViewModel, filled with
    /// any group the host names.
    /// </summary>
    public class MenuList : FullscreenTool_List
    {
        private string _param2 = "";

        /// <summary>
        /// group is a SubMenuItem.SUBMENU_GROUP value; param and param2 mean what that group's
        /// case in MenuListViewModel.SetGroup makes of them.
        /// </summary>
        public void SetGroup(int group, int param, string param2)
        {
            _param2 = param2;
            _menuListViewModel.SetGroup((SubMenuItem.SUBMENU_GROUP)group, param, param2, CurrentTool.GetTool());
        }

        /// <summary>Refills the group for a new param and the current tool, keeping param2.</summary>
        public void UpdateList(int group, int param)
        {
            _menuListViewModel.SetGroup((SubMenuItem.SUBMENU_GROUP)group, param, _param2, CurrentTool.GetTool());
        }
    }
}
