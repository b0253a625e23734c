// Stand-in for the "Android Native" plugin's GooglePurchaseTemplate (a purchase); only the field IAC reads.
public class GooglePurchaseTemplate {
	public string SKU;
}
