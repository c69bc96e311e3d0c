/*
 * Orders two boxed values by time, converting both with Convert.ToDateTime; strings are parsed in
 * the current culture.
 */
using System;
using System.Collections;

namespace Certes.Util
{
	/// <summary>
	/// Summary description for DateTimeComparer.
	/// </summary>
	public class DateTimeComparer : IComparer
	{
		#region Constructor(s)
		
		public DateTimeComparer()
		{
		}

		#endregion
		
		#region IComparer Members

		public int Compare(object a, object b)
		{
			try
			{
				DateTime d = Convert.ToDateTime(a);
				DateTime d2 = Convert.ToDateTime(b);

				return d.CompareTo(d2);
			} 
			catch(Exception e) 
			{
				// Null converts to DateTime.MinValue and sorts first; other values that cannot be
				// converted are rethrown as ArgumentException.
				throw new ArgumentException(e.Message, e);
			}
		}
		#endregion
	}
}
