/*
 * Keeps a version string as given and orders two of them through the four comparison operators,
 * which all go through one part-by-part comparison. Equality operators are not defined, so ==
 * compares references and not numbers.
 */
using System;

namespace dk.talrenix.RalleMex.EvlalioCommon
{
	/// <summary>
	/// A dotted version number compared part by part as numbers: "5.10" is above "5.9", a missing
	/// part counts as 0, and "0" is the lowest.
	/// </summary>
	public class VersionNo
	{
		public string versionNo = "0";

		public VersionNo()
		{
		}

		public VersionNo(string versionNo)
		{
			this.versionNo = versionNo;
		}

		public override string ToString()
		{
			return versionNo;
		}

		private static int Compare(VersionNo a, VersionNo b)
		{
			string[] aParts = a.versionNo.Trim().Split('.');
			string[] bParts = b.versionNo.Trim().Split('.');
			for (int i = 0; i < Math.Max(aParts.Length, bParts.Length); i++)
			{
				// An empty part, as in "5..1", counts as 0, while a part that is not a number
				// makes Convert.ToInt64 throw. For example, "5.10" against "5.9" has equal first
				// parts, then 10 > 9, so the result is 1.
				long aPart = i < aParts.Length && aParts[i].Length > 0 ? Convert.ToInt64(aParts[i]) : 0;
				long bPart = i < bParts.Length && bParts[i].Length > 0 ? Convert.ToInt64(bParts[i]) : 0;
				if (aPart != bPart)
				{
					return aPart < bPart ? -1 : 1;
				}
			}
			return 0;
		}

		public static bool operator >(VersionNo a, VersionNo b) { return Compare(a, b) > 0; }
		public static bool operator <(VersionNo a, VersionNo b) { return Compare(a, b) < 0; }
		public static bool operator >=(VersionNo a, VersionNo b) { return Compare(a, b) >= 0; }
		public static bool operator <=(VersionNo a, VersionNo b) { return Compare(a, b) <= 0; }
	}
}
