public partial class Menu_GuiRessurectSc {
	// Word-wraps the text (TextMesh does not) so that no line is longer than lineLength.
	public string ResolveTextSize(string text, int lineLength) {
		// Greedy wrap. A word longer than lineLength keeps its own line. "aa bb cc" at 5 gives "aa
		// bb\ncc".
		string result = "";
		string line = "";
		foreach (string word in text.Split(' ')) {
			if (line.Length > 0 && line.Length + 1 + word.Length > lineLength) {
				result += line + "\n";
				line = word;
			}
			else
				line = line.Length > 0 ? line + " " + word : word;
		}
		return result + line;
	}
}
