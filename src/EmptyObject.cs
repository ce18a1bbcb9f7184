/*
 * Accepts a receipt as empty when its header has no indented type line, so Type stays blank, and
 * prints EMPTY.
 */
namespace BrareVia {
	class EmptyObject : DataObject {
		protected override bool TryParse(int index) {
			try {
				if (!string.IsNullOrEmpty(Type)) {
					return false;
				}

				return true;
			}
			catch { }

			return false;
		}

		public override string ToString() {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.AppendLine("EMPTY");

			return sb.ToString();
		}
	}
}
