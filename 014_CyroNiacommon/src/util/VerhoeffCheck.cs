namespace CyroNia.common.util
{
	/// <summary>
	/// Verhoeff check digit (dihedral group D5), which catches every single-digit error and every
	/// swap of adjacent digits.
	/// </summary>
	public class VerhoeffCheck
	{
		private static readonly int[,] d = {
			{0, 1, 2, 3, 4, 5, 6, 7, 8, 9},
			{1, 2, 3, 4, 0, 6, 7, 8, 9, 5},
			{2, 3, 4, 0, 1, 7, 8, 9, 5, 6},
			{3, 4, 0, 1, 2, 8, 9, 5, 6, 7},
			{4, 0, 1, 2, 3, 9, 5, 6, 7, 8},
			{5, 9, 8, 7, 6, 0, 4, 3, 2, 1},
			{6, 5, 9, 8, 7, 1, 0, 4, 3, 2},
			{7, 6, 5, 9, 8, 2, 1, 0, 4, 3},
			{8, 7, 6, 5, 9, 3, 2, 1, 0, 4},
			{9, 8, 7, 6, 5, 4, 3, 2, 1, 0}
		};

		private static readonly int[,] p = {
			{0, 1, 2, 3, 4, 5, 6, 7, 8, 9},
			{1, 5, 7, 6, 2, 8, 3, 0, 9, 4},
			{5, 8, 0, 3, 7, 9, 6, 1, 4, 2},
			{8, 9, 1, 6, 0, 4, 3, 5, 2, 7},
			{9, 4, 5, 3, 1, 2, 8, 7, 6, 0},
			{4, 2, 8, 6, 5, 7, 3, 9, 0, 1},
			{2, 7, 9, 3, 8, 0, 6, 4, 1, 5},
			{7, 0, 4, 6, 9, 1, 3, 2, 5, 8}
		};

		private static readonly int[] inv = {0, 4, 3, 2, 1, 5, 6, 7, 8, 9};

		/// <summary>
		/// True when the last digit is the Verhoeff check digit of the digits before it; false for
		/// empty or non-numeric input.
		/// </summary>
		public static bool isValid(string num)
		{
			int c = checksum(num, 0);
			return c == 0;
		}

		/// <summary>
		/// Returns the digits followed by their Verhoeff check digit, e.g. "236" gives "2363".
		/// </summary>
		public static string appendCheckDigit(string num)
		{
			int c = checksum(num, 1);
			if (c < 0)
			{
				throw new System.ArgumentException("not numeric: " + num);
			}
			return num + inv[c];
		}

		/// <summary>
		/// Runs the digits from the right, starting at position offset; -1 for bad input.
		/// </summary>
		private static int checksum(string num, int offset)
		{
			if (string.IsNullOrEmpty(num))
			{
				return -1;
			}
			int c = 0;
			for (int i = 0; i < num.Length; i++)
			{
				char ch = num[num.Length - 1 - i];
				if (ch < '0' || ch > '9')
				{
					return -1;
				}
				c = d[c, p[(i + offset) % 8, ch - '0']];
			}
			return c;
		}
	}
}
