/*
 * Hosts a WebBrowser in a Panel with an optional navigation toolbar and an optional address bar.
 * The browser panel is always built first, then the toolbar and address bar if requested; because
 * later-added docked panels are laid out first, the address bar ends up topmost, the toolbar
 * beneath it, and the browser fills the rest. Navigation starts from the Enter key or the Go image
 * in the address field, or from Navigate, while the browser's Navigating and DocumentCompleted
 * events switch the wait cursor and the animated toolbar image on and off. The address and cookie
 * getters return null instead of throwing.
 */
using System;

using System.Drawing;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using Certes.Resources;

namespace Certes.Windows.Forms
{
	/// <summary>
	/// This is an upgraded embedded web browser control supporting advanced features.
	/// </summary>
	public class WebBrowserEx : Panel
    {
		/****************************************************************
		* Constants
		***************************************************************/     
		private const int CONST_DOCKPADDING_DEFAULT = 3;

		/****************************************************************
		 * ToolBar Buttons
		 ***************************************************************/   
		private ToolBarButton	 _tbbBack; 
		private ToolBarButton	 _tbbForward; 
		private ToolBarButton	 _tbbStop; 
		private ToolBarButton	 _tbbRefresh; 
		private ToolBarButton	 _tbbFullBrowser; 
		private WebBrowser		 _webBrowser;
 
		/*Resources */ 
		private	static	ResourceManager		 _rmResources = ResourceLoader.Resources;
		private	static	ResourceManager		 _rmIntlResources = ResourceLoader.IntlResources;

		/****************************************************************
		* Public instance properties
		***************************************************************/
		public string LocationURL
        {
	        get
	        {
				string sLocationURL = null;

				// Url is null until something has been loaded, so reading it throws; that and any
				// other failure yield null.
				try 
				{
					sLocationURL = _webBrowser.Url.ToString();
				} 
				catch (Exception /*ex*/) 
				{ 
					sLocationURL = null;
				}
				return sLocationURL;
	        }
        }

		/****************************************************************
		* Properties 
		***************************************************************/
		public WebBrowser Browser
        {
	        get
	        {
		        return _webBrowser;
	        }
        }
		
		public string Cookies
        {
	        get
	        {
				string sCookies = null;
				// Document is null before a page exists; the resulting exception is swallowed and
				// null returned.
				try 
				{
					HtmlDocument ieDoc = _webBrowser.Document;
					sCookies = ieDoc.Cookie;
				} 
				catch 
				{ 
					sCookies = null;
				}
				return sCookies;
	        }
        }
		
		/****************************************************************
		 * Private member variables
		 ***************************************************************/   
		private ToolBarEx		_toolBar 				= new ToolBarEx();
		/// <summary>
		/// Shared by the address bar and the load handlers: typed addresses are read from it and
		/// the loaded page's address is written back into it.
		/// </summary>
		private TextBox			_txtLocation			= new TextBox();
		private PictureBox		_picGo				= new PictureBox();
		/// <summary>
		/// Shows a static image while idle and an animated one during a load; the handlers update
		/// it always, but it is only placed on screen together with the toolbar.
		/// </summary>
		private PictureBox		_picWorking			= new PictureBox();
		private bool 		    _webBrowserHidden 	= true;

		/// <summary>
		/// WebBrowserEx control constructor.
		/// </summary>
		/// <param name="showToolBar">Show toolbar.</param>
		/// <param name="showAddressBar">Show address bar (URL).</param>
		public WebBrowserEx(bool showToolBar, bool showAddressBar)
		{
			InitializeUI(showToolBar, showAddressBar);
		}

		/// <summary>
		/// Initializes WebBrowser UI 
		/// </summary>
		/// <param name="showToolBar">Show toolbar.</param>
		/// <param name="showAddressBar">Show address bar.</param>
		public void InitializeUI(bool showToolBar, bool showAddressBar) 
		{
			// Create embedded web browser.
			InitializeBrowserUI();

			if (showToolBar) 
			{
				InitializeToolBarUI();
			}

			if (showAddressBar) 
			{
				InitializeAddressBarUI();
			}
		}

		/// <summary>
		/// Initializes tool bar UI.
		/// </summary>
		private void InitializeToolBarUI() 
		{
			// Create toolbar buttons
			_tbbBack 		= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("WebBrowser.ToolBar.BackToolTip"));
			_tbbForward 	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("WebBrowser.ToolBar.ForwardToolTip"));
			_tbbRefresh 	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("WebBrowser.ToolBar.RefreshToolTip"));
			_tbbStop 		= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("WebBrowser.ToolBar.StopToolTip"));
			// Only this button carries a visible caption as well as a tooltip; the others show
			// their image alone.
			_tbbFullBrowser = ToolBarEx.CreateNewToolBarButton(_rmIntlResources.GetString("WebBrowser.ToolBar.FullBrowser"), _rmIntlResources.GetString("WebBrowser.ToolBar.FullBrowserToolTip"));
			
			_toolBar.Divider = false;
			_toolBar.Dock = DockStyle.Fill;

			// Attach bitmap to respective tool bar buttons so that 
			// pressing buttons will automatically display appropriate effects
			_toolBar.AddToolBarButton(
				_tbbBack, 
				(Bitmap)_rmResources.GetObject("Back16"), 
				Color.Black, 
				_rmResources.GetString("WebBrowser.ToolBar.Back.Id"),
				2 
			);
			_toolBar.AddToolBarButton(
				_tbbForward, 
				(Bitmap)_rmResources.GetObject("Forward16"), 
				Color.Black, 
				_rmResources.GetString("WebBrowser.ToolBar.Forward.Id"),
				4 
			);
			_toolBar.AddToolBarButton(
				_tbbRefresh, 
				(Bitmap)_rmResources.GetObject("Refresh16"), 
				Color.Black, 
				_rmResources.GetString("WebBrowser.ToolBar.Refresh.Id"),
				8 
			);
			_toolBar.AddToolBarButton(
				_tbbStop, 
				(Bitmap)_rmResources.GetObject("Stop16"), 
				Color.Black, 
				_rmResources.GetString("WebBrowser.ToolBar.Stop.Id"),
				6 
			);
			_toolBar.AddToolBarButton(
				_tbbFullBrowser, 
				(Bitmap)_rmResources.GetObject("FullBrowser16"), 
				Color.Black, 
				_rmResources.GetString("WebBrowser.ToolBar.FullBrowser.Id"),
				10 
				);

			// Docked right within the toolbar panel at 49 by 23 pixels, so the toolbar fills the
			// space to its left.
			_picWorking.Dock 	= DockStyle.Right;
			_picWorking.Size 	= new Size(49, 23);
			_picWorking.Image	= (Bitmap)_rmResources.GetObject("auctionHammer24");

			Panel panToolBar	= new Panel();
			panToolBar.Dock 	= DockStyle.Top;
			// The height Mono's tool bar gives itself, as in RichTextBoxEx.
			panToolBar.Height 	 = 26;

			// All toolbar buttons share one handler, which identifies the clicked button by
			// comparing it with the fields above.
			_toolBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar_ButtonClicked);

			panToolBar.Controls.AddRange(new Control[] { _toolBar, _picWorking });

			this.Controls.Add(panToolBar);

		}

		/// <summary>
		/// Initializes address bar UI
		/// </summary>
		private void InitializeAddressBarUI() 
		{

			_picGo.Dock 	= DockStyle.Right;
			_picGo.Size = new Size(20, 20);
			_picGo.Cursor = Cursors.Hand;
			_picGo.Image	= (Bitmap)_rmResources.GetObject("Go20");

			Label labLocation	= new Label();
			labLocation.Text 		= _rmIntlResources.GetString("WebBrowser.ToolBar.Location");
			labLocation.Dock 	= DockStyle.Left;
			labLocation.TextAlign 	= ContentAlignment.MiddleLeft;
			
			// AutoSize is on just long enough to measure the caption, then off so the width stays
			// fixed and the height can match the Go image.
			labLocation.AutoSize 	= true;
			int iWidth 		= labLocation.Width;
			labLocation.AutoSize	= false;
			labLocation.Width = iWidth;
			labLocation.Height	= _picGo.Height;

			_txtLocation.Dock 	= DockStyle.Top;

			Panel panLocation	= new Panel();
			panLocation.Dock 	= DockStyle.Top;
			panLocation.DockPadding.All = CONST_DOCKPADDING_DEFAULT;
			// The Go image height plus padding on both sides: 20 + 3 * 2 = 26 pixels.
			panLocation.Height	= _picGo.Height + (CONST_DOCKPADDING_DEFAULT * 2);

			_txtLocation.KeyUp	+= new KeyEventHandler(Location_KeyUp);
			_picGo.Click += new EventHandler(PicGo_Click); 

			// Within this panel the Go image docks right, the label left, and the text box takes
			// the top of the space between them.
			panLocation.Controls.AddRange(new Control[] {_txtLocation, labLocation, _picGo});
			this.Controls.Add(panLocation);
		}

		/// <summary>
		/// Initializes the web browser UI.
		/// </summary>
		private void InitializeBrowserUI() 
		{
			_webBrowser 			= new WebBrowser();
			// Hooked before any navigation so that the very first load already drives the cursor
			// and the animation.
			_webBrowser.DocumentCompleted 	+= new WebBrowserDocumentCompletedEventHandler(WebBrowser_DocumentComplete);
			_webBrowser.Navigating		+= new WebBrowserNavigatingEventHandler(WebBrowser_BeforeNavigate);
			_webBrowser.Navigated		+= new WebBrowserNavigatedEventHandler(WebBrowser_AfterNavigate);
			_webBrowser.Dock = DockStyle.Fill;

			Panel panBrowser		= new Panel();
			panBrowser.Dock = DockStyle.Fill;
			panBrowser.Controls.AddRange(new Control[] {_webBrowser});
			this.Controls.Add(panBrowser);
		}

		/// <summary>
		/// Location field KeyUp event handler.  When a user presses enter key in the URL field,
		/// browser will automatically navigates to that URL.
		/// </summary>
		private void Location_KeyUp(object sender, KeyEventArgs e) 
		{
			// Blank or whitespace-only input is ignored; otherwise the trimmed text is passed to
			// Navigate as the address.
			if (e.KeyCode.Equals(Keys.Return) && _txtLocation.Text.Trim().Length > 0) 
			{
				Navigate(_txtLocation.Text.Trim());
			}
		}

		/// <summary>
		/// PicGo click event handler.  If a user clicks on the Go Image, 
		/// browser will automatically navigates to that URL.
		/// </summary>
		private void PicGo_Click(object sender, System.EventArgs e) 
		{
			// Same rule as the Enter key in the address field.
			if (_txtLocation.Text.Trim().Length > 0) 
			{
				Navigate(_txtLocation.Text.Trim());
			}       
		}

		/// <summary>
		/// ToolBar click event handler to handle all events associated with the toolbar.
		/// </summary>
		private void ToolBar_ButtonClicked(object sender, ToolBarButtonClickEventArgs e) 
		{
			ToolBarButton tbb = e.Button;
			// Exceptions from any navigation call are discarded, so a failed button click has no
			// visible effect.
			try 
			{
				if (tbb.Equals(_tbbBack)) 
				{
					_webBrowser.GoBack();
				} 
				else if (tbb.Equals(_tbbForward)) 
				{
					_webBrowser.GoForward();
				} 
				else if (tbb.Equals(_tbbFullBrowser)) 
				{
					try
					{
						// Hands the page's address to the shell, which opens it in the system's
						// default browser; any failure, including no page loaded yet, is ignored.
						Process.Start(_webBrowser.Url.ToString());
					}
					catch
					{
					}
				}
				else if (tbb.Equals(_tbbRefresh)) 
				{
					_webBrowser.Refresh();
				}
				else if (tbb.Equals(_tbbStop)) 
				{
					_webBrowser.Stop();
				}
			} 
			catch (Exception /*ex*/) 
			{
			}
		}

		/// <summary>
		/// This shoudl be called whenever document has been completely loaded.
		/// </summary>
		public void WebBrowser_DocumentComplete(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) 
		{
			// DocumentCompleted can fire once per frame of a page; checking ReadyState limits the
			// reset to when the whole document is done.
			if (_webBrowser.ReadyState == WebBrowserReadyState.Complete) 
			{
				this.Cursor = Cursors.Default;
				// Replaces whatever the user typed in the address field with the address actually
				// loaded.
				_txtLocation.Text 		= _webBrowser.Url.ToString();

				// Change Animation PictureBox manually 
				_picWorking.Image		= (Bitmap)_rmResources.GetObject("auctionHammer24");			
				_picWorking.Invalidate();
			}
		}

		/// <summary>
		/// This event should be called before automatically navigating to a new document.
		/// </summary>
		public void WebBrowser_BeforeNavigate(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e) 
		{
			// Counterpart of the document-complete handler: wait cursor and animated image here,
			// default cursor and static image there.
			this.Cursor = Cursors.WaitCursor;

			// Change Animation PictureBox manually 
			_picWorking.Image		= (Bitmap)_rmResources.GetObject("auctionHammerAnimate24");
			_picWorking.Invalidate();
		}

		/// <summary>
		/// This event should be called after navigating to a new document.
		/// </summary>
		public void WebBrowser_AfterNavigate(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e) 
		{
			// Runs once the browser has moved to the new address, so Url is the new page's.
			_txtLocation.Text = _webBrowser.Url.ToString();
		}

		/// <summary>
		/// Method to navigate to specified URL.
		/// </summary>
		/// <param name="data">PostData if navigating involves posting data to the server.</param>
		public void Navigate(params object[] data) 
		{
			try 
			{
				// Only a string in the first position is used as the address; no arguments or a
				// non-string first argument load about:blank, and further arguments are ignored.
				string sURL			= (data.Length > 0 && (data[0] is String)) ? (string)(data[0]) : "about:blank";
				// The Navigated and DocumentCompleted handlers copy the new address into the
				// address field.
				_webBrowser.Navigate(sURL);
			} 
			catch (Exception /*ex*/) 
			{
			}
		}
    }
}
