/*
 * Remembers a form's normal-state bounds and window state under a per-user registry key and
 * applies them again when the form loads. Assigning Window attaches Resize, Move, Load and Closing
 * handlers. Resize and Move record bounds only while the form is in the Normal state, so
 * maximizing never overwrites the remembered size. Closing writes the values and Load reads them
 * back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace Certes.Windows.Forms
{
	/// <summary>
	/// Saves a form's position, size and state in the registry and restores them on load.
	/// </summary>
	public class PersistWindowState : Component
	{
		private Form m_frmForm;
		private string m_strRegPath;
		private int m_intNormalLeft, m_intNormalTop;
		private int m_intNormalWidth, m_intNormalHeight;
		private FormWindowState m_fwsState;
		private bool m_bAllowSaveMinimized;

		public PersistWindowState(Form Window, string RegPath) {
			this.Window = Window;
			this.RegistryPath = RegPath;
		}

		public Form Window {
			get {
				return m_frmForm;
			}
			set {
				m_frmForm = value;
				m_frmForm.Closing += new CancelEventHandler(this.OnClosing);
				m_frmForm.Resize += new EventHandler(this.OnResize);
				m_frmForm.Move += new EventHandler(this.OnMove);
				m_frmForm.Load += new EventHandler(this.OnLoad);
				// Seeds the remembered size from the form's current size, so a form that is never
				// resized still saves a real width and height.
				m_intNormalWidth = m_frmForm.Width;
				m_intNormalHeight = m_frmForm.Height;
			}
		}

		public string RegistryPath {
			get {
				return m_strRegPath;
			}
			set {
				m_strRegPath = value;
			}
		}

		public bool AllowSaveMinimized {
			set {
				m_bAllowSaveMinimized = value;
			}
		}

		private void OnResize(object sender, System.EventArgs e) {
			if (m_frmForm.WindowState == FormWindowState.Normal) {
				m_intNormalWidth = m_frmForm.Width;
				m_intNormalHeight = m_frmForm.Height;
			}
		}

		private void OnMove(object sender, System.EventArgs e) {
			if (m_frmForm.WindowState == FormWindowState.Normal) {
				m_intNormalLeft = m_frmForm.Left;
				m_intNormalTop = m_frmForm.Top;
			}
			// The window state is captured on every Move, whatever the state; Closing saves the
			// last value captured.
			m_fwsState = m_frmForm.WindowState;
		}

		private void OnClosing(object sender, CancelEventArgs e) {
			RegistryKey Key = Registry.CurrentUser.CreateSubKey(m_strRegPath);
			Key.SetValue("Left", m_intNormalLeft);
			Key.SetValue("Top", m_intNormalTop);
			Key.SetValue("Width", m_intNormalWidth);
			Key.SetValue("Height", m_intNormalHeight);

			// Unless AllowSaveMinimized was set to true, a minimized state is saved as Normal so
			// the form does not reopen minimized.
			if (!m_bAllowSaveMinimized && m_fwsState == FormWindowState.Minimized) {
				m_fwsState = FormWindowState.Normal;
			}
			Key.SetValue("WindowState", (int) m_fwsState);
			Key.Close();
		}

		private void OnLoad(object sender, System.EventArgs e) {
			RegistryKey Key = Registry.CurrentUser.OpenSubKey(m_strRegPath);

			if (Key != null) {
				// Each value falls back to the form's current one when it is missing, and the
				// (int) casts expect the integers OnClosing writes; with no key at all the form
				// keeps its own placement.
				int x = (int) Key.GetValue("Left", m_frmForm.Left);
				int y = (int) Key.GetValue("Top", m_frmForm.Top);
				int Width = (int) Key.GetValue("Width", m_frmForm.Width);
				int Height = (int) Key.GetValue("Height", m_frmForm.Height);
				FormWindowState WindowState = (FormWindowState) Key.GetValue("WindowState", (int) m_frmForm.WindowState);
				Key.Close();

				m_frmForm.Location = new Point(x, y);
				m_frmForm.Size = new Size(Width, Height);
				m_frmForm.WindowState = WindowState;
			}
		}
	}
}
