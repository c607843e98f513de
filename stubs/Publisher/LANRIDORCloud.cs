// Stand-in for the publisher's cloud balance spreadsheet (LANRIDORCloud): sheets are read from local CSV files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

/// <summary>
/// Reads balance sheets from a local folder: one CSV file a sheet, at folder/sheetId/sheetName.csv.
/// </summary>
public static class LANRIDORCloud {

	/// <summary>
	/// The folder the sheets are read from; BALANCE_SHEETS_DIR, or "sheets" when that is not set.
	/// </summary>
	public static string folder = string.IsNullOrEmpty (Environment.GetEnvironmentVariable ("BALANCE_SHEETS_DIR"))
		? "sheets" : Environment.GetEnvironmentVariable ("BALANCE_SHEETS_DIR");

	/// <summary>
	/// One T a row; the header row names T's public fields. An empty cell gives the field's default
	/// ("" for a string). Null when the sheet's file is not there.
	/// </summary>
	public static T[] ReadSheet<T> (string sheetId, string sheetName) {
		string path = Path.Combine (folder, sheetId, sheetName + ".csv");
		if (!File.Exists (path)) return null;

		List<List<string>> rows = ParseCsv (File.ReadAllText (path));
		if (rows.Count == 0) return new T[0];

		// Columns are matched to T's public fields by the header's names; other columns are ignored.
		Dictionary<string, int> columns = new Dictionary<string, int> ();
		for (int c = 0; c < rows [0].Count; c++) {
			columns [rows [0] [c].Trim ()] = c;
		}
		FieldInfo[] fields = typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance);

		T[] result = new T[rows.Count - 1];
		for (int r = 1; r < rows.Count; r++) {
			object boxed = Activator.CreateInstance<T> ();
			foreach (FieldInfo field in fields) {
				int c;
				string cell = columns.TryGetValue (field.Name, out c) && c < rows [r].Count ? rows [r] [c] : string.Empty;
				field.SetValue (boxed, ParseCell (cell, field.FieldType));
			}
			result [r - 1] = (T)boxed;
		}
		return result;
	}

	private static object ParseCell (string cell, Type type) {
		if (cell.Length == 0) {
			return type == typeof (string) ? string.Empty : (type.IsValueType ? Activator.CreateInstance (type) : null);
		}
		return Convert.ChangeType (cell, type, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Splits CSV text into rows of cells; quoted cells may hold commas, line breaks and doubled quotes.
	/// Blank lines are skipped.
	/// </summary>
	private static List<List<string>> ParseCsv (string text) {
		List<List<string>> rows = new List<List<string>> ();
		List<string> row = new List<string> ();
		StringBuilder cell = new StringBuilder ();
		bool quoted = false;
		bool rowHasContent = false;
		for (int i = 0; i < text.Length; i++) {
			char ch = text [i];
			if (quoted) {
				if (ch == '"') {
					if (i + 1 < text.Length && text [i + 1] == '"') {
						cell.Append ('"');
						i++;
					} else {
						quoted = false;
					}
				} else {
					cell.Append (ch);
				}
			} else if (ch == '"') {
				quoted = true;
				rowHasContent = true;
			} else if (ch == ',') {
				row.Add (cell.ToString ());
				cell.Clear ();
				rowHasContent = true;
			} else if (ch == '\r' || ch == '\n') {
				if (ch == '\r' && i + 1 < text.Length && text [i + 1] == '\n') i++;
				if (rowHasContent || cell.Length > 0) {
					row.Add (cell.ToString ());
					rows.Add (row);
				}
				row = new List<string> ();
				cell.Clear ();
				rowHasContent = false;
			} else {
				cell.Append (ch);
			}
		}
		if (rowHasContent || cell.Length > 0) {
			row.Add (cell.ToString ());
			rows.Add (row);
		}
		return rows;
	}
}
