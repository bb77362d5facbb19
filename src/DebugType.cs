/// <summary>
/// Verbosity levels handed to DebugManager.Log; ALL shows only when debugLevel logs everything.
/// </summary>
public class DebugType {
	public const int ALL = 3;
}
