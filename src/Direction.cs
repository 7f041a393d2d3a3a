/// <summary>
/// Six axis directions, written in lowercase and numbered 0 to 5 in order.
/// </summary>
public enum Direction
{
	up,down,right,left,forward,back
}
