// Stand-in for the publisher's ad kit settings (GBNHZinit): only the privacy policy address.

/// <summary>
/// The ad kit's settings.
/// </summary>
public class GBNHZinit {

	/// <summary>
	/// The privacy policy address; empty unless set, so BtnUrl uses its own table.
	/// </summary>
	public static string urlPolicy = "";

	public static string GetUrlPolicy () {
		return urlPolicy;
	}
}
