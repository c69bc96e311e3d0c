using System;
using System.Collections;

namespace Certes.Util
{
	/// <summary>
	/// Summary description for DoubleComparer.
	/// </summary>
	public class DoubleComparer : IComparer
	{
		#region Constructor(s)
		
		public DoubleComparer()
		{
		}

		#endregion

		#region IComparer Members

		public int Compare(object a, object b)
		{
			try
			{
				double d = Convert.ToDouble(a);
				double d2 = Convert.ToDouble(b);

				return d.CompareTo(d2);
			} 
			catch(Exception e) 
			{
				// A value that cannot be converted is rethrown as ArgumentException, with the
				// original error kept as the inner exception.
				throw new ArgumentException(e.Message, e);
			}
		}
		#endregion
	}
}
