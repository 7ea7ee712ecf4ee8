/// <summary>
/// State shared across scripts: whether the lion is alive (CanvasHandler sets it on start).
/// </summary>
public class StaticVariables {

	public static bool isAlive;
}
