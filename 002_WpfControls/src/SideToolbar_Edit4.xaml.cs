/*
 * A side toolbar grid that shows a row of pane toggle buttons bound to _paneItems, plus page
 * navigation controls, and reports user actions through WPFControlEvent. Each event's name
 * identifies the source (a pane name, a button's Name, or "PageChanged"), and Value carries extra
 * data. Login updates enable or disable every pane at once. ShowPane and SetCheckValue let the
 * host set check states from outside, and ShowPane makes its pane the only checked one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Controls.Primitives;
using System.Linq;

using WpfControls.Controls;
using WpfControls.ViewModel;

namespace WpfControls
{
	public partial class SideToolbar_Edit4 : Grid
	{
		/// <summary>
		/// Listeners receive a pane name with Value "Checked", a button Name, or "PageChanged" with
		/// the typed page text.
		/// </summary>
		public event EventHandler<WPFControlEventArgs> WPFControlEvent;

		/// <summary>
		/// Only becomes the DataContext in Grid_Loaded, so bindings see it after the grid has
		/// loaded.
		/// </summary>
		public PageItem _pageItem = new PageItem();
		/// <summary>
		/// Each item's Name is the key that SetCheckValue, ShowPane and ToggleButton_Click rely on.
		/// </summary>
		public ObservableCollection<PaneItem> _paneItems = new ObservableCollection<PaneItem>();

		public SideToolbar_Edit4()
		{
			this.InitializeComponent();

			Helpers.LoginInfo.PelnoVanLoginEvent += LoginInfoUpdated;

			// Setting this before the adds is fine because the collection is observable, so the
			// items added below still appear.
			icPanes.ItemsSource = _paneItems;

            // The order of these adds is the order in which the pane buttons are displayed.
            _paneItems.Add(new PaneItem() { Name = "panePages", Style = (Style)Resources["ttbPanePages"] });
			_paneItems.Add(new PaneItem() { Name = "paneContents", Style = (Style)Resources["ttbPaneContents"] });
			_paneItems.Add(new PaneItem() { Name = "paneComments", Style = (Style)Resources["ttbPaneComments"] });
			_paneItems.Add(new PaneItem() { Name = "paneFileAttachments", Style = (Style)Resources["ttbPaneFileAttachments"] });
			_paneItems.Add(new PaneItem() { Name = "paneBookmarks", Style = (Style)Resources["ttbPaneBookmarks"] });
			_paneItems.Add(new PaneItem() { Name = "paneSearch", Style = (Style)Resources["ttbPaneSearch"] });
			_paneItems.Add(new PaneItem() { Name = "paneBlackmarks", Style = (Style)Resources["ttbPaneBlackmarks"] });
			_paneItems.Add(new PaneItem() { Name = "paneLayers", Style = (Style)Resources["ttbPaneLayers"] });
		}

		/// <summary>
		/// Any Value other than exactly "subscribe" disables every pane; for example, "expired"
		/// turns them all off.
		/// </summary>
		private void LoginInfoUpdated(object sender, WPFControlEventArgs e)
		{
			var isSubscribe = (e.Value == "subscribe");
			foreach (var paneItem in _paneItems)
			{
				paneItem.IsEnabled = isSubscribe;
			}
		}

		public void SetEnablePageBtn(bool prev, bool next)
		{
			btnPrev.IsEnabled = prev;
			btnNext.IsEnabled = next;
		}

		protected virtual void FireWPFControlEvent(WPFControlEventArgs args)
		{
			WPFControlEvent?.Invoke(this, args);
		}

		private void Grid_Loaded(object sender, RoutedEventArgs e)
		{
			DataContext = _pageItem;
		}

		/// <summary>
		/// The name must match exactly, and an unknown name is ignored. Unlike ShowPane, this does
		/// not uncheck the other panes, so several can be checked at once.
		/// </summary>
		public void SetCheckValue(string btnname, bool bValue)
		{
			var paneItem = _paneItems.Where(x => x.Name == btnname).FirstOrDefault();
			if (paneItem != null)
			{
                paneItem.IsChecked = bValue;
			}
		}

        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            var btn = (ToggleButton)sender;
            if (btn != null)
            {
                var paneItem = btn.DataContext as PaneItem;
                if (paneItem != null)
                {
					// AI 기능이 체크되었을 때 환영 메시지 출력
					if (paneItem.Name == "paneAI" && btn.IsChecked == true)
					{
						ChatViewModel.SayHello();
					}
					
					var args = new WPFControlEventArgs(paneItem.Name);
					// Using "!= false" means the indeterminate (null) state also sends "Checked".
					// An unchecked toggle leaves Value as the constructor set it.
					if (btn.IsChecked != false)
						args.Value = "Checked";
					FireWPFControlEvent(args);
				}
			}
        }

		private void UncheckAllPanes()
		{
			foreach (var paneItem in _paneItems)
				paneItem.IsChecked = false;
		}

		/// <summary>
		/// Each known id selects one pane by name and makes it the only checked pane. An unknown
		/// id, or a name that is not in the collection, leaves every pane unchanged.
		/// </summary>
		public void ShowPane(int paneId)
		{
			PaneItem showPaneItem = null;

		    switch (paneId)
		    {
				case (int)PaneId.Pages:
					showPaneItem = _paneItems.Where(x => x.Name == "panePages").FirstOrDefault();
						break;
				case (int)PaneId.BlackMarks:
					showPaneItem = _paneItems.Where(x => x.Name == "paneBookmarks").FirstOrDefault();
						break;
				case (int)PaneId.BookMarks:
					showPaneItem = _paneItems.Where(x => x.Name == "paneBlackmarks").FirstOrDefault();
						break;
				case (int)PaneId.FileAttachment:
					showPaneItem = _paneItems.Where(x => x.Name == "paneSearch").FirstOrDefault();
						break;
				case (int)PaneId.FindReplace:
					showPaneItem = _paneItems.Where(x => x.Name == "paneContents").FirstOrDefault();
						break;
				case (int)PaneId.Thumbnails:
					showPaneItem = _paneItems.Where(x => x.Name == "paneFileAttachments").FirstOrDefault();
						break;
				case (int)PaneId.Layers:
					showPaneItem = _paneItems.Where(x => x.Name == "paneLayers").FirstOrDefault();
						break;
				case (int)PaneId.OutLines:
					showPaneItem = _paneItems.Where(x => x.Name == "paneComments").FirstOrDefault();
						break;
				case (int)PaneId.AI:
					// The constructor adds no paneAI item, so unless one is added to the public
					// collection, this finds null and nothing changes.
					showPaneItem = _paneItems.Where(x => x.Name == "paneAI").FirstOrDefault();
						break;
				default:
					showPaneItem = null;
					break;
			}
			
			if (showPaneItem != null)
			{
				UncheckAllPanes();	//  다른 페인은 모두 체크되지 않도록 한다.
				showPaneItem.IsChecked = true;
			}
		}

		public void InitializePanes()
		{
			UncheckAllPanes();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			var btn = (Button)sender;
			
			// The button's XAML Name becomes the event name, so renaming a button changes what
			// listeners receive.
			var args = new WPFControlEventArgs(btn.Name);
			FireWPFControlEvent(args);
		}

		private void textPage_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Key == Key.Return)
			{
				string btnName = "PageChanged";
                // The raw text is passed on unparsed. For example, "abc" reaches listeners as is,
                // so they must validate it.
                string strPageNo = textPage.Text;

                WPFControlEventArgs args = new WPFControlEventArgs(btnName);
				args.Value = (strPageNo);
				FireWPFControlEvent(args);
			}
		}
	}
}
