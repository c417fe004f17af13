// Stand-in for the NGUI plug-in: a text label; the text is only stored.
public class UILabel : UIWidget
{
    public string text;
}
