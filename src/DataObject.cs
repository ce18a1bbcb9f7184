/*
 * Turns the text lines of one printed receipt into a parsed record. Parse sorts the lines into
 * fiscal and non-fiscal lists, and ParseHeader reads the tax number, date, ID and optional type
 * lines. The header lines are then dropped, and the subclass TryParse reads the rest from index
 * zero.
 */
namespace BrareVia {
	abstract class DataObject {
		public int ID = 0;

		public System.DateTime Date;

		public string Type = "";

		public string SubType = "";

		public string NIP = "";

		public System.Collections.Generic.List<string> Data = new System.Collections.Generic.List<string>();

		public System.Collections.Generic.List<string> NonFiscalData = new System.Collections.Generic.List<string>();

		public System.Collections.Generic.List<string> RawData = new System.Collections.Generic.List<string>();
		protected abstract bool TryParse(int index);

		/// <summary>
		/// Scales by 1000, so "12.345" gives 12000 + 345 = 12345 and "-1.250" gives -1000 - 250 =
		/// -1250.
		/// </summary>
		public static int GetQuantity(string s) {
			string[] l = s.Split(new char[] { '.' });

			int i = int.Parse(l[0]) * 1000;

			if (l.Length > 1) {
				i += s.StartsWith("-") ? -int.Parse(l[1]) : int.Parse(l[1]);
			}
			return i;
		}

		/// <summary>
		/// Works like GetQuantity but scales by 100, so "-3.25" gives -300 - 25 = -325.
		/// </summary>
		public static int GetAmount(string s) {
			string[] l = s.Split(new char[] { '.' });

			int i = int.Parse(l[0]) * 100;

			if (l.Length > 1) {
				i += s.StartsWith("-") ? -int.Parse(l[1]) : int.Parse(l[1]);
			}
			return i;
		}

		/// <summary>
		/// Reverses GetQuantity for non-negative values, so 12345 gives "12.345".
		/// </summary>
		public static string GetQuantity(int i) {
			return (i / 1000).ToString() + "." + (i % 1000).ToString("D3");
		}

		/// <summary>
		/// Reverses GetAmount for non-negative values, so 1234 gives "12.34".
		/// </summary>
		public static string GetString(int i) {
			return (i / 100).ToString() + "." + (i % 100).ToString("D2");
		}
		/// <summary>
		/// Matches a line that starts with '#' and two digits and ends in a digit, and reads its
		/// last two space-separated tokens as the date and time. It then removes that line and the
		/// one after it, and only the first line that parses is used.
		/// </summary>
		protected void FindPrintedDate() {
			for (int i = 0; i < Data.Count; i++) {
				string s = this.Data[i];
				if (s.StartsWith("#") && char.IsDigit(s[1]) && char.IsDigit(s[2]) && char.IsDigit(s[s.Length - 1])) {
					try {
						var split = s.Split(new char[] { ' ' });
						this.Date = System.DateTime.ParseExact(split[split.Length - 2] + " " + split[split.Length - 1], "dd-MM-yyyy HH:mm", null);

						this.Data.RemoveAt(i);
						this.Data.RemoveAt(i);

						break;
					}
					catch (System.Exception) {
						System.Console.Out.WriteLine("blah");
					}
				}
			}
		}

		// True if valid
		public bool Parse(string[] data) {
			bool inNonFiscal = false;

			foreach (string line in data) {
				this.RawData.Add(line);

				// Is this a nonfiscal line?
				if (line.Contains("# N I E F I S K A L N Y #")) {
					// The marker line both opens and closes a section, and it is kept with the
					// non-fiscal lines.
					inNonFiscal = !inNonFiscal;
					this.NonFiscalData.Add(line);
				}
				else {
					if (inNonFiscal)
						this.NonFiscalData.Add(line);
					else
						this.Data.Add(line);
				}
			}

			var index = ParseHeader();

			if (index == -1)
				return false;

			// Drops the header lines, so subclass parsers start at index zero.
			this.Data.RemoveRange(0, index);

			return TryParse(0);
		}


		/// <summary>
		/// A line is a delimiter when it starts with a space and every character after the indent
		/// is the same; an all-space line also counts.
		/// </summary>
		protected bool IsDelimiter(string line) {
			if (line[0] != ' ')
				return false;

			// Allow double spaces eg "         --------------------"

			for (int i = line.Length - line.TrimStart(' ').Length; i < line.Length - 1; i++) {
				if (line[i] != line[i + 1])
					return false;
			}

			return true;
		}

		/// <summary>
		/// Collapses runs of spaces, so "  a   b " yields ["a", "b"].
		/// </summary>
		protected string[] Split(string line) {
			line = line.Trim();

			while (line.Contains("  ")) {
				line = line.Replace("  ", " ");
			}

			return line.Split(new char[] { ' ' });
		}

		protected string GetItemLine(ref int index) {
			string line = Data[index++];

			// Might be two lines long:
			if (Data[index].StartsWith(" ") && (line[line.Length - 2] != ' ' || !char.IsLetter(line[line.Length - 1])))
				line += Data[index++];

			if (Data[index].StartsWith(" ") && (line[line.Length - 2] != ' ' || !char.IsLetter(line[line.Length - 1])))
				line += Data[index++];

			// We increase too soon, so decrease
			index--;

			return line;
		}

		protected int ParseHeader() {
			int index = 0;

			if (Data.Count < 4)
				return -1;

			// NIP: xxxxxxxxxx
			if (!Data[index].TrimStart().StartsWith("NIP: "))
				return -1;

			// Keeps the whole line, including its label.
			NIP = Data[index];

			// 26-04-2005 16:32 00000116
			// 26-04-2005 00000116
			string[] split = Split(Data[++index]);

			if (split.Length == 3) {
				Date = System.DateTime.ParseExact(split[0] + " " + split[1], "dd-MM-yyyy HH:mm", null);
				ID = int.Parse(split[2]);
			}
			else if (split.Length == 2) {
				Date = System.DateTime.ParseExact(split[0], "dd-MM-yyyy", null);
				ID = int.Parse(split[1]);
			}
			else
				return -1;

			// If it's a copy we skip over it.
			if (Data[++index].Contains("KOPIA  KONTROLNA"))
				index++;

			// Might be FV, FV KOREKTA
			if (Data[index][0] == ' ')
				this.Type = Data[index++].Trim();

			// Might be Kasa OKE
			if (Data[index][0] == ' ')
				this.SubType = Data[index++].Trim();


			// Increase to next element, so it's convienent for when the overriden parsers continue, and we want to avoid the delimiter.
			return index;
		}
	}
}
