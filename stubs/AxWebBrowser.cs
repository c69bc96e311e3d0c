/*
 * Stand-in for AxSHDocVw.AxWebBrowser, the wrapper generated from the system's web browser ActiveX
 * control, which does not exist here. It is a plain control holding the members that Form1 sets:
 * placement and size, Enabled and TabIndex come from Control, the saved OcxState is kept as given,
 * and BeginInit/EndInit do nothing. It draws and browses nothing.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace AxSHDocVw
{
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private AxHost.State _ocxState;

		public AxHost.State OcxState
		{
			get
			{
				return _ocxState;
			}
			set
			{
				_ocxState = value;
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}
}
