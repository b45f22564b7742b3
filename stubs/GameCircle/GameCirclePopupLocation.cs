// Stand-in for the Amazon GameCircle plugin's GameCirclePopupLocation (plain, see README).
public enum GameCirclePopupLocation
{
	TOP_CENTER
}
