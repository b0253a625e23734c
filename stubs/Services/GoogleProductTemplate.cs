// Stand-in for the "Android Native" plugin's GoogleProductTemplate (a store listing entry); only the fields IAC reads.
[System.Serializable]
public class GoogleProductTemplate {
	public string SKU;
	public string title;
	public string description;
	public string price;
}
