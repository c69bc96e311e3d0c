/*
 * Identifies the running Windows version once, in the constructor, from Environment.OSVersion. It
 * stores the four version numbers, a category and a display name read from the shared
 * international resources. The Is* properties, OS and GetVersionInfo only read this stored state.
 * Any exception during detection is swallowed, which leaves the fields as they were when it was
 * thrown.
 */
using System;
using System.Resources;
using Certes.Resources;

namespace Certes.Util
{
	public enum OperatingSystemType
	{
		/// <summary>
		/// First member, value 0; the field initializer also gives it, and it marks a version that
		/// no rule below matches.
		/// </summary>
		UNININTIALEZED,
		Win95,
		Win98,
		WinME,
		WinNT,
		Win2K,
		WinXP,
		Win32s,
		Win2003
	}

	/// <summary>
	/// Summary description for OperatingSystemEx.
	/// </summary>
	public class OperatingSystemEx
	{
		public bool IsWinNT
		{
			get
			{ 
				return _type == OperatingSystemType.WinNT;
			}
		}
		
		public bool IsWin2003
		{
			get
			{ 
				return _type == OperatingSystemType.Win2003;
			}
		}

		public bool IsWin2K
		{
			get
			{ 
				return _type == OperatingSystemType.Win2K;
			}
		}

		public bool IsWin95
		{
			get
			{ 
				return _type == OperatingSystemType.Win95;
			}
		}

		public bool IsWin98
		{
			get
			{ 
				return _type == OperatingSystemType.Win98;
			}
		}

		public bool IsWinME
		{
			get
			{ 
				return _type == OperatingSystemType.WinME;
			}
		}

		public bool IsWinXP
		{
			get
			{ 
				return _type == OperatingSystemType.WinXP;
			}
		}
		
		/// <summary>
		/// True for the three versions detected on the Win32Windows platform.
		/// </summary>
		public bool IsWin9x
		{
			get
			{ 
				return (_type == OperatingSystemType.Win95) 
					||(_type == OperatingSystemType.Win98) 
					||(_type == OperatingSystemType.WinME);
			}
		}

		public string OS
		{
			get { return _os; }
		}

		#region Constructor
		
		public OperatingSystemEx()
		{
			InitializeOSInformation();
		}
		#endregion
		
		/// <returns></returns>
		public Version GetVersionInfo()
		{
			// Arguments go in the order major, minor, build, revision, which Version's constructor
			// expects; the fields are declared in a different order.
			return new Version(_majorVer, _minorVersion, _buildNumber, _revision);
		}

		protected void InitializeOSInformation()
		{
			try
			{
				_type = OperatingSystemType.UNININTIALEZED;

				OperatingSystem os = Environment.OSVersion;
				
				// The Version for this object, strangely, does not contain platform id info.
				Version v = os.Version;

				_majorVer = v.Major;
				_minorVersion = v.Minor;
				_revision = v.Revision;
				_buildNumber = v.Build;
			
				// NT major 5 is split by minor: 0 gives Win2K, 1 gives WinXP, and 2 or above gives
				// Win2003. NT with major 6 or higher matches no branch and keeps the first enum
				// member.
				if (os.Platform == PlatformID.Win32NT && v.Major == 5)
				{
					if (v.Minor > 1)
					{
						_type = OperatingSystemType.Win2003;
					}
					else if (v.Minor > 0)
					{
						_type = OperatingSystemType.WinXP;
					}
					else
					{
						_type = OperatingSystemType.Win2K;
					}
				}
				else if (os.Platform == PlatformID.Win32NT && v.Major <= 4)
				{
					_type = OperatingSystemType.WinNT;
				}
				else if (os.Platform == PlatformID.Win32Windows)
				{
					// On Win32Windows, minor 0 or a major below 4 means Win95, minor 1 to 89 means
					// Win98, and 90 or more means WinME; 4.10 gives Win98 and 4.90 gives WinME.
					if (v.Major >= 4 && v.Minor > 0)
					{
						if (v.Minor < 90)
							_type = OperatingSystemType.Win98;
						else
							_type = OperatingSystemType.WinME;
					}
					else
					{
						_type = OperatingSystemType.Win95;
					}
				}
				else if (os.Platform == PlatformID.Win32S)
				{
					_type = OperatingSystemType.Win32s;
				}

				// Each category maps to one resource key; the WinNT category uses the "WinNT4"
				// key, and the default covers any version left undetected.
				switch (_type)
				{
					case OperatingSystemType.Win2K:
						_os = _rmIntlResources.GetString("OperatingSystem.Win2K");
						break;
					case OperatingSystemType.Win95:
						_os = _rmIntlResources.GetString("OperatingSystem.Win95");
						break;
					case OperatingSystemType.Win98:
						_os = _rmIntlResources.GetString("OperatingSystem.Win98");
						break;
					case OperatingSystemType.WinME:
						_os = _rmIntlResources.GetString("OperatingSystem.WinME");
						break;
					case OperatingSystemType.WinNT:
						_os = _rmIntlResources.GetString("OperatingSystem.WinNT4");
						break;
					case OperatingSystemType.WinXP:
						_os = _rmIntlResources.GetString("OperatingSystem.WinXP");
						break;
					case OperatingSystemType.Win2003:
						_os = _rmIntlResources.GetString("OperatingSystem.Win2003");
						break;
					case OperatingSystemType.Win32s:
						_os = _rmIntlResources.GetString("OperatingSystem.Win32s");
						break;
					default:
						_os = _rmIntlResources.GetString("OperatingSystem.UNINITIALIZED");
						break;
				}
			}
			catch(Exception)
			{
				// Could not initialize the OSEx object
			}
		}

		#region Instance variables
		
		private int _majorVer = 0;
		private int _minorVersion = 0;
		private int _revision = 0;
		private int _buildNumber = 0;
		private string _os;
		private OperatingSystemType _type = new OperatingSystemType();
		/// <summary>
		/// Static, so all instances share one resource manager, taken from ResourceLoader when the
		/// class is first used.
		/// </summary>
		static ResourceManager _rmIntlResources = ResourceLoader.IntlResources;

		#endregion
	}
}
