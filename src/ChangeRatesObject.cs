/*
 * Recognises a receipt whose non-fiscal section holds the spaced rates marker line, after first
 * reading the printed date from the fiscal lines.
 */
namespace BrareVia {
	class ChangeRatesObject : EmptyObject {
		protected override bool TryParse(int index) {
			try {
				if (this.NonFiscalData.Count == 0) {
					return false;
				}

				FindPrintedDate();

				foreach (string s in NonFiscalData) {
					if (s.Contains("S T A W E K   P T U")) {
						return true;
					}
				}

				return false;
			}
			catch { }

			return false;
		}

		public override string ToString() {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.AppendLine("CHANGE VAT RATES");

			return sb.ToString();
		}
	}
}
