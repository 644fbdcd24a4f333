// Stand-in for the HSBColor helper (outside code): a colour by hue, of which the files read the hue.
public struct HSBColor
{
	public float h;
}
