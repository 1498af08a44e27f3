/*
 * Converts between compact vCard date text and DateTime: ConvertDateTime reads "yyyyMMdd" or
 * "yyyyMMddTHHmmss" and shifts a value ending in Z to local time, while ConvertToUTCString writes
 * a local time as UTC "yyyyMMddTHHmmssZ".
 */
using System;
using System.Text;

namespace VCardTools
{
	/// <summary>
	/// Date helpers for vCard values.
	/// </summary>
	public class VCardHelper
	{
		public VCardHelper()
		{
		}

		#region Date Helper

		/// <summary>
		/// Convert a string containing a date and time to a date.
		/// 
		/// </summary>
		/// <param name="date"></param>
		/// <returns></returns>
		public static DateTime ConvertDateTime(	string	date)
		{
			DateTime lastModification;


			// Input that is null, empty or shorter than eight characters returns DateTime.MinValue
			// instead of throwing.
			if(	(date==null)	||
				(date=="")		||
				(date.Length<8)		)
			{
				return DateTime.MinValue;
			}

			if(date.Length==8)
			{
				lastModification=new DateTime(	Convert.ToInt32(date.Substring(0,4)),
												Convert.ToInt32(date.Substring(4,2)),
												Convert.ToInt32(date.Substring(6)	)
									);
			}
			else
			{
				// Index 8 holds the separator, so hours, minutes and seconds are read from indices
				// 9, 11 and 13; "T093000" after the date gives 09:30:00.
				lastModification=new DateTime(	Convert.ToInt32(date.Substring(0,4)),
												Convert.ToInt32(date.Substring(4,2)),
												Convert.ToInt32(date.Substring(6,2)),
												Convert.ToInt32(date.Substring(9,2)),
												Convert.ToInt32(date.Substring(11,2)),
												Convert.ToInt32(date.Substring(13,2))	);
			}

			// A trailing Z in either case marks the value as UTC.
			if(date.ToUpper().EndsWith("Z"))
				return TimeZone.CurrentTimeZone.ToLocalTime(lastModification);

			return lastModification;
		}

		public static string ConvertToUTCString(	DateTime until)
		{
			// The value is converted first so that the appended Z is correct.
			DateTime d=TimeZone.CurrentTimeZone.ToUniversalTime(until);
			StringBuilder sb=new StringBuilder();
			sb.Append(d.ToString("yyyy"));
			sb.Append(d.ToString("MM"));
			sb.Append(d.ToString("dd"));
			sb.Append("T");
			sb.Append(d.ToString("HH"));	// 00-23
			sb.Append(d.ToString("mm"));
			sb.Append(d.ToString("ss"));
			sb.Append("Z");
			return sb.ToString();
		}
		#endregion Date Helper
	}
}
