/*
 * Wraps a RichTextBox in a Panel and adds an optional formatting toolbar and Ctrl-key shortcuts
 * that act on the current selection. The constructor builds the editor first, then the toolbar if
 * asked, then the KeyUp handler if asked. Toolbar clicks and shortcuts both send bold, italic and
 * underline through ChangeFontStyle, which rebuilds the selection font from its current style
 * flags. Alignment, bullets, indents and clipboard actions go straight to the RichTextBox
 * selection properties and methods. Every toolbar action that completes and every key release in
 * the editor sets the IsDirty flag, which callers can read and reset.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Certes.Resources;

namespace Certes.Windows.Forms
{
	/// <summary>
	/// This is a customized rich textbox control which supports various web HMTL format enhancements,
	/// + Bold, italic, underline and bulleted list.
	/// + Keyboard shortkeys (Ctrl-B, Ctrl-I, Ctrl-U, Ctrl-X, Ctrl-C, Ctrl-V)
	/// + Inline toolbar above the rich text box.
	/// </summary>
	public class RichTextBoxEx : Panel
	{
		/****************************************************************
		* Constants 
		***************************************************************/     
		private const int CONST_DOCKPADDING_DEFAULT	= 3;
		private const int CONST_INDENT_DEFAULT		= 10;
		private const int CONST_BULLET_INDENT_DEFAULT	= 7;
		private const int CONST_HANGING_INDENT_DEFAULT	= 7; //Same as CONST_BULLET_INDENT

		/****************************************************************
		* Hotkeys allowed by RichTextBoxEx
		***************************************************************/ 
		private const Keys KEY_CUT 			= Keys.X; //Ctrl-X hotkey
		private const Keys KEY_COPY 			= Keys.C; //Ctrl-C hotkey
		private const Keys KEY_PASTE 			= Keys.V; //Ctrl-V hotkey
		private const Keys KEY_BOLD 			= Keys.B; //Ctrl-B hotkey
		private const Keys KEY_ITALIC 			= Keys.I; //Ctrl-I hotkey
		private const Keys KEY_UNDERLINE 		= Keys.U; //Ctrl-U hotkey

		/****************************************************************
		 * ToolBar Buttons
		 ***************************************************************/   
		private ToolBarButton	 _tbbCut; 
		private ToolBarButton	 _tbbCopy; 
		private ToolBarButton    _tbbPaste; 
		private ToolBarButton	 _tbbBold; 
		private ToolBarButton	 _tbbItalic; 
		private ToolBarButton	 _tbbUnderline; 
		private ToolBarButton	 _tbbBulletList; 
		private ToolBarButton	 _tbbIndentIncrease; 
		private ToolBarButton	 _tbbIndentDecrease; 
		private ToolBarButton	 _tbbAlignLeft; 
		private ToolBarButton	 _tbbAlignCenter; 
		private ToolBarButton	 _tbbAlignRight; 
 
		/****************************************************************
		* Private member variables
		***************************************************************/       
		private bool		_isDirty;
		private RichTextBox	_rtxt;
		/// <summary>
		/// Step added to or taken from SelectionIndent by the indent buttons; nothing range-checks
		/// it, only the decrease result is clamped at zero.
		/// </summary>
		private int		_indentDistance		= CONST_INDENT_DEFAULT;
 
		/* Resources */ 
		private static ResourceManager _rmResources = ResourceLoader.Resources;
		/// <summary>
		/// Bitmaps and button ids come from _rmResources; only the localized tooltip texts come
		/// from this manager.
		/// </summary>
		private static ResourceManager _rmIntlResources = ResourceLoader.IntlResources;

		/****************************************************************
		* Public instance properties
		***************************************************************/ 		
		public RichTextBox TextBox
        {
	        get
	        {
		        return _rtxt;
	        }
        }

		public int IndentDistance
        {
	        get
	        {
		        return _indentDistance;
	        }
	        set
	        {
		        _indentDistance = value;
	        }
        }
 
		public bool ShowToolBar
        {
	        get
	        {
		        return _showToolBar;
	        }
	        set
	        {
		        _showToolBar = value;
	        }
        }

		public bool EnableHotKeys
        {
	        get
	        {
		        return _enableHotKeys;
	        }
	        set
	        {
		        _enableHotKeys = value;
	        }
        }

		/// <summary>
		/// Set to true by every completed toolbar action and key release and never cleared inside this
		/// class, so a caller resets it itself, for example after saving.
		/// </summary>
		public bool IsDirty
        {
	        get
	        {
		        return _isDirty;
	        }
	        set
	        {
		        _isDirty = value;
	        }
        }

		/// <summary>
		/// Public constructor
		/// </summary>
		public RichTextBoxEx() : this(true, true)
		{
		}

		/// <summary>
		/// Created with every instance but only filled with buttons and added to the control tree
		/// when the toolbar is requested.
		/// </summary>
		private ToolBarEx	_toolBar = new ToolBarEx();
		private bool		_enableHotKeys 	= true;
		private bool		_showToolBar 	= true;

		/// <summary>
		/// showToolBar decides whether InitializeToolBar runs and enableHotKeys whether the KeyUp
		/// handler is attached; both choices are made once, here.
		/// </summary>
		public RichTextBoxEx(bool showToolBar, bool enableHotKeys)
		{
			_showToolBar = showToolBar;
			_enableHotKeys = enableHotKeys;
			InitializeUI(showToolBar, enableHotKeys);
		}

		/// <summary>
		/// Initializes the user interface.
		/// </summary>
		private void InitializeUI(bool showToolBar, bool enableHotKeys) 
		{
			_rtxt 				= new RichTextBox();
			_rtxt.Dock 			= DockStyle.Fill;
			// The selection margin lets a click left of a line select the whole line; AcceptsTab
			// keeps Tab inside the editor instead of moving focus.
			_rtxt.ShowSelectionMargin	= true;
			_rtxt.AcceptsTab 		= true;
			_rtxt.AllowDrop			= true;
			_rtxt.Font 			= new Font("Verdana", 8.0f);

			// The editor's Fill panel is added before the toolbar panel; WinForms docks
			// later-added controls first, so the toolbar takes the top 26 pixels and the editor
			// fills what is left.
			Panel panel = new Panel();
			panel.Dock = DockStyle.Fill;
			panel.Controls.AddRange(new Control[] { _rtxt });
			this.Controls.Add(panel);
			if (showToolBar) 
			{
				InitializeToolBar();
			}

			if (enableHotKeys) 
			{
				// KeyUp rather than KeyDown, so the RichTextBox has already handled the keystroke
				// by the time the shortcut logic runs.
				_rtxt.KeyUp += new KeyEventHandler(RichTextBox_KeyUp);
			}
		}

		/// <summary>
		/// Initializes the tool bar UI
		/// </summary>
		private void InitializeToolBar() 
		{ 
			// Holder panel that pins the toolbar to the top at a fixed height of 26 pixels, the
			// height Mono's tool bar gives itself; at any other height the docked tool bar and the
			// panel resize each other without end.
			Panel				panToolBar		= new Panel();

			// Create toolbar buttons
			_tbbCut 			= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.CutToolTip"));
			// Buttons get no caption, only a localized tooltip; their images are attached below.
			_tbbCopy 		= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.CopyToolTip"));
			_tbbPaste 		= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.PasteToolTip"));
			_tbbBold 		= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.BoldToolTip"));
			_tbbItalic 		= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.ItalicToolTip"));
			_tbbUnderline 	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.UnderlineToolTip"));
			_tbbBulletList 	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.BulletListToolTip"));
			_tbbAlignLeft 	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.AlignLeftToolTip"));
			_tbbAlignCenter = ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.AlignCenterToolTip"));
			_tbbAlignRight 	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.AlignRightToolTip"));
			_tbbIndentIncrease	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.IndentIncreaseToolTip"));
			_tbbIndentDecrease 	= ToolBarEx.CreateNewToolBarButton(null, _rmIntlResources.GetString("ToolBar.IndentDecreaseToolTip"));

			// The order of the AddToolBarButton calls is the left-to-right order: clipboard,
			// character styles, alignment, then bullets and indents, with separators between the
			// groups.
			_toolBar.Divider = false;
			_toolBar.Dock = DockStyle.Fill;

			// Attach bitmap to respective tool bar buttons so that 
			// pressing buttons will automatically display appropriate effects
			_toolBar.AddToolBarButton(
				_tbbCut, 
				(Bitmap)_rmResources.GetObject("Cut16"), 
				Color.White,
				_rmResources.GetString("ToolBar.Cut.Id"),
				2 
				);
			_toolBar.AddToolBarButton(
				_tbbCopy, 
				(Bitmap)_rmResources.GetObject("Copy16"), 
				Color.White,
				_rmResources.GetString("ToolBar.Copy.Id"),
				4 
				);
			_toolBar.AddToolBarButton(
				_tbbPaste, 
				(Bitmap)_rmResources.GetObject("Paste16"), 
				Color.Black,
				_rmResources.GetString("ToolBar.Paste.Id"),
				6 
				);

			// Separator
			_toolBar.AddToolBarButtonSeparator(10);
			
			_toolBar.AddToolBarButton(
				_tbbBold, 
				(Bitmap)_rmResources.GetObject("Bold16"), 
				Color.White,
				_rmResources.GetString("ToolBar.Bold.Id"),
				12 
				);
			_toolBar.AddToolBarButton(
				_tbbItalic, 
				(Bitmap)_rmResources.GetObject("Italic16"), 
				Color.White,
				_rmResources.GetString("ToolBar.Italic.Id"),
				14 
				);
			_toolBar.AddToolBarButton(
				_tbbUnderline, 
				(Bitmap)_rmResources.GetObject("Underline16"), 
				Color.White,
				_rmResources.GetString("ToolBar.Underline.Id"),
				16 
				);

			// Separator
			_toolBar.AddToolBarButtonSeparator(20);

			_toolBar.AddToolBarButton(
				_tbbAlignLeft, 
				(Bitmap)_rmResources.GetObject("AlignLeft16"), 
				Color.White,
				_rmResources.GetString("ToolBar.AlignLeft.Id"),
				22
				);
			_toolBar.AddToolBarButton(
				_tbbAlignCenter, 
				(Bitmap)_rmResources.GetObject("AlignCenter16"), 
				Color.White,
				_rmResources.GetString("ToolBar.AlignCenter.Id"),
				24 
				);
			_toolBar.AddToolBarButton(
				_tbbAlignRight, 
				(Bitmap)_rmResources.GetObject("AlignRight16"), 
				Color.White,
				_rmResources.GetString("ToolBar.AlignRight.Id"),
				26 
				);

			// Separator
			_toolBar.AddToolBarButtonSeparator(30);

			_toolBar.AddToolBarButton(
				_tbbBulletList, 
				(Bitmap)_rmResources.GetObject("BulletList16"), 
				Color.White,
				_rmResources.GetString("ToolBar.BulletList.Id"),
				32 
				);

			_toolBar.AddToolBarButton(
				_tbbIndentDecrease, 
				(Bitmap)_rmResources.GetObject("IndentDecrease16"), 
				Color.White,
				_rmResources.GetString("ToolBar.IndentDecrease.Id"),
				34 
				);
			_toolBar.AddToolBarButton(
				_tbbIndentIncrease, 
				(Bitmap)_rmResources.GetObject("IndentIncrease16"), 
				Color.White,
				_rmResources.GetString("ToolBar.IndentIncrease.Id"),
				36 
				);

			panToolBar.Dock = DockStyle.Top;
			panToolBar.Height = 26;
			panToolBar.Controls.Add(_toolBar);

			this.Controls.Add(panToolBar);
			// One handler serves every button; it tells them apart by comparing the clicked button
			// with the fields assigned above.
			_toolBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar_ButtonClicked);
		
		}

		/// <summary>
		/// ToolBar click handler.  All ToolBar button click events are handled here.
		/// </summary>
		private void ToolBar_ButtonClicked(object sender, ToolBarButtonClickEventArgs e) 
		{
			ToolBarButton tbb = e.Button;
			// An exception from any formatting or clipboard call is discarded, and the content is
			// then not marked dirty.
			try 
			{
				if (tbb.Equals(_tbbBold)) 
				{
					ChangeFontStyle(FontStyle.Bold);
				} 
				else if (tbb.Equals(_tbbItalic)) 
				{
					ChangeFontStyle(FontStyle.Italic);
				} 
				else if (tbb.Equals(_tbbUnderline)) 
				{
					ChangeFontStyle(FontStyle.Underline);
				} 
				else if (tbb.Equals(_tbbAlignLeft)) 
				{
					_rtxt.SelectionAlignment = HorizontalAlignment.Left;
				} 
				else if (tbb.Equals(_tbbAlignCenter)) 
				{
					_rtxt.SelectionAlignment = HorizontalAlignment.Center;
				} 
				else if (tbb.Equals(_tbbAlignRight)) 
				{
					_rtxt.SelectionAlignment = HorizontalAlignment.Right;
				} 
				else if (tbb.Equals(_tbbCut)) 
				{
					_rtxt.Cut();
				} 
				else if (tbb.Equals(_tbbCopy)) 
				{
					_rtxt.Copy();
				} 
				else if (tbb.Equals(_tbbPaste)) 
				{
					_rtxt.Paste();
				} 
				else if (tbb.Equals(_tbbBulletList)) 
				{
					// Toggles bullets for the selected paragraphs and, on every click, resets the
					// bullet indent to 7 and the hanging indent to 14 (7 * 2).
					_rtxt.SelectionBullet		= !_rtxt.SelectionBullet;
					_rtxt.BulletIndent		= CONST_BULLET_INDENT_DEFAULT;
					_rtxt.SelectionHangingIndent	= CONST_HANGING_INDENT_DEFAULT * 2;
				} 
				else if (tbb.Equals(_tbbIndentIncrease)) 
				{
					// No upper limit is applied; each click adds IndentDistance again.
					_rtxt.SelectionIndent = _rtxt.SelectionIndent + IndentDistance;
				} 
				else if (tbb.Equals(_tbbIndentDecrease)) 
				{
					// Example with IndentDistance 10: an indent of 15 becomes 5, and an indent of
					// 5 would become -5, which is clamped to 0.
					int iIndentSize = _rtxt.SelectionIndent - IndentDistance;
					_rtxt.SelectionIndent = (iIndentSize > 0) ? iIndentSize : 0;
				}
				_isDirty = true;
			} 
			catch 
			{
			}
		}

		/// <summary>
		/// RichTextbox KeyUp event handler.  This is mainly for detecting key strokes
		/// for the enhancement of rich text formatting.
		/// </summary>
		private void RichTextBox_KeyUp(object sender, KeyEventArgs e) 
		{
			Keys iKeyCode 	= e.KeyCode;
			// Only releases with Ctrl held are examined; plain typing skips the switch but still
			// marks the content dirty below.
			if (e.Control) 
			{
				switch (iKeyCode) 
				{
				case KEY_CUT : 
				case KEY_COPY : 
				case KEY_PASTE : 
					// Don't need any special processing
					// because the default rich text box embedded handles it already.
					break;
				case KEY_BOLD : 
					ChangeFontStyle(FontStyle.Bold);
					break;
				case KEY_ITALIC : 
					// Remove Ctrl-I (Bug fix: richtextExs 000006)
					_rtxt.Undo();
					ChangeFontStyle(FontStyle.Italic);
					break;
				case KEY_UNDERLINE : 
					ChangeFontStyle(FontStyle.Underline);
					break;
				default : 
					break;
				}
			}
			// Any key release counts, including arrows and lone modifier keys.
			_isDirty = true;
		}

		/// <summary>
		/// Changes rich text box font style
		/// </summary>
		private void ChangeFontStyle(FontStyle toggleStyle) 
		{
			// A selection spanning several fonts has no SelectionFont, and is left as it is.
			if (_rtxt.SelectionFont == null)
			{
				return;
			}
			// All four current flags are read first so the rebuilt font keeps every style except
			// the one being toggled.
			bool bBold			= _rtxt.SelectionFont.Bold;
			bool bItalic		= _rtxt.SelectionFont.Italic;
			bool bStrikeout	= _rtxt.SelectionFont.Strikeout;
			bool bUnderline	= _rtxt.SelectionFont.Underline;

			// Only the requested flag flips. Example: a bold, underlined selection toggled with
			// Bold yields Underline alone.
			switch (toggleStyle) 
			{
				case FontStyle.Bold 		: bBold 		= !bBold; 		break; 
				case FontStyle.Italic		: bItalic 	= !bItalic; 	break; 
				case FontStyle.Strikeout	: bStrikeout 	= !bStrikeout; 	break;
				case FontStyle.Underline	: bUnderline 	= !bUnderline; 	break; 
				// A combined Bold|Italic request lands here and flips nothing, and any other value
				// matches no case, so the font is rebuilt with its existing style.
				case FontStyle.Bold | FontStyle.Italic 	: break;
			}
			FontStyle iNewFontStyle = FontStyle.Regular;

			if (bBold) 
			{
				iNewFontStyle	|= FontStyle.Bold;
			}
			if (bItalic) 
			{
				iNewFontStyle 	|= FontStyle.Italic;
			}
			if (bStrikeout) 
			{
				iNewFontStyle 	|= FontStyle.Strikeout;
			}		
			if (bUnderline) 
			{
				iNewFontStyle 	|= FontStyle.Underline;
			}

			// A Font cannot be changed in place, so a new one is built with the same family and
			// size and only the new style.
			_rtxt.SelectionFont = new Font(_rtxt.SelectionFont.FontFamily, _rtxt.SelectionFont.Size, iNewFontStyle);
		}

	}
}
