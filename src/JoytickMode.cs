/// <summary>
/// The values are the stored "Joytick" setting and the order of JoytickModeControl.ListModes.
/// </summary>
public enum JoytickMode {
	Static,
	Dynamic1,
	Dynamic2,
	Dynamic3
}
