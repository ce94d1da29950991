/*
 * Holds an editable label that defaults to a string-table entry, and builds a description text
 * from fixed string-table pieces with the current label placed after the tenth piece.
 */
using System.Text;

namespace App.Choices
{
	internal class SampleInfo
	{
		private string label = Text.StringTable.GetString383();

		public string GetLabel()
		{
			return this.label;
		}

		/// <summary>
		/// Accepts any value, including null or empty, with no checks.
		/// </summary>
		public void SetLabel(string value)
		{
			this.label = value;
		}

		/// <summary>
		/// Reads the label through GetLabel on each call, so the text reflects the latest SetLabel.
		/// A null label appends nothing.
		/// </summary>
		public string BuildDescription()
		{
			StringBuilder text = new StringBuilder();
			text.Append(Text.StringTable.GetString361());
			text.Append(Text.StringTable.GetString362());
			text.Append(Text.StringTable.GetString363());
			text.Append(Text.StringTable.GetString364());
			text.Append(Text.StringTable.GetString365());
			text.Append(Text.StringTable.GetString366());
			text.Append(Text.StringTable.GetString367());
			text.Append(Text.StringTable.GetString368());
			text.Append(Text.StringTable.GetString369());
			text.Append(Text.StringTable.GetString370());
			text.Append(this.GetLabel());
			text.Append(Text.StringTable.GetString371());
			text.Append(Text.StringTable.GetString372());
			text.Append(Text.StringTable.GetString373());
			text.Append(Text.StringTable.GetString374());
			text.Append(Text.StringTable.GetString375());
			text.Append(Text.StringTable.GetString376());
			text.Append(Text.StringTable.GetString377());
			text.Append(Text.StringTable.GetString378());
			text.Append(Text.StringTable.GetString379());
			text.Append(Text.StringTable.GetString380());
			text.Append(Text.StringTable.GetString381());
			text.Append(Text.StringTable.GetString382());
			return text.ToString();
		}
	}
}
